/*
 * Creates insert, delete and update triggers on each listed table, and each trigger sets
 * SystemInfo.LastUpdateTime to the current time. This records the time of any row change in these
 * tables. CreateScript builds the three CREATE TRIGGER statements for one table, and all of them
 * are joined into one script run in a single call.
 */
using System;
using System.Linq;
using System.Text;
using FluentMigrator;
using JALNOBEX.DAL.Common.Migration;
using JALNOBEX.DAL.Common;
using System.Data;

namespace JALNOBEX.NVR.DAL.Migrations
{
    [Migration(20170828)]
    public class Version_1_0_0_93 : MigrationBase
    {
        protected override Version Version
        {
            get {  return new Version(1, 0, 0, 93); }
        }
        public override void MigrateUp(MigrationHelper helper)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(CreateScript("Device"));
            sb.Append(CreateScript("DeviceOptions"));
            sb.Append(CreateScript("DigitalIO"));
            sb.Append(CreateScript("GeneralData"));
            sb.Append(CreateScript("Profile"));
            sb.Append(CreateScript("Recording"));
            sb.Append(CreateScript("RecordingPlan"));
            sb.Append(CreateScript("Rule"));
            sb.Append(CreateScript("Schedule"));
            sb.Append(CreateScript("Track"));
            sb.Append(CreateScript("Users"));
            sb.Append(CreateScript("AudioDecoderConfiguration"));
            sb.Append(CreateScript("AudioEncoderConfiguration"));
            sb.Append(CreateScript("AudioOutput"));
            sb.Append(CreateScript("AudioOutputConfiguration"));
            sb.Append(CreateScript("AudioSource"));
            sb.Append(CreateScript("AudioSourceConfiguration"));
            sb.Append(CreateScript("PTZNode"));
            sb.Append(CreateScript("RecordingVolumes"));
            sb.Append(CreateScript("SerialPort"));
            sb.Append(CreateScript("VideoEncoderConfiguration"));
            sb.Append(CreateScript("VideoSource"));
            sb.Append(CreateScript("VideoSourceConfiguration"));
            // Each CREATE TRIGGER lacks IF NOT EXISTS, so a trigger that already has one of these
            // names gives an error.
            helper.ExecuteNonQuery(sb.ToString());
        }

        /// <summary>
        /// Trigger names are the table name prefixed with I, D or U, and every placeholder receives
        /// the same table name. For Device the triggers are IDevice, DDevice and UDevice on
        /// [Device].
        /// </summary>
        private string CreateScript(string tableName)
        {
            return string.Format(@"
CREATE TRIGGER [I{0}]
AFTER INSERT
ON [{1}]
BEGIN UPDATE SystemInfo SET  LastUpdateTime = DATETIME('now'); END;

CREATE TRIGGER [D{2}]
AFTER DELETE
ON [{3}]
BEGIN UPDATE SystemInfo SET  LastUpdateTime = DATETIME('now'); END;

CREATE TRIGGER [U{4}]
AFTER UPDATE
ON [{5}]
BEGIN UPDATE SystemInfo SET  LastUpdateTime = DATETIME('now'); END;

", tableName, tableName,tableName, tableName,tableName, tableName);
}

        public override void MigrateDown(MigrationHelper helper)
        {
            throw new NotImplementedException();
        }
    }
}
