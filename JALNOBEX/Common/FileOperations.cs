/*
 * Copies a file or a folder tree asynchronously, overwriting existing files; CopyDirectory calls
 * CopyFile for each file and itself for each subfolder, awaiting one copy at a time.
 */
using System.IO;
using System.Threading.Tasks;

namespace JALNOBEX.Common
{
    /// <summary>
    /// Asynchronous file copies that overwrite the destination.
    /// </summary>
    public static class FileOperations
    {
        public static async Task CopyFile(string source, string destination)
        {
            var directory = Path.GetDirectoryName(destination);
            if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
                Directory.CreateDirectory(directory);

            // The source is shared for reading and writing, so a file another process is still
            // writing can be copied; FileMode.Create truncates an existing destination.
            using (var input = new FileStream(source, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 81920, true))
            using (var output = new FileStream(destination, FileMode.Create, FileAccess.Write, FileShare.None, 81920, true))
            {
                await input.CopyToAsync(output).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Copies every file and folder under source into destination, creating it.
        /// </summary>
        public static async Task CopyDirectory(string source, string destination)
        {
            // Creating a folder that already exists does nothing, so an empty source still yields
            // an empty destination folder.
            Directory.CreateDirectory(destination);

            foreach (var file in Directory.GetFiles(source))
                await CopyFile(file, Path.Combine(destination, Path.GetFileName(file))).ConfigureAwait(false);

            foreach (var directory in Directory.GetDirectories(source))
                await CopyDirectory(directory, Path.Combine(destination, Path.GetFileName(directory))).ConfigureAwait(false);
        }
    }
}
