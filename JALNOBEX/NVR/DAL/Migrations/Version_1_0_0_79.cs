/*
 * Seeds a second schedule and a rule bound to it. The rule's last condition names the schedule's
 * id, so the schedule insert comes first.
 */
using System;
using FluentMigrator;
using JALNOBEX.DAL.Common;
using JALNOBEX.DAL.Common.Migration;
using JALNOBEX.NVR.DAL.Configuration;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.NVR.DAL.Migrations
{
    /// <summary>
    /// Orders this migration after 1.0.0.78.
    /// </summary>
    [Migration(20160914)]
    public class Version_1_0_0_79 : MigrationBase
    {
        /// <summary>
        /// Gets the migration script version.
        /// </summary>
        protected override Version Version
        {
            // Reports 1.0.0.79.
            get { return new Version(1, 0, 0, 79); }
        }

        /// <summary>
        /// Executes the migration up script.
        /// </summary>
        public override void MigrateUp(MigrationHelper helper)
        {
            // The single period is the Quartz-style cron 0 10 0 1/1 * ? *, which reads as second
            // 0, minute 10, hour 0, every day, so it fires at 00:10:00 daily with a PT10S (ten
            // seconds) duration. The XML uses the JALNOBEX.Scheduling namespace, matching the
            // rewrite in 1.0.0.59. The values are positional.
            string sql = @"INSERT INTO Schedule VALUES('00000000-0000-0000-0000-000000000002', 'Delayed Midnight Schedule', 'After midnight schedule for low priority disk operations', '<ArrayOfPeriod xmlns=""http://schemas.datacontract.org/2004/07/JALNOBEX.Scheduling"" xmlns:i=""http://www.w3.org/2001/XMLSchema-instance""><Period><Duration>PT10S</Duration><Name i:nil=""true""/><ScheduleCron>0 10 0 1/1 * ? *</ScheduleCron></Period></ArrayOfPeriod>', 1, 1);";
            helper.ExecuteNonQuery(sql);

            // The condition is an And over four checks: SourceType equals Schedule, EventType
            // equals Schedule, EventState equals On, and SourceId equals the schedule id inserted
            // above. Its single action is FifoOldStaffCleanerAction. Values are positional against
            // the Rule table's column order.
            sql = @"INSERT INTO [main].[Rule] VALUES('00000000-0000-0000-0000-000000000001', 
								 'Fifo Obsolete Recording Folders Cleanup Rule', 
                                  null,
								 0, 
								 '<Condition xmlns=""http://ValnebexSecurity/2013/01/Condition"" xmlns:i=""http://www.w3.org/2001/XMLSchema-instance""><Conditions><Condition><Conditions i:nil=""true""/><MemberName>SourceType</MemberName><Operator>Equal</Operator><Scope>None</Scope><TargetValue>Schedule</TargetValue></Condition><Condition><Conditions i:nil=""true""/><MemberName>EventType</MemberName><Operator>Equal</Operator><Scope>None</Scope><TargetValue>Schedule</TargetValue></Condition><Condition><Conditions i:nil=""true""/><MemberName>EventState</MemberName><Operator>Equal</Operator><Scope>None</Scope><TargetValue>On</TargetValue></Condition><Condition><Conditions i:nil=""true""/><MemberName>SourceId</MemberName><Operator>Equal</Operator><Scope>None</Scope><TargetValue>00000000-0000-0000-0000-000000000002</TargetValue></Condition></Conditions><MemberName i:nil=""true""/><Operator>And</Operator><Scope>SingleEvent</Scope><TargetValue i:nil=""true""/></Condition>',
								 1, 
								 1, 
								 '<ArrayOfRuleAction xmlns=""http://ValnebexSecurity/2013/01/RuleAction"" xmlns:i=""http://www.w3.org/2001/XMLSchema-instance""><RuleAction i:type=""a:FifoOldStaffCleanerAction"" xmlns:a=""http://schemas.datacontract.org/2004/07/JALNOBEX.NVR.Rules.Actions""/></ArrayOfRuleAction>', 
								 null, 
								 null,
								 0);";
            // This fails if a rule with this id already exists, provided the first Rule column is
            // unique.
            helper.ExecuteNonQuery(sql);
        }
    }
}
