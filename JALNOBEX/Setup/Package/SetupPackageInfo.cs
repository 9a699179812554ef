namespace JALNOBEX.Setup.Package
{
    /// <summary>
    /// Provides general information about a setup package 
    /// </summary>
    public abstract class SetupPackageInfo
    {
        /// <summary>
        /// Gets the product name 
        /// </summary>
        public string ProductName { get; internal set; }

        /// <summary>
        /// Gets the version of the product
        /// </summary>
        public string FileVersion { get; internal set; }

        /// <summary>
        /// Initializes a new instance of the SetupPackageInfo class
        /// </summary>
        protected SetupPackageInfo() { }

        /// <summary>
        /// Copies recognised values from the package properties into this object; unrecognised
        /// names are skipped.
        /// </summary>
        internal abstract void Fill(Property[] properties);
    }
}
