/*
 * Reads and writes each recording's enabled flag, retention and ordered plans, where a plan pairs
 * a schedule id with data-contract-serialized recording settings and event conditions. Writes go
 * through SetSchedule, which replaces a recording's plans wholesale, inside a transaction opened
 * by one of the Set overloads. Reads load Recording rows and convert them through BuildSchedule
 * and ToModel, which deserialize with the shared serializer. Rows are keyed by the string form of
 * a Guid, so every Guid argument is turned into a string before querying. GetSourceType decides
 * whether a source id belongs to an audio or a video source.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq;
using JALNOBEX.NVR.Types;
using System.Threading.Tasks;
using JALNOBEX.Common;
using JALNOBEX.Common.Serialization;
using JALNOBEX.Common.Utilities;
using JALNOBEX.DAL.Common;

namespace JALNOBEX.NVR.DAL.Configuration
{
    public class DBRecordingSchedule : DB
    {
        /// <summary>
        /// Shared by SetSchedule and ToModel, so plan settings are written and read with the same
        /// serializer; the static initializer resolves it once, when the class is first used.
        /// </summary>
        private static JalnobexTypeSerializer xmlserializer = TenantLocator.Resolve<JalnobexTypeSerializer>(); 

        public async Task Set(RecordingSchedule recordingSchedule)
        {
            using (var context = NvrDatabaseContext.Get())
            {
                using (var transaction = context.BeginTransaction())
                {
                    var db = context.Entities;
                    // Throws when the recording does not exist, and then Commit is never reached.
                    SetSchedule(recordingSchedule, db);
                    await db.SaveChangesAsync();
                    transaction.Commit();
                }
            }
        }
        /// <summary>
        /// Add or replace the recording schedules
        /// </summary>
        public async Task Set(System.Collections.Generic.IEnumerable<RecordingSchedule> recordingSchedule)
        {
            using (var context = NvrDatabaseContext.Get())
            {
                using (var transaction = context.BeginTransaction())
                {
                    try
                    {
                        var db = context.Entities;
                        // Each schedule replaces its recording's plans in turn; if two entries
                        // carry the same RecordingId, the later entry's plans are the ones left.
                        recordingSchedule.ForEach(rs => { SetSchedule(rs, db); });
                        await db.SaveChangesAsync();
                        transaction.Commit();
                    }
                    catch (System.Exception e)
                    {
                        // Any failure, such as a missing recording in the middle of the list,
                        // rolls back every schedule already written in this call before the
                        // exception is rethrown.
                        transaction.Rollback(e);
                        throw;
                    }
                }
            }
        }
        /// <summary>
        /// Set a specific schedule and apply the changes
        /// </summary>
        private static void SetSchedule(RecordingSchedule recordingSchedule, NVRConfigurationEntities db)
        {
            var recId = recordingSchedule.RecordingId.ToString();
            // The schedule must refer to an existing recording; this method never creates one.
            Recording rec = db.Recording.FirstOrDefault(r => r.Id == recId);

            if (rec == null)
                throw new System.Exception(string.Format("DBRecordingSchedule - Set Rec Id {0} not found", recId));

            rec.Enabled = recordingSchedule.Enabled;
            // The retention is stored as the ISO 8601 duration text supplied, and the getters
            // parse that text back into a TimeSpan.
            rec.MaxRetention = recordingSchedule.MaxRetentionIso;
            //remove old plans
            db.RecordingPlan.RemoveRange(rec.RecordingPlan);

            // Old plans are marked for deletion before the new ones are attached, so afterwards
            // the recording holds exactly the given plans with their Order values; an empty Plans
            // list leaves it with none.
            foreach (var plan in recordingSchedule.Plans)
            {
                rec.RecordingPlan.Add(new RecordingPlan
                {
                    ScheduleId = plan.ScheduleId.ToString(),
                    RecordingSettings = xmlserializer.DataContractSerialize(plan.Settings),
                    EventRecordingConditions = xmlserializer.DataContractSerialize(plan.EventRecordingConditions),
                    RecordingId = rec.Id,
                    Order = plan.Order
                });
            }
            // Saves this schedule's changes at once; when called from Set this happens inside the
            // open transaction, so a later failure can still roll them back.
            db.SaveChanges();
        }

        /// <summary>
        /// Delete schedule related to a source
        /// </summary>
        /// <param name="sourceId"></param>
        public async Task DeleteBySource(Guid sourceId)
        {
            using (var context = NvrDatabaseContext.Get())
            {
                var db = context.Entities;
                var sourceIdStr = sourceId.ToString();
                // If no recording has this source, there is nothing to delete.
                var recording = db.Recording.FirstOrDefault(r => r.SourceId == sourceIdStr);
                if (recording == null)
                    return;
                // Only the schedule's plans are removed; the recording and its tracks stay.
                db.RecordingPlan.RemoveRange(recording.RecordingPlan);
                await context.Entities.SaveChangesAsync();
            }
        }

        public async Task<RecordingSchedule[]> GetAllRecordingSchedules()
        {
            using (var context = NvrDatabaseContext.Get())
            {
                // ToArray runs before the context is disposed, so the deferred BuildSchedule
                // calls, which read each recording's RecordingPlan, execute while the context is
                // still open.
                var schedule = await GetAllRecordingSchedules(context.Entities);
                return schedule.ToArray();
            }
        }

        /// <summary>
        /// Gets all plans for all configured sources
        /// </summary>
        public async Task<SourceRecordingSettings[]> GetAllRecordingSettings()
        {
            using (var context = NvrDatabaseContext.Get())
            {
                var recordings = context.Entities.Recording.AsNoTracking();
                // Rows are fetched untracked in one query and then mapped in memory; for example,
                // a MaxRetention of "P7D" becomes a seven-day TimeSpan. Each item gets
                // IsTwentyFourSeven false and no rest-time settings.
                return (from rec in await recordings.ToArrayAsync() select new SourceRecordingSettings
                {
                    SourceId = Guid.Parse(rec.SourceId),
                    MaxRetention = System.Xml.XmlConvert.ToTimeSpan(rec.MaxRetention),
                    Plans = (from plan in rec.RecordingPlan select ToModel(plan)).ToArray(),
                    Enabled = rec.Enabled,
                    IsTwentyFourSeven = false,
                    RestTimeSettings = null,
                }).ToArray();
            }
        }

        private static async Task<System.Collections.Generic.IEnumerable<RecordingSchedule>> GetAllRecordingSchedules(NVRConfigurationEntities db)
        {      
            var recordings = db.Recording.AsNoTracking();         
            // Only the array is materialized here; the select is deferred, so a caller must
            // enumerate the result before the context it passed in is disposed.
            return (from rec in await recordings.ToArrayAsync() select BuildSchedule(rec) );
        }

        /// <summary>
        /// will return null if none found
        /// </summary>
        public RecordingSchedule GetRecordingScheduleByRecordingId(Guid recordingId)
        {
            using (var context = NvrDatabaseContext.Get())
            {
                var db = context.Entities;
                var recStrId = recordingId.ToString();
                // FirstOrDefault yields null for an unknown id, and BuildSchedule passes that null
                // through as the result.
                return BuildSchedule(db.Recording.FirstOrDefault(r => r.Id == recStrId));
            }
        }

        /// <summary>
        /// Gets a plan and max retention based on recording and schedule Ids
        /// </summary>
        /// <returns>true if a plan was found</returns>
        public bool GetRecordingPlanByRecordingId(Guid recordingId, Guid scheduleId, out global::JALNOBEX.NVR.Types.RecordingPlan plan, out TimeSpan maxRetention)
        {
            using (var context = NvrDatabaseContext.Get())
            {
                // Both out values are set before any early return, so a false result always comes
                // with TimeSpan.Zero and a null plan.
                maxRetention = TimeSpan.Zero;
                plan = null;
                var db = context.Entities;
                var recordingStrId = recordingId.ToString();
                Recording rec = db.Recording.FirstOrDefault(r => r.Id == recordingStrId);
                if (rec == null)
                    return false;
                var scheduleStrId = scheduleId.ToString();
                // Only this recording's plans are searched; a plan for the same schedule under
                // another recording does not count.
                var planDb = rec.RecordingPlan.FirstOrDefault(sc => sc.ScheduleId == scheduleStrId);
                if (planDb == null)
                    return false;

                maxRetention = TimeSpanConvertor.ParseIso(rec.MaxRetention);
                plan = ToModel(planDb);
                return true;
            }
        }

        /// <summary>
        /// Gets all plan config ids that use the given schedule
        /// </summary>
        public long[] GetRecordingPlansBySchedule(Guid scheduleId)
        {
            using (var context = NvrDatabaseContext.Get())
            {
                var db = context.Entities;
                var scheduleStrId = scheduleId.ToString();
                var rec = db.RecordingPlan.Where(r => r.ScheduleId == scheduleStrId).Select(r => r.Id);
                // Returns RecordingPlan row ids across all recordings; with no match the result is
                // an empty array, not null.
                return rec.Any() ? rec.ToArray() : new long[] { };
            }
        }

        public RecordingSchedule GetRecordingSchedule(Guid sourceId)
        {
            using (var context = NvrDatabaseContext.Get())
            {
                var db = context.Entities;
                var sourceIdStr = sourceId.ToString();
                // Takes the first recording whose source matches, and returns null when the source
                // has none.
                return BuildSchedule(db.Recording.FirstOrDefault(r => r.SourceId == sourceIdStr));
            }
        }

        public static RecordingSchedule BuildSchedule(Recording rec)
        {
            // Lets callers pass a FirstOrDefault result directly: a missing recording becomes a
            // null schedule instead of an exception.
            if (rec == null)
                return null;
            return new RecordingSchedule
            {
                Enabled = rec.Enabled,
                MaxRetentionIso = rec.MaxRetention,
                RecordingId = Guid.Parse(rec.Id),
                Plans = (from plan in rec.RecordingPlan select ToModel(plan)).ToArray(),
            };
        }

        public static global::JALNOBEX.NVR.Types.RecordingPlan ToModel(RecordingPlan plan)
        {
            return new global::JALNOBEX.NVR.Types.RecordingPlan
            {
                // Guid.Parse throws if the stored schedule id is not Guid text; a stored Order of
                // null becomes 0.
                ScheduleId = Guid.Parse(plan.ScheduleId),
                Settings = xmlserializer.DataContractDeserialize<RecordingSettings>(plan.RecordingSettings),
                EventRecordingConditions = xmlserializer.DataContractDeserialize<EventRecordingCondition[]>(plan.EventRecordingConditions),
                Order = (byte)(plan.Order ?? 0),
            };
        }

        public SourceType GetSourceType(Guid source)
        {
            using (var context = NvrDatabaseContext.Get())
            {
                var db = context.Entities;
                var sourceId = source.ToString();
                // Audio sources are checked first, so an id found in both tables is reported as
                // audio.
                var result = db.AudioSource.AsNoTracking().FirstOrDefault(aud => aud.Id == sourceId);
                if (result != null) //audio
                    return SourceType.AudioSource;

                var vidResult = db.VideoSource.AsNoTracking().FirstOrDefault(vid => vid.Id == sourceId);
               
                if (vidResult != null) //Video
                    return SourceType.VideoSource;
                // An id found in neither table is an error; no default type is returned.
                throw new Exception(string.Format("Source {0} was not found",source));
            }
        }
    }
}
