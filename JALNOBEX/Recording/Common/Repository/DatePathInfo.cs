/*
 * Ties a volume and a date to a directory path.
 */
using System;

namespace JALNOBEX.Recording.Common.Repository
{
    public struct DatePathInfo
    {
        public Guid VolumeId;

        public DateTime Date;

        public string Path;
    }
}
