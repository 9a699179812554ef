/*
 * Manages the NVR database on top of the shared DatabaseManager base. It keeps SystemInfo.Name in
 * line with the server type reported by DBSystemInfo.GetServerType. It also reads and rewrites the
 * RecordingVolumes table of a given database file, and runs DataInitialization.Execute after the
 * base data initialization.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using JALNOBEX.Application;
using JALNOBEX.Common;
using JALNOBEX.Common.Types;
using JALNOBEX.Common.FileIO;
using JALNOBEX.DAL.Common;
using JALNOBEX.NVR.DAL.Configuration;
using System.Data.Common;
using System.Data.SQLite;
using JALNOBEX.Common.Types.Discovery;
using JALNOBEX.NVR.DAL.Management.Resources;
using SystemInfo = JALNOBEX.Application.SystemInfo;

namespace JALNOBEX.NVR.DAL
{
    public class NvrDatabaseManager : DatabaseManager<NvrDatabaseManager>
    {
        public NvrDatabaseManager() : base("NVR.DAL")
        {
        }

        /// <summary>
        /// A null systemInfo returns at once. Otherwise, only the three listed server types have a
        /// fixed name, and a rename happens only when the current name differs. For example, a
        /// server of type RNVR whose name is NVR becomes Failover NVR. Any other type keeps its
        /// name.
        /// </summary>
        protected override void ValidateSystemName(SystemInfo systemInfo, SQLiteConnection connection)
        {
            if (systemInfo == null)
                return;

            var device = DBSystemInfo.GetServerType();
            if (device == DiscoveryDeviceType.ValnebexNetGateway && systemInfo.Name != "ValnebexNetGateway")
            {
                UpdateServerName(systemInfo, connection, "ValnebexNetGateway");
            }
            else if (device == DiscoveryDeviceType.RNVR && systemInfo.Name != "Failover NVR")
            {
                UpdateServerName(systemInfo, connection, "Failover NVR");
            }
            else if (device == DiscoveryDeviceType.NVR && systemInfo.Name != "NVR")
            {
                UpdateServerName(systemInfo, connection, "NVR");
            }
        }

        /// <summary>
        /// This sets the name on the passed object and also in the table. The UPDATE has no WHERE
        /// clause, so it renames every SystemInfo row. The new name goes in as a parameter.
        /// </summary>
        private void UpdateServerName(SystemInfo systemInfo, SQLiteConnection connection, string newName)
        {
            Logger.Verbose($"Update NVR name to:{newName}.");

            systemInfo.Name = newName;
            var sql = "Update SystemInfo Set Name=@name";
            using (var command = new SQLiteCommand(sql, connection))
            {
                command.CommandText = sql;
                command.Parameters.AddWithValue("@name", newName);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Reads from the current database file held by DatabaseFile.Instance.
        /// </summary>
        public Task<RecordingVolumeInfo[]> GetRecodingVolumes()
        {
            return GetRecodingVolumes(DatabaseFile.Instance.FilePath);
        }

        /// <summary>
        /// Each row's Id text is parsed as a Guid and its Size is cast to long. A malformed Id or a
        /// non-integer Size throws, and that exception, like any failure to open or query, is
        /// logged and rethrown to the caller.
        /// </summary>
        public async Task<RecordingVolumeInfo[]> GetRecodingVolumes(string filePath)
        {
            List<RecordingVolumeInfo> volumes = new List<RecordingVolumeInfo>();

            try
            {
                using (var connection = new SQLiteConnection(DatabaseFile.GetConnectionString(filePath)))
                {
                    await connection.OpenAsync();

                    using (var command = new System.Data.SQLite.SQLiteCommand("Select * from RecordingVolumes", connection))
                    {
                        DbDataReader reader = await command.ExecuteReaderAsync();
                        while (reader.Read())
                        {
                            RecordingVolumeInfo item = new RecordingVolumeInfo
                            {
                                Id = Guid.Parse((string)reader["Id"]),
                                Path = (string)reader["Path"],
                                Size = (long)reader["Size"]
                            };
                            volumes.Add(item);
                        }

                        reader.Close();
                    }

                    connection.Close();
                }

                // An empty table does not throw: it is logged as corruption, and an empty array is
                // returned.
                if (!volumes.Any())
                {
                    Logger.Error("Database is corrupted. Couldn't read RecordingVolumes.");
                }

                return volumes.ToArray();
            }
            catch (Exception e)
            {
                Logger.Error($"Database is corrupted. {e.Message}");
                Logger.Verbose($"Database is corrupted. {Environment.NewLine}{e}");
                throw;
            }
        }

        /// <summary>
        /// Null or empty input returns without touching the table, so the existing volumes stay.
        /// Otherwise one script deletes all rows and then inserts every volume. Single quotes in a
        /// path are doubled, so O'Brien becomes 'O''Brien'. A null Path is interpolated as nothing
        /// and stored as an empty string.
        /// </summary>
        public async Task SetRecodingVolumes(string filePath, RecordingVolumeInfo[] volumes)
        {
            if (volumes == null || !volumes.Any())
                return;

            var parametrizedSql = new System.Text.StringBuilder("DELETE FROM RecordingVolumes; insert into RecordingVolumes values ");
            foreach (RecordingVolumeInfo vol in volumes)
            {
                var path = vol.Path?.Replace("'", "''");
                // Each volume adds a group with a trailing comma. For two volumes the text ends in
                // values (...),(...), and the last comma is removed below.
                parametrizedSql.Append(
                    $@"('{vol.Id}','{path}',{vol.Size}),");
            }

            //Remove last
            parametrizedSql.Remove(parametrizedSql.Length - 1, 1);

            // The delete and the insert run as one script against the file at filePath, not
            // against the current database file.
            base.ExecuteSql(filePath, parametrizedSql.ToString());
        }

        /// <summary>
        /// The shared base data is initialized first, and the NVR-specific data initialization runs
        /// only after it completes.
        /// </summary>
        protected override async Task InitializeData()
        {
            await base.InitializeData();

            await DataInitialization.Execute();
        }
    }
}
