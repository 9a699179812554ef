/*
 * Entry point for inspecting and running setup files: GetInfo picks ExePackage or MsiPackage by
 * extension, and the product checks build on it. GetKnownVersions starts the setup itself to
 * export its installer database as XML beside the file, polls for a marker file, reads the
 * versions of four known modules, and caches the sorted result per path. RemoveKnownVersions
 * clears that cache entry and the exported files. RunVmsExe and RunMsi start silent installs that
 * log to fixed paths under the Windows temp folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Diagnostics;
using System.Threading;
using System.Xml;
using System.Threading.Tasks;
using System.Collections.Concurrent;
using System.Collections.Generic;
using JALNOBEX.Common;
using JALNOBEX.Log;

namespace JALNOBEX.Setup.Package
{
    /// <summary>
    /// Provides easy access to setup packages through static methods
    /// </summary>
    public class SetupPackage
    {
        /// <summary>
        /// Keyed by the exact path string passed in, so one file reached by two spellings is cached
        /// twice.
        /// </summary>
        private static ConcurrentDictionary<string, KnownVersion[]> knownVersionsCache = new ConcurrentDictionary<string, KnownVersion[]>();


        public static string LogFileInternetGateway => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), @"temp\valerus_ig.install.log");

        public static string LogFileVMS => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), @"temp\valerus_vms.install.log");


        public static SetupPackageInfo GetInfo(string filePath)
        {
            // The extension test is case-sensitive: "SETUP.EXE", like any other extension, yields
            // null.
            if (filePath.EndsWith(@".exe"))
            {
                return new ExePackage(filePath).GetInfo();
            }
            else if (filePath.EndsWith(@".msi"))
            {
                return new MsiPackage(filePath).GetInfo();
            }
            else return null;
        }

        public static bool IsValerusProduct(string filePath)
        {
            var info = GetInfo(filePath);
            return (info != null && info.ProductName.ToLower().Contains("valerus"));
        }

        public static bool IsVMS(string filePath)
        {
            var info = GetInfo(filePath);
            // Unlike IsValerusProduct, this needs an exact, case-sensitive match of the whole
            // product name.
            return (info != null && info.ProductName == "Valerus VMS");
        }

        public static void RemoveKnownVersions(string filePath)
        {
            TenantLocator.ResolveLog("Setup.Package").Info($"Removing known verions for file: '{filePath}'.");

            // Dropping the cache entry makes the next GetKnownVersions call rebuild its result
            // instead of returning the old array.
            knownVersionsCache.TryRemove(filePath, out _);

            var info = SetupPackage.GetInfo(filePath);

            var fileName = Path.GetFileName(filePath);
            // These must be the same names GetDatabase builds, or the stale export would be found
            // and reused.
            var xmlFile = Path.Combine(Path.GetDirectoryName(filePath), $"msi-database-{info.FileVersion}.xml");
            var doneFile = $"{xmlFile}.export-done";

            try { if (File.Exists(xmlFile)) { File.Delete(xmlFile); } } catch { }
            try { if (File.Exists(doneFile)) { File.Delete(doneFile); } } catch { }
        }

        public static async Task<KnownVersion[]> GetKnownVersions(string filePath)
        {
            // A cached array is returned even when it is empty, so a failed export is not retried
            // until RemoveKnownVersions runs.
            if (knownVersionsCache.TryGetValue(filePath, out var value)) return value;

            var list = new List<KnownVersion>();

            var db = await GetDatabase(filePath);
            if (db != null)
            {
                // Only ModuleSignature rows count; a row whose Version does not parse or whose
                // ModuleID matches none of the four ids is skipped.
                var rows = db.SelectNodes("database/tables/table[@name='ModuleSignature']//row");
                foreach (XmlElement el in rows)
                {
                    var moduleId = el.Attributes["ModuleID"].InnerText;
                    Version version;
                    if (Version.TryParse(el.Attributes["Version"].InnerText, out version))
                    {
                        version = version.Fix();

                        if (moduleId == "AS_MergeModule.5B9D5922_7197_4A3A_B227_75F583C6FAFD")
                            list.Add(new KnownVersion { Name = KnownVersion.ApplicationServer.Name, Version = version });
                        else if (moduleId == "NVR_MergeModule.64651D1C_A572_451E_8E9F_EBB581E834D1")
                            list.Add(new KnownVersion { Name = KnownVersion.NVR.Name, Version = version });
                        else if (moduleId == "WEB_MergeModule.01A1C356_F1FA_4445_A6B3_C9BF09D95F50")
                            list.Add(new KnownVersion { Name = KnownVersion.WebClient.Name, Version = version });
                        else if (moduleId == "SNMP_MergeModule.7878B793_349A_43FC_AC3C_339D51B309BE")
                            list.Add(new KnownVersion { Name = KnownVersion.SNMP.Name, Version = version });
                    }
                }
            }

            // Sorting by name gives callers a stable order; if two calls race, TryAdd keeps the
            // first array stored, but each caller returns its own.
            var ordered = list.OrderBy(v => v.Name).ToArray();
            knownVersionsCache.TryAdd(filePath, ordered);
            return ordered;
        }

        private static async Task<XmlDocument> GetDatabase(string filePath)
        {
            string filePackagDirectory = Path.GetDirectoryName(filePath);
            string arguments = $@"/exenoui /qn EXPORT_DATABASE=xml EXPORT_DIRECTORY=""{filePackagDirectory}""";

            var logger = TenantLocator.ResolveLog("Setup.Package");

            logger.Info($"Exporting msi database from file: '{filePath}'. Arguments: {arguments}.");

            Version fileVersion = null;
            try
            {
                logger.Debug("Getting the setup file version...");
                // A missing info or FileVersion makes Version.Parse throw, and the catch turns
                // that into a null result.
                fileVersion = Version.Parse(SetupPackage.GetInfo(filePath)?.FileVersion);
                logger.Debug($"Getting the setup file version. Done. Version: {fileVersion}");
            }
            catch (Exception ex)
            {
                logger.Warn("Getting the setup file version. Failed. ", ex);
                return null;
            }

            var fileVersionThreshold = Version.Parse("1.2.38");
            // Both sides go through Fix before the comparison; a file below 1.2.38 gets no export
            // and no known versions, while 1.2.38 itself passes.
            if (fileVersion.Fix() < fileVersionThreshold.Fix())
            {
                logger.Warn($"File '{filePath}' will not take part in 'Central Upgrade'. 'Central Upgrade' supports setup files with version greater than 1.2.38.");
                return null;
            }

            string xmlFile = Path.Combine(
                filePackagDirectory, $@"msi-database-{fileVersion}.xml");

            // Because xmlFile is already a full path, Path.Combine returns it unchanged here, so
            // the marker sits beside the XML as msi-database-{version}.xml.export-done.
            string doneFile = Path.Combine(
                filePackagDirectory, $@"{xmlFile}.export-done");

            if (!File.Exists(xmlFile) || !File.Exists(doneFile))
            {
                // An export is launched only when a file is missing, and a setup older than the
                // installed product is not started at all.
                if (InstalledVersions.VMS != null && fileVersion.Fix() < InstalledVersions.VMS)
                {
                    logger.Info($"Exporting msi database from file '{filePath}' will not proceed. The file's version '{fileVersion}' is lower than the version currently installed. Installed version: '{InstalledVersions.VMS}'.");
                    return null;
                }

                logger.Debug("Running the setup file to get the versions inside.");
                // Process.Start does not wait; completion is detected only through the marker file
                // polled below.
                Process.Start(filePath, arguments);
            }

            DateTime startTime = DateTime.UtcNow;
            TimeSpan waitTime = TimeSpan.FromMinutes(10);
            bool exist = File.Exists(doneFile);

            logger.Debug($"Waiting for up to {waitTime} for the setup file to export its database...");
            // Polls every 100 ms for up to 10 minutes; when the marker already exists, the loop
            // body never runs.
            while (DateTime.UtcNow.Subtract(startTime) < waitTime && !exist)
            {
                await Task.Delay(100);
                exist = File.Exists(doneFile);
            }
            logger.Debug($"Waiting for up to {waitTime} for the setup file to export its database. Done. '*.export-done' file exists: {exist}.");

            // On a timeout or a load failure an empty XmlDocument is returned rather than null, so
            // GetKnownVersions finds no rows and caches an empty array.
            var doc = new XmlDocument();
            if (exist)
            {
                if (File.Exists(xmlFile))
                {
                    try { doc.Load(xmlFile); }
                    catch (Exception ex) { logger.Warn($"Failed loading '{xmlFile}' file. ", ex); }

                }
                else { logger.Warn($"Could not read msi database from file '{filePath}'. File *.export-done was created but file '{xmlFile}' was not."); }
            }
            else
            {
                logger.Warn($"Could not read msi database from file '{filePath}'. The *.export-done file was not created for more than {waitTime}.");
            }

            logger.Info($"Exporting msi database from file: '{filePath}'. Arguments: {arguments}. Done.");
            return doc;
        }

        /// <summary>
        /// timeout is in milliseconds, as Process.WaitForExit takes it, and 0 waits without limit.
        /// On timeout this throws while the setup keeps running, and any non-zero exit code also
        /// throws.
        /// </summary>
        public static void RunVmsExe(string filePath, bool includeLogging, int timeout = 0)
        {
            // IsSetupProcessRunning returns true when a process with the setup's name is still
            // running.
            if (IsSetupProcessRunning(filePath)) throw new Exception("Setup process is already running.");


            string arguments = "/exenoui /qn";
            if (includeLogging) arguments += $" /l*v {LogFileVMS}";
            arguments += " INSTALL_SILENT=\"yes\"";

            TenantLocator.ResolveLog("Setup.Package").Write(
                LogLevel.Info, $"Running VMS setup file. {filePath} {arguments}");

            var process = Process.Start(filePath, arguments);


            if (process != null && timeout == 0) process.WaitForExit();
            if (process != null && timeout != 0 && !process.WaitForExit(timeout)) { throw new Exception($"Setup process stopped because the timeout period expired ({timeout / 1000} seconds)"); }
            if (process != null && process.ExitCode != 0) throw new Exception($"Setup process exited with error code: {process.ExitCode}");
        }

        static bool IsSetupProcessRunning(string filePath)
        {

            // Processes are matched by the setup's file name without extension, so any process
            // with that name counts.
            var setupFileName = Path.GetFileNameWithoutExtension(filePath);

            // When one is found, the calling thread blocks for 60 seconds and checks once more;
            // only a process still present then yields true.
            if (Process.GetProcessesByName(setupFileName).Length > 0) Thread.Sleep(60_000);
            return Process.GetProcessesByName(setupFileName).Length > 0;
        }

        public static void RunMsi(string filePath)
        {
            var info = SetupPackage.GetInfo(filePath);

            string logFilePath;
            // Only that exact product name logs to LogFileInternetGateway; every other name logs
            // to LogFileVMS.
            if (info.ProductName == "Valerus Internet Gateway") logFilePath = LogFileInternetGateway;
            else logFilePath = LogFileVMS;

            // /fa forces every file to be reinstalled; msiexec is started and not awaited, so
            // failures show up only in the log.
            var arguments = $@"/fa ""{filePath}"" /qn /l*v ""{logFilePath}""";
            Process.Start("msiexec.exe", arguments);
        }
    }
}
