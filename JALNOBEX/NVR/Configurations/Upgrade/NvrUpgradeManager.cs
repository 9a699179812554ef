/*
 * Upgrades the NVR from an uploaded setup package and reports progress through
 * NotificationPublisher. Start records the running version in upgrade.xml and then works on a
 * background task: it moves the file into the setup-upgrade folder, checks that it is a VMS setup
 * with an NVR module newer than the running one, and launches it. Initialize later compares the
 * recorded version with the installed one to report the result, and SetComplete deletes
 * upgrade.xml and every file in the folder. InUpgrade blocks a second Start while one is pending.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using JALNOBEX.Application;
using JALNOBEX.Common;
using JALNOBEX.Common.Errors;
using JALNOBEX.Common.FileIO;
using JALNOBEX.Common.Http;
using JALNOBEX.Common.Trace;
using JALNOBEX.Setup.Package;
using JALNOBEX.Common.Types;
using JALNOBEX.NVR.Common;
using SystemInfo = JALNOBEX.Application.SystemInfo;

namespace JALNOBEX.NVR.Configurations.Upgrade
{
    public class NvrUpgradeManager
    {
        private readonly JALNOBEX.Log.ILogger logger;
        /// <summary>
        /// The folder is resolved once per instance from the tenant's MapPath; Start and
        /// SetComplete both use it.
        /// </summary>
        private readonly string directory = TenantInstance<MapPath>.Instance.Get(MapPath.SpecialFolder.SetupUpgrade);

        public bool InUpgrade { get; private set; }

        public NvrUpgradeManager()
        {
            this.logger = TenantLocator.ResolveLog("NVR.Upgrade");
        }

        /// <summary>
        /// Only the in-progress check throws to the caller. The move, the checks and the launch run
        /// on a background task, so Start returns before they finish and results arrive as
        /// notifications. InUpgrade stays true after the setup is launched, and only the failure
        /// paths here reset it.
        /// </summary>
        public void Start(UploadedFile uploadedFile)
        {
            if (InUpgrade) throw ErrorException.UpgradeNvrInProgress();
            InUpgrade = true;
            logger.Info($"NVR upgrade requested. Received setup file name: {uploadedFile.OriginalFileName}.");
            TenantInstance<NotificationPublisher>.Instance.NotifyUpgrade(EventState.Started);

            // The folder must exist before the uploaded file is moved into it.
            if (!Directory.Exists(directory)) Directory.CreateDirectory(directory);

            try
            {
                var version = TenantLocator.Resolve<SystemInfo>().SystemVersion;
                // The recorded version lets Initialize tell afterwards whether the version rose. A
                // failure here is logged, and the upgrade goes on without that later check.
                new UpgradeXmlFile { VersionBeforeUpgrade = version }.Save();
            }
            catch (Exception ex)
            {
                logger.Warn($"Unable to create the 'upgrade.xml' file with the NVR's current version (before the upgrade). This means we'll not be able to notify if the upgrade was succefull or not. This will not stop the upgrade itself. {ex.Message}");
                logger.Verbose($"Unable to create the 'upgrade.xml' file with the NVR's current version (before the upgrade). This means we'll not be able to notify if the upgrade was succefull or not. This will not stop the upgrade itself. {Environment.NewLine}{ex}");
            }

            Task.Run(async () =>
            {
                // Path.GetFileName keeps only the last segment of the uploaded name, so the setup
                // lands directly in the upgrade folder.
                var setupFilePath = Path.Combine(directory, Path.GetFileName(uploadedFile.OriginalFileName));
                logger.Info($"Moving setup file to: '{setupFilePath}'...");
                try
                {
                    // An existing file of the same name is deleted first, because File.Move throws
                    // when the destination already exists; the short delay sits between that
                    // delete and the move.
                    if (File.Exists(setupFilePath))
                    {
                        File.Delete(setupFilePath);
                        await Task.Delay(50);
                    }
                    File.Move(uploadedFile.SavedFilePath, setupFilePath);
                }
                catch (Exception ex)
                {
                    logger.Warn($"Failed move setup file to: '{setupFilePath}'. {ex.Message}");
                    logger.Verbose($"Failed move setup file to: '{setupFilePath}'. {Environment.NewLine}{ex}");
                    InUpgrade = false;
                    // A failed move clears InUpgrade and ends the upgrade with an
                    // UpgradeProcessFailed notification.
                    TenantInstance<NotificationPublisher>.Instance.NotifyUpgrade(EventState.Done, ErrorException.UpgradeProcessFailed().Error);
                    return;
                }
                if (!SetupPackage.IsVMS(setupFilePath))
                {
                    logger.Warn($"Setup file '{setupFilePath}' is not a VMS setup. File will be deleted.");
                    try { File.Delete(setupFilePath); }
                    catch { }
                    InUpgrade = false;
                    TenantInstance<NotificationPublisher>.Instance.NotifyUpgrade(EventState.Done, ErrorException.SetupFileNotValerusProduct(setupFilePath).Error);
                    return;
                }
                logger.Info($"Saving setup file to: '{setupFilePath}'. Done.");

                try
                {
                    var currentVersion = TenantLocator.Resolve<SystemInfo>().SystemVersion.Fix();
                    // Takes the first known-version entry equal to KnownVersion.NVR and reads its
                    // Version. If the package has no such entry, nvrVersion is null.
                    var nvrVersion = (await SetupPackage.GetKnownVersions(setupFilePath)).Where(v => v == KnownVersion.NVR).FirstOrDefault()?.Version;
                    if (nvrVersion == null)
                    {
                        logger.Warn($"Setup file '{setupFilePath}' does not contain the NVR (no NVR module). File will be deleted.");
                        try { File.Delete(setupFilePath); }
                        catch { }
                        InUpgrade = false;
                        TenantInstance<NotificationPublisher>.Instance.NotifyUpgrade(EventState.Done, ErrorException.SetupNotContainsNVR(uploadedFile.OriginalFileName).Error);
                        return;
                    }
                    logger.Info($"Setup file '{setupFilePath}' contains NVR version {nvrVersion}. Current NVR version {currentVersion}.");
                    if (nvrVersion > currentVersion)
                    {
                        SetupPackage.RunVmsExe(setupFilePath, true, (int)TimeSpan.FromMinutes(10).TotalMilliseconds);
                        logger.Info($"Setup file '{setupFilePath}' started running.");
                        // The success path returns without resetting InUpgrade or sending Done,
                        // leaving the result to be reported later by Initialize from upgrade.xml.
                        return;
                    }
                    logger.Warn($"Setup file '{setupFilePath}' does not contain a newer version of the NVR. NVR version in setup file {nvrVersion}, current NVR version {currentVersion}. File will be deleted.");
                    try { File.Delete(setupFilePath); }
                    catch { }
                    InUpgrade = false;
                    TenantInstance<NotificationPublisher>.Instance.NotifyUpgrade(EventState.Done, ErrorException.SetupNotContainsNewerNVR(uploadedFile.OriginalFileName).Error);
                }
                catch (Exception ex)
                {
                    // This path is reached by any exception while reading or comparing the
                    // versions or launching the setup. Unlike the rejection branches, it does not
                    // delete the setup file.
                    logger.Warn($"Setup file '{setupFilePath}' started running, but failed. {ex.Message}");
                    logger.Verbose($"Setup file '{setupFilePath}' started running, but failed. {Environment.NewLine}{ex}");
                    InUpgrade = false;
                    TenantInstance<NotificationPublisher>.Instance.NotifyUpgrade(EventState.Done, ErrorException.UpgradeProcessFailed().Error);
                }
            });
        }

        /// <summary>
        /// Cleans up on a background task, deleting upgrade.xml first and then each file in the
        /// folder. A file that cannot be deleted is logged and skipped. A failure while listing the
        /// folder stops the cleanup without the final Done log. InUpgrade is not changed here.
        /// </summary>
        public void SetComplete()
        {
            Task.Run(() =>
            {
                logger.Info("Cleaning upgrade files...");
                logger.Debug("Deleting upgrade.xml file...");
                // Load may return null, hence the null-conditional. Errors are swallowed so that
                // the setup files are still cleaned.
                try { UpgradeXmlFile.Load()?.Delete(); }
                catch { }
                logger.Debug("Deleting upgrade.xml file. Done.");
                if (Directory.Exists(directory))
                {
                    try
                    {
                        foreach (var file in Directory.GetFiles(directory))
                        {
                            try
                            {
                                logger.Debug($"Deleting setup file '{file}'...");
                                File.Delete(file);
                                logger.Debug($"Deleting setup file '{file}'. Done.");
                            }
                            catch (Exception ex)
                            {
                                logger.Warn($"Deleting setup file '{file}'. Failed. {ex.Message}");
                                logger.Verbose($"Deleting setup file '{file}'. Failed. {Environment.NewLine}{ex}");
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        logger.Warn($"Failed cleaning setup files. {ex.Message}");
                        logger.Verbose($"Failed cleaning setup files. {Environment.NewLine}{ex}");
                        return;
                    }
                }
                logger.Info("Cleaning upgrade files. Done.");
            });
        }

        /// <summary>
        /// Runs on a background task and reports the outcome of an earlier Start. With no
        /// upgrade.xml, nothing is sent. Otherwise, a higher installed version sends Done with no
        /// error, and anything else sends Done with UpgradeProcessFailed. The file is left in place
        /// for SetComplete to remove.
        /// </summary>
        public void Initialize()
        {
            Task.Run(() =>
            {
                FlowContext.StartFlow();

                UpgradeXmlFile upgradeXml = null;
                try { upgradeXml = UpgradeXmlFile.Load(); }
                catch (Exception ex)
                {
                    logger.Warn($"Unable to determine if the NVR was requested to upgrade. Failed to read upgrade.xml file. {ex.Message}");
                    logger.Verbose($"Unable to determine if the NVR was requested to upgrade. Failed to read upgrade.xml file. {Environment.NewLine}{ex}");
                }
                if (upgradeXml != null)
                {
                    try
                    {
                        var oldVersion = upgradeXml.VersionBeforeUpgrade.Fix();
                        var currentVersion = InstalledVersions.VMS == null ? new System.Version("0.0.0.0") : InstalledVersions.VMS.Fix();
                        if (currentVersion > oldVersion)
                        {
                            logger.Info($"NVR was successfully upgraded from version {oldVersion} to {currentVersion}.");
                            TenantInstance<NotificationPublisher>.Instance.NotifyUpgrade(EventState.Done);
                        }
                        else
                        {
                            logger.Warn($"The NVR was previously requested to upgrade but the version after the upgrade isn't higher then it was before the upgrade. Version before upgrade: {oldVersion}, version after upgrade: {currentVersion}.");
                            TenantInstance<NotificationPublisher>.Instance.NotifyUpgrade(EventState.Done, ErrorException.UpgradeProcessFailed().Error);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors while reading or comparing the versions are only logged, so no
                        // Done notification is sent in that case.
                        logger.Warn($"Unable to determine if the NVR was requested to upgrade. {ex.Message}");
                        logger.Verbose($"Unable to determine if the NVR was requested to upgrade. {Environment.NewLine}{ex}");
                    }
                }
            });
        }
    }
}
