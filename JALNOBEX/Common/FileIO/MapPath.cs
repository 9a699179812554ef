using System;
using System.IO;
using System.Linq;

namespace JALNOBEX.Common.FileIO
{
    /// <summary>
    /// Maps file names to full paths under the tenant's root folder. The root is
    /// CommonApplicationData\JALNOBEX (with the tenant id below it when multi-tenant) until
    /// SetRootPath chooses another; each special folder is a subfolder of the root of the same
    /// name.
    /// </summary>
    public class MapPath : TenantInstance<MapPath>
    {
        public enum SpecialFolder
        {
            AppDataStorage,
            Data,
            Database,
            DatabaseRecovery,
            ExternalDBs,
            Gateways,
            MyDocuments,
            SetupUpgrade
        }

        /// <summary>
        /// What the root is relative to: the folder of the running program, or the machine's
        /// common application data folder.
        /// </summary>
        public enum Relative
        {
            ApplicationFolder,
            CommonApplicationData
        }

        private string rootPath;

        public MapPath()
            : base("Common.MapPath")
        {
            SetRootPath(Relative.CommonApplicationData);
        }

        public string RootPath
        {
            get { return rootPath; }
        }

        public void SetRootPath(Relative relative)
        {
            string root;
            if (relative == Relative.ApplicationFolder)
                root = AppDomain.CurrentDomain.BaseDirectory;
            else
                root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "JALNOBEX");

            if (TenantLocator.IsMultiTenant)
                root = Path.Combine(root, TenantLocator.TenantId.ToString());

            rootPath = root;
        }

        /// <summary>
        /// The path of the parts joined under the root.
        /// </summary>
        public string Get(params string[] parts)
        {
            return Path.Combine(new[] { rootPath }.Concat(parts ?? new string[0]).ToArray());
        }

        /// <summary>
        /// The path of the parts joined under the special folder.
        /// </summary>
        public string Get(SpecialFolder folder, params string[] parts)
        {
            if (folder == SpecialFolder.AppDataStorage)
                return Get(parts);
            return Get(new[] { folder.ToString() }.Concat(parts ?? new string[0]).ToArray());
        }
    }
}
