/*
 * Wraps a failure on a storage volume in an IOException that records the failing volume's id and
 * keeps the original exception's message and the exception itself as the cause.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using JALNOBEX.Common;
using JALNOBEX.Common.Events;
using JALNOBEX.Configurations;
using JALNOBEX.Gateway.NVR;
using JALNOBEX.Log;
using JALNOBEX.NVR;
using JALNOBEX.NVR.Common;
using JALNOBEX.NVR.DAL;
using JALNOBEX.NVR.Types;
using JALNOBEX.Recording.Common;
using JALNOBEX.Recording.Common.Files;
using JALNOBEX.Rules;
using JALNOBEX.Utilities;

namespace JALNOBEX.Recording.Manager.FileAllocator.Allocation
{
    public class VolumeException : IOException
    {
        public Guid VolumeId { get; }

        /// <summary>
        /// ex must not be null, because its Message is read for the base constructor.
        /// </summary>
        public VolumeException(Guid volumeId, Exception ex)
            : base(ex.Message, ex)
        {
            VolumeId = volumeId;
        }
    }
}
