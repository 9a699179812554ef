/*
 * File system queries: sorted file listing by pattern, subdirectory listing and existence checks.
 */
using System.Collections.Generic;

namespace JALNOBEX.Recording.Common.Volumes
{
    public interface IDirectoryManager
    {
        IReadOnlyList<string> GetSortedFiles(string path, string searchPattern);
        IReadOnlyList<string> GetDirectories(string path);
        bool Exists(string path);
    }
}
