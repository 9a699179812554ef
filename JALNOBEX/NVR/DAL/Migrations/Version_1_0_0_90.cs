/*
 * Adds an integer Properties column to Device, defaulting to 0, and sets the PixelSearchData flag
 * for devices whose capability options report it. It reads the option rows of type 8, deserializes
 * each as DeviceCapabilitiesOptions and collects the ids of devices with PixelSearchData. The
 * local rowAction is then handed to AddNewColumn, which calls it with Device rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FluentMigrator;
using JALNOBEX.DAL.Common.Migration;
using JALNOBEX.NVR.Types;
using JALNOBEX.NVR.Types.Options;
using JALNOBEX.Common;
using JALNOBEX.Common.Serialization;
using System.Data;
using JALNOBEX.Common.Types;
using Version = System.Version;
using JALNOBEX.DAL.Common;

namespace JALNOBEX.NVR.DAL.Migrations
{
    [Migration(20170528)]
    public class Version_1_0_0_90 : MigrationBase
    {
        protected override Version Version
        {
            get {  return new Version(1, 0, 0, 90); }
        }
        public override void MigrateUp(MigrationHelper helper)
        {
            string sqlScript = "SELECT [DeviceId] FROM [PTZNode] group by deviceid";
            DataTable devicesWithPtzNode = helper.ExecuteQuery(sqlScript);

            HashSet<string> devicesWithPtz = new HashSet<string>();
            foreach (DataRow row in devicesWithPtzNode.Rows)
            {
                string deviceId = row["DeviceId"].ToString();
                devicesWithPtz.Add(deviceId);
            }

            //set DeviceProperties.PixelSearch for all pixelSearchData=true
            sqlScript = "SELECT [DeviceId], [OptionXml] FROM [DeviceOptions] where OptionType = 8";
            DataTable devicesCaps = helper.ExecuteQuery(sqlScript);
            // Only devices whose deserialized options report PixelSearchData end up in this set.
            HashSet<string> pixelSearchDevices = new HashSet<string>();
            foreach (DataRow dr in devicesCaps.Rows)
            {
                var options = SerializationHelper.DataContractDeserialize<DeviceCapabilitiesOptions>(dr["OptionXml"].ToString());
                if (options.PixelSearchData)
                {
                    string deviceId = dr["DeviceId"].ToString();
                    pixelSearchDevices.Add(deviceId);
                }
            }

            void rowAction(DataRow rowData)
            {
                // Starts with no flags set, since the default of a flags enum is zero.
                DeviceProperties properties = default(DeviceProperties);

                string deviceId = rowData["Id"].ToString();
                if (pixelSearchDevices.Contains(deviceId))
                {
                    properties |= DeviceProperties.PixelSearchData;
                }

                // Devices with no flags are skipped because the column default 0 already holds for
                // them.
                if (properties != 0)
                {
                    // The enum is written as its long value, and quotes in the id are doubled for
                    // the SQL literal.
                    helper.ExecuteNonQuery($"UPDATE [Device] set [Properties] = {(long)properties} where [Id] = '{deviceId.Replace("'", "''")}'");
                }
            };

            helper.AddNewColumn("Device", "[Properties] integer NOT NULL DEFAULT 0", rowAction);
        }

        public override void MigrateDown(MigrationHelper helper)
        {
            throw new NotImplementedException();
        }
    }
}
