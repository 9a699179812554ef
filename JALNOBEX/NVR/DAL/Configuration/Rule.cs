/*
 * Row for one rule: a name, a text condition, enabled and internal flags, on and off actions as
 * text, an optional suspension interval and a group reference.
 */
using System;

namespace JALNOBEX.NVR.DAL.Configuration
{
    public class Rule
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public Nullable<long> SuspensionInterval { get; set; }
        public string Condition { get; set; }
        public bool Enabled { get; set; }
        public bool Internal { get; set; }
        public string OnActions { get; set; }
        public string OffActions { get; set; }
        public string GroupId { get; set; }
        public long GroupType { get; set; }
    }
}
