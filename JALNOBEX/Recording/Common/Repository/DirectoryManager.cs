/*
 * Thin IDirectoryManager implementation over System.IO.Directory for listing files and
 * subdirectories and checking that a directory exists.
 */
using JALNOBEX.Recording.Common.Volumes;
using System;
using System.Collections.Generic;
using System.IO;

namespace JALNOBEX.Recording.Common.Repository
{
    public class DirectoryManager : IDirectoryManager
    {
        public IReadOnlyList<string> GetSortedFiles(string path, string searchPattern)
        {
            // A null pattern lists every file; the full paths are then sorted with the default
            // string comparer.
            string[] filesForTrack = searchPattern != null 
                ? Directory.GetFiles(path, searchPattern)
                : Directory.GetFiles(path);
            Array.Sort(filesForTrack);
            return filesForTrack;
        }

        public IReadOnlyList<string> GetDirectories(string path)
        {
            return Directory.GetDirectories(path);
        }

        public bool Exists(string path)
        {
            return Directory.Exists(path);
        }
    }
}
