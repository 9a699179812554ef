using System;

namespace JALNOBEX.NVR.Types
{
    /// <summary>
    /// All fields are raw ints; the enums named in the comments must be cast by callers.
    /// </summary>
    public class EventAssociation
    {
        public virtual Int32 Id { get; set; }
        /// <summary>
        /// event source type (SourceType) 
        /// </summary>
        public virtual Int32 SourceType { get; set; }
        /// <summary>
        /// event source type (SourceType) - device ID or OSD or so...
        /// </summary>
        public virtual Int32 SourcetId { get; set; }
        /// <summary>
        /// event type (EventsType)
        /// </summary>
        public virtual Int32 EventType { get; set; }
        /// <summary>
        /// event action target type (event target type - SourceType)
        /// </summary>
        public virtual Int32 TargetType { get; set; }
        /// <summary>
        /// event action target type id - device ID or OSD or so...
        /// </summary>
        public virtual Int32 TaregetId { get; set; }
        /// <summary>
        /// event action type (event action EventsAction)
        /// </summary>
        public virtual Int32 Action { get; set; }
    }
}
