/*
 * Orders FileDescriptor values by TimeLineSequence, then by StartTime when the sequences are
 * equal.
 */
using System;
using System.Collections.Generic;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.Recording.Common
{
    public class FileDescriptorComparer : IComparer<FileDescriptor>
    {
        #region IComparer<FileDescriptor> Members

        public int Compare(FileDescriptor x, FileDescriptor y)
        {
            int res = x.TimeLineSequence.CompareTo(y.TimeLineSequence);

            if (res != 0)
                return res;

            // Equal sequence and start time give 0, even if other fields differ.
            return x.StartTime.CompareTo(y.StartTime);
        }
        #endregion
    }
}
