/*
 * Plain description of one track: its id, owning recording, source tag, media type and operating
 * state.
 */
using JALNOBEX.Common.Types;
using System;

namespace JALNOBEX.NVR.Types
{
    public class Track
    {
        #region Publics

        public long Id { get; set; }
        public Guid RecordingId { get; set; }
        public string SourceTag { get; set; }
        public string Description { get; set; }
        public MediaType MediaType { get; set; }
        public OperationState State { get; set; }

        #endregion
    }
}
