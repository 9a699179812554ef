/*
 * Binds the application migrations record to application-migrations.xml in the tenant's data
 * folder, read and saved through its XML base with ApplicationMigrationsFileContent as content.
 */
using JALNOBEX.Common.FileIO;

namespace JALNOBEX.Common.Migrations
{
    public class ApplicationMigrationsFile : XmlFileWrapper<ApplicationMigrationsFile, ApplicationMigrationsFileContent>
    {
		public override string FilePath { get; protected set; }

		public ApplicationMigrationsFile()
			: base("Common.Migrations")
		{
            FilePath = TenantInstance<MapPath>.Instance.Get(MapPath.SpecialFolder.Data, "application-migrations.xml");
		}
    }
}
