/*
 * Keeps named schedules, each with a type and a list of periods stored as data-contract text, and
 * maps them to and from the Scheduling model. Each public method opens its own context, and every
 * method that writes saves before returning. Lookups by id go through the private GetSchdule,
 * which throws KeyNotFoundException when no row matches. UpdateScheduleEntity is shared by Create
 * and Update so that both fill the same columns, and ClearSchedules removes every schedule except
 * two with fixed ids.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Threading.Tasks;
using JALNOBEX.Common.Serialization;
using JALNOBEX.DAL.Common;
using JALNOBEX.Scheduling;

namespace JALNOBEX.NVR.DAL.Configuration
{
    public class DBSchedule : DB
    {
        #region Get set
        public JALNOBEX.Scheduling.Schedule Create(JALNOBEX.Scheduling.Schedule schdule)
        {
            using (var context = NvrDatabaseContext.Get())
            {
                var db = context.Entities;
                var scheduleDb = UpdateScheduleEntity(new Configuration.Schedule(), schdule);
                db.Schedule.Add(scheduleDb);
                db.SaveChanges();
                // The returned model is built from the saved entity, not from the argument.
                return ToScheduleModel(scheduleDb);
            }
        }

        public JALNOBEX.Scheduling.Schedule Update(JALNOBEX.Scheduling.Schedule schedule)
        {
            using (var context = NvrDatabaseContext.Get())
            {
                var db = context.Entities;
                // Throws KeyNotFoundException if the schedule does not exist; Update never creates
                // one.
                var recordingschedule = GetSchdule(schedule.Id.ToString(), db);
                var rec = UpdateScheduleEntity(recordingschedule, schedule);
                db.SaveChanges();
                return ToScheduleModel(rec);
            }
        }

        public void Remove(Guid id)
        {
            using (var context = NvrDatabaseContext.Get())
            {
                var db = context.Entities;
                var rec = GetSchdule(id.ToString(), db);
                // Also throws KeyNotFoundException for an unknown id, so removing a missing
                // schedule is an error rather than a no-op.
                db.DeleteObject(rec);
                db.SaveChanges();
            }
        }

        public JALNOBEX.Scheduling.Schedule GetSchdule(Guid id)
        {
            using (var context = NvrDatabaseContext.Get())
            {
                var db = context.Entities;
                return ToScheduleModel(GetSchdule(id.ToString(), db));
            }
        }

        // For schedule activity             
        public void ChangeState(Guid id, bool state)
        {
            using (var context = NvrDatabaseContext.Get())
            {
                var db = context.Entities;
                var schedule = GetSchdule(id.ToString(), db);
                // Only the enabled flag changes; name, type and periods stay as stored.
                schedule.Enable = state;
                db.SaveChanges();
            }
        }

        public List<JALNOBEX.Scheduling.Schedule> GetAll()
        {
            var result = new List<JALNOBEX.Scheduling.Schedule>();
            using (var context = NvrDatabaseContext.Get())
            {
                var db = context.Entities;
                // Rows are read untracked, because they are only converted and never saved.
                db.Schedule.AsNoTracking().ForEach(s =>
                {
                    result.Add(ToScheduleModel(s));
                });
                return result;
            }
        }

        private Configuration.Schedule GetSchdule(string id, NVRConfigurationEntities db)
        {
            var sche = db.Schedule.FirstOrDefault(sc => sc.Id == id);
            if (sche == null)
                throw new KeyNotFoundException(string.Format("Schedule with id={0} was not found.", id));
            return sche;
        }

        public static JALNOBEX.Scheduling.Schedule ToScheduleModel(Configuration.Schedule schduleEntity)
        {
            // The stored Type number is cast straight to ScheduleType, and the periods are read
            // with the same SerializationHelper that UpdateScheduleEntity writes them with.
            return new JALNOBEX.Scheduling.Schedule
            {
                Id = Guid.Parse(schduleEntity.Id),
                Name = schduleEntity.Name,
                Enabled = schduleEntity.Enable,
                Description = schduleEntity.Description,
                Type = (ScheduleType)schduleEntity.Type,
                Periods = SerializationHelper.DataContractDeserialize<Period[]>(schduleEntity.Periods)
            };
        }
        public async Task ClearSchedules()
        {
            using (var context = NvrDatabaseContext.Get())
            {
                var db = context.Entities;
                // Selects every schedule whose id is not one of the two listed, so those two rows
                // survive the clear.
                var defaultSchedules = db.Schedule.AsNoTracking().Where((s) => s.Id != "00000000-0000-0000-0000-000000000001" && s.Id != "00000000-0000-0000-0000-000000000002").ToList();

                // When nothing is selected, no save is issued.
                if (defaultSchedules.Any())
                {
                    foreach (var def in defaultSchedules)
                        db.Schedule.Attach(def);
                    db.Schedule.RemoveRange(defaultSchedules);
                    await db.SaveChangesAsync();
                }
            }
        }

        private Configuration.Schedule UpdateScheduleEntity(Configuration.Schedule scheduleEntity, JALNOBEX.Scheduling.Schedule schedule)
        {
            SetId(scheduleEntity,schedule);
            scheduleEntity.Name = schedule.Name;
            scheduleEntity.Enable = schedule.Enabled;
            scheduleEntity.Description = schedule.Description;
            scheduleEntity.Type = (long)schedule.Type;
            // Periods are serialized as a whole, so an update replaces the full period list rather
            // than merging it.
            scheduleEntity.Periods = SerializationHelper.DataContractSerialize(schedule.Periods);
            return scheduleEntity;
        }
        #endregion

    }

}
