/*
 * Runs the NVR migrations on a new SQLite file in a temporary folder per test and checks the
 * result in three ways: raw SQL on the version rows and table columns, the entity context writing
 * and reading rows through navigation properties, and the shared database context handing the same
 * instance to nested calls inside a transaction. Every test first builds the starting tables and,
 * where it needs them, runs the migrations; the constructor prepares the folder and Dispose
 * removes it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using FluentMigrator;
using JALNOBEX.Common;
using JALNOBEX.Common.FileIO;
using JALNOBEX.DAL.Common;
using JALNOBEX.DAL.Common.Migration;
using JALNOBEX.NVR.DAL;
using JALNOBEX.NVR.DAL.Configuration;
using Xunit;

namespace JALNOBEX.Tests.Dal
{
    /// <summary>
    /// The NVR database migrations, run by the FluentMigrator runner on a new SQLite file.
    /// The script that creates a new database is not in the code, so each test builds the tables
    /// as they stood at 1.0.0.75 (the oldest version the migrations upgrade; 70 to 75 abort below
    /// it) from the entity classes the DAL reads, less what the migrations add themselves.
    /// NVRConfigurationEntities then opens the file through the tests' App.config
    /// (|DataDirectory| is set to the test's own folder).
    /// </summary>
    public class MigrationsTests : IDisposable
    {
        /// <summary>
        /// A new GUID gives each test its own folder, and xUnit creates a fresh instance for every
        /// test, so no database file carries over from one test to the next.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), $"dal-migrations-{Guid.NewGuid():N}");
        private string file => Path.Combine(folder, "nvr-configuration.db");

        // The DAL's own connection string carries a password, which only the commercial SQLite
        // build (SEE) opens; the open-source one loaded here cannot, so the tests leave it out.
        private string ConnectionString => $"Data Source={file};Version=3;Foreign Keys=True;Pooling=False";

        /// <summary>
        /// Entity properties named here are left out when the starting tables are built, since the
        /// migrations add those columns; an entity not in the map gets a column for every scalar
        /// property.
        /// </summary>
        private static readonly Dictionary<string, string[]> AddedByMigrations = new Dictionary<string, string[]>
        {
            { "Device", new[] { "Properties", "PreferredServiceVersion" } },          // 90, 95
            { "VideoEncoderConfiguration", new[] { "ConstantBitRate" } },              // 99
            { "Profile", new[] { "UdpUri", "VideoStreamId", "AudioStreamId" } },       // 78, 89
        };

        public MigrationsTests()
        {
            // DataDirectory must be set before any entities object is created, because the context
            // resolves its file against that value when it opens.
            TenantInstance<MapPath>.Instance.SetRootPath(MapPath.Relative.ApplicationFolder);
            Directory.CreateDirectory(folder);
            AppDomain.CurrentDomain.SetData("DataDirectory", folder);
        }

        [Fact]
        public void MigrationsRunInOrderUpTo_1_0_0_104_AndGiveTheTablesTheDalReads()
        {
            CreateDatabaseAt_1_0_0_75();

            // The migrator loads the migrations from the DAL assembly file and runs every pending
            // one upward from the seeded version.
            new Migrator(ConnectionString, typeof(NvrDatabaseManager).Assembly.Location).Migrate(runner => runner.MigrateUp());

            using (var connection = Open())
            {
                // The final version is fixed here, so adding a migration means changing this value
                // and the test name with it.
                Assert.Equal("1.0.0.104", Scalar(connection, "SELECT Version FROM SystemInfo"));

                // Every type in the DAL assembly that carries a MigrationAttribute, sorted by
                // version, must equal the VersionInfo rows in insertion order, which shows each
                // migration ran once and in ascending order.
                long[] expected = typeof(NvrDatabaseManager).Assembly.GetTypes()
                    .Select(t => t.GetCustomAttribute<MigrationAttribute>()).Where(a => a != null)
                    .Select(a => a.Version).OrderBy(v => v).ToArray();
                long[] applied = Query(connection, "SELECT Version FROM VersionInfo ORDER BY rowid")
                    .Rows.Cast<DataRow>().Select(r => Convert.ToInt64(r[0])).ToArray();
                Assert.Equal(expected, applied);

                // For each DbSet entity, every scalar property must exist as a column, matched
                // without regard to case; this catches an entity property that no migration
                // created.
                foreach (Type entity in EntityTypes())
                {
                    var columns = new HashSet<string>(Columns(connection, entity.Name), StringComparer.OrdinalIgnoreCase);
                    foreach (PropertyInfo property in ScalarProperties(entity))
                    {
                        Assert.True(columns.Contains(property.Name), $"{entity.Name}.{property.Name} is missing");
                    }
                }
            }
        }

        [Fact]
        public void ExistingDevicesKeepMediaServiceVersion1AndNewOnesDefaultTo2()
        {
            CreateDatabaseAt_1_0_0_75();
            using (var connection = Open())
            {
                // A device inserted before migrating stands for an existing installation; only Id,
                // Host and Port are given, so the starting table's defaults fill the rest.
                Execute(connection, "INSERT INTO Device (Id, Host, Port) VALUES ('11111111-1111-1111-1111-111111111111', '127.0.0.1', 80)");
            }

            new Migrator(ConnectionString, typeof(NvrDatabaseManager).Assembly.Location).Migrate(runner => runner.MigrateUp());

            using (var connection = Open())
            {
                // Rows already present must end with Media1, while a row inserted after the
                // migration without naming the column must read back Media2.
                Assert.Equal((long)JALNOBEX.Common.Types.ServiceVersion.Media1,
                    Scalar(connection, "SELECT PreferredServiceVersion FROM Device WHERE Id = '11111111-1111-1111-1111-111111111111'"));
                Execute(connection, "INSERT INTO Device (Id, Host, Port) VALUES ('22222222-2222-2222-2222-222222222222', '127.0.0.2', 80)");
                Assert.Equal((long)JALNOBEX.Common.Types.ServiceVersion.Media2,
                    Scalar(connection, "SELECT PreferredServiceVersion FROM Device WHERE Id = '22222222-2222-2222-2222-222222222222'"));
            }
        }

        [Fact]
        public void ADeviceWithTwoProfilesIsStoredAndReadBackThroughTheNavigationProperties()
        {
            CreateDatabaseAt_1_0_0_75();
            new Migrator(ConnectionString, typeof(NvrDatabaseManager).Assembly.Location).Migrate(runner => runner.MigrateUp());

            using (var db = new NVRConfigurationEntities())
            {
                // SystemId points at the single SystemInfo row seeded earlier so device.SystemInfo
                // can be loaded back; one source configuration is shared by both profiles, each of
                // which gets its own encoder configuration.
                var device = new Device { Id = "device-1", Host = "127.0.0.1", Port = 80, SystemId = db.SystemInfo.Single().Id };
                var source = new VideoSource { Id = "source-1", Token = "VideoSource_1", Device = device };
                var sourceConfiguration = new VideoSourceConfiguration { Id = "vsc-1", Token = "VideoSourceConfig_1", Device = device, VideoSource = source };
                foreach (string name in new[] { "main", "sub" })
                {
                    device.Profile.Add(new Profile
                    {
                        Id = "profile-" + name, Token = name,
                        VideoSourceConfiguration = sourceConfiguration,
                        VideoEncoderConfiguration = new VideoEncoderConfiguration { Id = "vec-" + name, Token = name, Name = name + " encoder", Device = device },
                    });
                }
                db.Device.Add(device);
                db.SaveChanges();
            }

            // A second context is used so the reads come from the database and not from objects
            // the first context is still tracking.
            using (var db = new NVRConfigurationEntities())
            {
                Device device = db.Device.Single(d => d.Id == "device-1");
                Assert.Equal("NVR", device.SystemInfo.Name);
                // Sorting makes the check independent of the order in which the profiles are
                // loaded.
                Assert.Equal(new[] { "main encoder", "sub encoder" }, device.Profile.Select(p => p.VideoEncoderConfiguration.Name).OrderBy(n => n));
                Assert.All(device.Profile, p => Assert.Equal("VideoSource_1", p.VideoSourceConfiguration.VideoSource.Token));
                // Both encoder configurations reach the device through their Device property and
                // the shared source configuration is linked from both profiles, so each collection
                // counts 2.
                Assert.Equal(2, device.VideoEncoderConfiguration.Count);
                Assert.Equal(2, db.VideoSourceConfiguration.Single().Profile.Count);
            }
        }

        [Fact]
        public void TheClusterServerThatMigration100CreatesIsWrittenAndRead()
        {
            CreateDatabaseAt_1_0_0_75();
            new Migrator(ConnectionString, typeof(NvrDatabaseManager).Assembly.Location).Migrate(runner => runner.MigrateUp());

            using (var db = new NVRConfigurationEntities())
            {
                // The starting tables skip ClusterServer, so this insert works only because a
                // migration created the table.
                db.ClusterServer.Add(new ClusterServer { Id = "server-1", Type = 2, Port = 8443, IsHttps = true, Host = "cluster.local", Username = "admin" });
                db.SaveChanges();
            }
            using (var db = new NVRConfigurationEntities())
            {
                ClusterServer server = db.ClusterServer.Single();
                Assert.Equal(("cluster.local", 8443, true, 2), (server.Host, server.Port, server.IsHttps, server.Type));
            }
        }

        [Fact]
        public void AGetInsideATransactionJoinsItAfterAnEarlierInnerGetWasDisposed()
        {
            CreateDatabaseAt_1_0_0_75();

            // The inner Get is opened and disposed first, so the test checks that this does not
            // stop a later Get inside the outer transaction from returning the outer instance
            // itself.
            using (var outer = DatabaseContext<NVRConfigurationEntities>.Get<TestFolderContext>())
            {
                using (DatabaseContext<NVRConfigurationEntities>.Get<TestFolderContext>())
                {
                }
                using (outer.BeginTransaction())
                using (var nested = DatabaseContext<NVRConfigurationEntities>.Get<TestFolderContext>())
                {
                    Assert.Same(outer, nested);
                }
            }
        }

        /// <summary>
        /// Opens the entities on the test's own file, as NvrDatabaseContext does on the server's.
        /// </summary>
        public class TestFolderContext : IDatabaseContextInitializer<NVRConfigurationEntities>
        {
            /// <summary>
            /// Each initializer builds its own entities object; Logger returns a new NullLog on
            /// every read, and ConnectionString is fixed text, not the path of the file.
            /// </summary>
            public NVRConfigurationEntities Entities { get; } = new NVRConfigurationEntities();
            public JALNOBEX.Log.ILogger Logger => new JALNOBEX.Log.NullLog();
            public string ConnectionString => "test folder";
        }

        private void CreateDatabaseAt_1_0_0_75()
        {
            // CreateFile makes an empty database file that the connection below then opens to
            // build the tables.
            SQLiteConnection.CreateFile(file);
            using (var connection = Open())
            {
                // ClusterServer is left out because a migration creates that table.
                foreach (Type entity in EntityTypes().Where(t => t.Name != "ClusterServer"))
                {
                    string[] skipped = AddedByMigrations.TryGetValue(entity.Name, out var names) ? names : new string[0];
                    // Each scalar property becomes a column typed by SqlType and Id becomes the
                    // primary key; for Device, for example, Properties and PreferredServiceVersion
                    // are skipped through the map above.
                    var columns = ScalarProperties(entity).Where(p => !skipped.Contains(p.Name))
                        .Select(p => $"[{p.Name}] {SqlType(p.PropertyType)}{(p.Name == "Id" ? " NOT NULL PRIMARY KEY" : "")}").ToList();
                    // These two columns have no matching entity property and are added by hand to
                    // the starting tables.
                    if (entity.Name == "SystemInfo") columns.Add("[SystemUniqueId] NVARCHAR(36)");
                    if (entity.Name == "Profile") columns.Add("[MediaUri] NVARCHAR(255)");
                    Execute(connection, $"CREATE TABLE [{entity.Name}] ({string.Join(", ", columns)})");
                }
                Execute(connection, "INSERT INTO SystemInfo (Id, Name, Version, SystemVersion, CreateTime, LastUpdateTime, SystemUniqueId) " +
                    $"VALUES ('00000000-0000-0000-0000-000000000001', 'NVR', '1.0.0.75', '1.0.0.75', DATETIME('now'), DATETIME('now'), '{Guid.NewGuid()}')");
            }
        }

        /// <summary>
        /// Entity types are found by reflection as the type argument of every DbSet property on the
        /// context, so a newly added DbSet is covered without changing the tests.
        /// </summary>
        private static IEnumerable<Type> EntityTypes()
        {
            return typeof(NVRConfigurationEntities).GetProperties()
                .Where(p => p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(DbSet<>))
                .Select(p => p.PropertyType.GetGenericArguments()[0]);
        }

        /// <summary>
        /// Only properties of primitive, string, DateTime or decimal type count as columns, with
        /// Nullable unwrapped first; navigation properties and collections are left out.
        /// </summary>
        private static IEnumerable<PropertyInfo> ScalarProperties(Type entity)
        {
            return entity.GetProperties().Where(p =>
            {
                Type type = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                return type.IsPrimitive || type == typeof(string) || type == typeof(DateTime) || type == typeof(decimal);
            });
        }

        /// <summary>
        /// For example int? unwraps to int and, matching none of the listed types, becomes INTEGER;
        /// a bool column is NOT NULL with default 0, so rows inserted without it still hold a
        /// value.
        /// </summary>
        private static string SqlType(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(string)) return "NVARCHAR(255)";
            if (type == typeof(bool)) return "BOOLEAN NOT NULL DEFAULT 0";
            if (type == typeof(DateTime)) return "DATETIME";
            if (type == typeof(double) || type == typeof(float) || type == typeof(decimal)) return "REAL";
            return "INTEGER";
        }

        private SQLiteConnection Open()
        {
            // Each call opens a new connection, and with Pooling=False disposing it releases the
            // file.
            var connection = new SQLiteConnection(ConnectionString);
            connection.Open();
            return connection;
        }

        private static void Execute(SQLiteConnection connection, string sql)
        {
            using (var command = new SQLiteCommand(sql, connection)) command.ExecuteNonQuery();
        }

        private static object Scalar(SQLiteConnection connection, string sql)
        {
            using (var command = new SQLiteCommand(sql, connection)) return command.ExecuteScalar();
        }

        private static DataTable Query(SQLiteConnection connection, string sql)
        {
            var table = new DataTable();
            using (var adapter = new SQLiteDataAdapter(sql, connection)) adapter.Fill(table);
            return table;
        }

        private static IEnumerable<string> Columns(SQLiteConnection connection, string table)
        {
            return Query(connection, $"PRAGMA table_info([{table}])").Rows.Cast<DataRow>().Select(r => (string)r["name"]);
        }

        public void Dispose()
        {
            // An IOException on deleting the folder is swallowed, so a file still held open does
            // not fail the test.
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }
    }
}
