/*
 * Shared contract for a recording media file: names, covered time range and closing.
 */
using System;

namespace JALNOBEX.Recording.Common.Files
{
    public interface IFile
    {
        string MediaFileName { get; }

        string MediaShortFileName { get; }

        DateTime       StartTime { get; }

        DateTime       EndTime { get; }

        CloseRes Close();
    }
}
