/*
 * Finds the installed version of the product whose uninstall entry has the display name checked
 * below. It scans the machine's 64-bit and 32-bit uninstall keys, then the current user's. The
 * result is kept in static fields, so the registry is read at most once per process, and any
 * failure is swallowed, leaving VMS null.
 */
using System;
using Microsoft.Win32;
using JALNOBEX.Common;

namespace JALNOBEX.Setup.Package
{
    public static class InstalledVersions
    {
        private static Version vms = null;
        private static bool initialized = false;

        public static Version VMS
        {
            get { if (!initialized) { ReadVersion(); } return vms; }
        }

        private static void ReadVersion()
        {
            if (initialized) { return; }
            // Set before reading, so a failed or empty scan is not retried and later reads keep
            // returning null.
            initialized = true;

            try
            {
                foreach (var registryView in new[] {
                    RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64).OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall"),
                    RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall"),
                    Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Uninstall") })
                {
                    {
                        // A missing uninstall key comes back null from OpenSubKey, so
                        // GetSubKeyNames throws and this catch moves on to the next key.
                        try
                        {
                            var subKeys = registryView.GetSubKeyNames();
                            if (subKeys == null) { continue; }

                            foreach (var productName in subKeys)
                            {
                                try
                                {
                                    var productKey = registryView.OpenSubKey(productName);
                                    if ((string)productKey.GetValue(@"DisplayName") == "Valerus VMS")
                                    {
                                        Version parsedVersion;
                                        if (Version.TryParse(
                                            productKey.GetValue("DisplayVersion") as string,
                                            out parsedVersion))
                                        {
                                            vms = parsedVersion.Fix();
                                        }
                                        // Leaves only the current key's loop; the next key is
                                        // still scanned and a later match replaces vms. A match
                                        // whose DisplayVersion does not parse still ends this
                                        // key's scan.
                                        break;
                                    }
                                }
                                catch { }
                            }
                        }
                        catch { }
                    }
                }
            }
            catch { }
        }
    }
}
