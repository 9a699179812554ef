/*
 * Reads a file path from configuration, or the given default, resolves it against the folder of
 * the assembly calling VerifyFile, and reports whether that file exists, creating its missing
 * directory first.
 */
using System.Reflection;
using System.IO;

namespace JALNOBEX.Configurations
{
    public static class ConfigVerifier
    {
        public static bool VerifyFile(ref string filename, string configPath, string defultFile)
        {
            var path = Configuration.Get(configPath, defultFile);
            // An empty setting leaves filename unchanged; otherwise filename is set even when
            // false is returned.
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }

            var currDir = Path.GetDirectoryName(Assembly.GetCallingAssembly().Location);
            filename = Path.GetFullPath(Path.Combine(currDir, path));

            if (!File.Exists(filename))
            {
                var dir = Path.GetDirectoryName(filename);
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }

                return false;
            }

            return true;
        }
    }
}
