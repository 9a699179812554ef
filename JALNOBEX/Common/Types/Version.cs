using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JALNOBEX.WebApi.Attributes;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types
{
    /// <summary>
    /// Version class having a 4 digit presentation.
    /// </summary>
    [JsonConverter(typeof(WebApiConverter))]
    [DataContract(Namespace = "http://ValnebexSecurity/2013/01/Version")]
    public class Version : IComparable<Version>
    {
        /// <summary>
        /// Gets or sets the major.
        /// </summary>
        /// <value>
        /// The major.
        /// </value>
        [HelpInfo("The first part of the 4 digits presentation (<b>Major</b>.Minor.Build.Revision)")]
        [DataMember]
        public int Major { get; set; }

        /// <summary>
        /// Gets or sets the minor.
        /// </summary>
        /// <value>
        /// The minor.
        /// </value>
        [HelpInfo("The second part of the 4 digits presentation (Major.<b>Minor</b>.Build.Revision)")]
        [DataMember]
        public int Minor { get; set; }

        /// <summary>
        /// Gets or sets the build.
        /// </summary>
        /// <value>
        /// The build.
        /// </value>
        [HelpInfo("The third part of the 4 digits presentation (Major.Minor.<b>Build</b>.Revision)")]
        [DataMember]
        public int Build { get; set; }

        /// <summary>
        /// Gets or sets the revision.
        /// </summary>
        /// <value>
        /// The revision.
        /// </value>
        [HelpInfo("The fourth part of the 4 digits presentation (Major.Minor.Build.<b>Revision</b>)")]
        [DataMember]
        public int Revision { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Version"/> class.
        /// </summary>
        public Version()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Version"/> class.
        /// </summary>
        /// <param name="version">The version in a string.</param>
        public Version(string version) : this(System.Version.Parse(version))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Version"/> class.
        /// </summary>
        /// <param name="version">The version.</param>
        public Version(System.Version version)
        {
            // A null argument is rejected here so the property reads below cannot fail with a
            // NullReferenceException.
            if (version == null)
                throw new ArgumentNullException("version");

            this.Major = (version.Major == -1) ? 0 : version.Major;
            this.Minor = (version.Minor == -1) ? 0 : version.Minor;
            this.Build = (version.Build == -1) ? 0 : version.Build;
            this.Revision = (version.Revision == -1) ? 0 : version.Revision;
        }

        /// <summary>
        /// Gets the system version.
        /// </summary>
        /// <returns></returns>
        public System.Version ToSystemVersion()
        {
            // The four-part constructor throws ArgumentOutOfRangeException if any part is
            // negative, so properties set directly to -1 make this fail.
            return new System.Version(this.Major, this.Minor, this.Build, this.Revision);
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return string.Format("{0}.{1}.{2}.{3}", this.Major, this.Minor, this.Build, this.Revision);
        }

        /// <summary>
        /// Compares this instance to another version and returns an integer that indicates whether the value of this
        /// instance is less than, equal to, or greater than the value of the specified object.
        /// </summary>
        /// <param name="version">The version to compare to.</param>
        /// <returns>
        /// Value Condition Less than zero This instance is less than value. Zero This instance is equal to value.
        /// Greater than zero This instance is greater than value. Null is considered to be less than any instance.
        /// </returns>
        public virtual int CompareTo(Version version)
        {
            // A null argument ranks below any instance, which keeps sorting of lists with null
            // entries consistent.
            if(version == null)
                return 1;

            return new System.Version(this.Major, this.Minor, this.Build, this.Revision).CompareTo(new System.Version(version.Major, version.Minor, version.Build, version.Revision));
        }
    }
}
