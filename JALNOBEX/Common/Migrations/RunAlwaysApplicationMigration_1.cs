/*
 * Runs on every start before the versioned migrations. Only when the tenant's data folder does not
 * exist yet, it creates the folder and moves system-info.xml and network-settings.xml from their
 * older locations to the paths their file classes use.
 */
using System.IO;
using System.Threading;
using JALNOBEX.Common.Net;
using JALNOBEX.Common.FileIO;

namespace JALNOBEX.Common.Migrations
{
	internal class RunAlwaysApplicationMigration_1
	{
		public void Migrate()
		{
			var directory = TenantInstance<MapPath>.Instance.Get(MapPath.SpecialFolder.Data);
			if (!Directory.Exists(directory))
			{
				Directory.CreateDirectory(directory);
				Thread.Sleep(50);

				var path = TenantInstance<MapPath>.Instance.Get("system-info.xml");
				if (File.Exists(path))
					File.Move(path, TenantInstance<SystemInfoFile>.Instance.FilePath);

				path = TenantInstance<MapPath>.Instance.Get(MapPath.SpecialFolder.Database, "network-settings.xml");
				if (File.Exists(path))
					File.Move(path, TenantInstance<NetworkSettingsFile>.Instance.FilePath);

				Thread.Sleep(50);
			}
		}
	}
}
