/*
 * Represents a named component whose identity is its Name alone; Version rides along but never
 * affects equality or hashing. Four shared instances serve as well-known names to compare against.
 */
using System;

namespace JALNOBEX.Setup.Package
{
    public class KnownVersion
    {
        public string Name { get; set; }
        public Version Version { get; set; }

        public static KnownVersion WebClient => webClient;
        public static KnownVersion NVR => nvr;
        public static KnownVersion ApplicationServer => applicationServer;
        public static KnownVersion SNMP => snmp;

        public override int GetHashCode()
        {
            // Hashes Name only, matching the equality operators, so instances that differ only in
            // Version collide as intended.
            return this.Name.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            var v2 = obj as KnownVersion;
            if (v2 == null)
                return false;
            else
                return (this == v2);
        }

        public static bool operator ==(KnownVersion v1, KnownVersion v2)
        {
            // Also covers both sides being null, which counts as equal.
            if (object.ReferenceEquals(v1, v2))
                return true;
            if (((object)v1 == null) || ((object)v2 == null))
                return false;

            // Ordinal, case-sensitive string comparison, so "nvr" does not match NVR.
            return v1.Name == v2.Name;
        }

        public static bool operator !=(KnownVersion v1, KnownVersion v2)
        {
            return !(v1 == v2);
        }

        /// <summary>
        /// The static properties above return these same instances on each access.
        /// </summary>
        private static KnownVersion webClient = new KnownVersion() { Name = "WebClient" };
        private static KnownVersion nvr = new KnownVersion() { Name = "NVR" };
        private static KnownVersion applicationServer = new KnownVersion() { Name = "ApplicationServer" };
        private static KnownVersion snmp = new KnownVersion() { Name = "SNMP" };
    }
}
