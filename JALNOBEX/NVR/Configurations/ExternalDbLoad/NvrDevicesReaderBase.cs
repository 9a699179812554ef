/*
 * Base for readers that pull devices, schedules, recordings, device options and the version out of
 * an NVR configuration context. Subclasses supply OpenRead and Dispose, and must leave NvrDB set
 * before any query runs. When built with device ids, every query except GetDbVersion is limited to
 * those devices; when built without them, everything is read.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using JALNOBEX.NVR.DAL;
using JALNOBEX.NVR.DAL.Configuration;
using JALNOBEX.NVR.Types.Options;

namespace JALNOBEX.NVR.Configurations.ExternalDbLoad
{
    public abstract class NvrDevicesReaderBase : INvrDbReader
    {

        /// <summary>
        /// Device ids as strings, compared against the string Id and DeviceId columns; null means
        /// no filtering. The Select is lazy, so the ids are converted again on each use.
        /// </summary>
        private readonly IEnumerable<string> devicesToRead;
        protected NVRConfigurationEntities NvrDB;

        public abstract void Dispose();

        public abstract Task OpenRead();

        protected NvrDevicesReaderBase()
        { }

        protected NvrDevicesReaderBase(IEnumerable<Guid> devicesToRead)
        {
            this.devicesToRead = devicesToRead.Select(d => d.ToString());
        }

        public async Task<IEnumerable<Device>> GetAllDevices()
        {
            // These sets are loaded whole into the context, so related entities reachable from
            // devices are already tracked when the devices load.
            NvrDB.VideoEncoderConfiguration.Load();
            NvrDB.VideoSourceConfiguration.Load();
            NvrDB.VideoSource.Load();
            NvrDB.SerialPort.Load();
            
            var allDevices =  await NvrDB.Device
                .Include(d => d.AudioDecoderConfiguration)
                .Include(d => d.AudioEncoderConfiguration)
                .Include(d => d.AudioOutput)
                .Include(d => d.AudioOutputConfiguration)
                .Include(d => d.AudioSource)
                .Include(d => d.AudioSourceConfiguration)
                .Include(d => d.DeviceOptions)
                .Include(d => d.DigitalIO)
                .Include(d => d.Profile)
                .Include(d => d.PTZNode)
                .Include(d => d.Recording)
                .Include(d => d.SerialPort)
                .ToListAsync();

            // The device filter runs in memory after all devices are fetched.
            return devicesToRead != null ? 
                allDevices.Where(d => devicesToRead.Contains(d.Id)).ToList() : 
                allDevices;
        } 

        public async Task<IEnumerable<Scheduling.Schedule>> GetAllNotPredefinedSchedules()
        {
            IEnumerable<Schedule> sqls;
            // Two fixed schedule ids are always left out of the result.
            Func<Schedule, bool> filter = s => (s.Id != "00000000-0000-0000-0000-000000000001") &&
                                              (s.Id != "00000000-0000-0000-0000-000000000002");
           
            if (devicesToRead == null)
            {
                sqls = await NvrDB.Schedule.ToListAsync();
            }
            else
            {
                // Filtered mode returns only schedules referenced by recording plans of the chosen
                // devices' recordings, each one once because of Distinct.
                var relevantRecordings = NvrDB.Recording.Where(r => devicesToRead.Contains(r.DeviceId));
                sqls = await NvrDB.RecordingPlan.Where(p => relevantRecordings.Contains(p.Recording)).Select(p => p.Schedule).Distinct()
                         .ToListAsync();

            }

            return sqls.Where(filter).Select(DBSchedule.ToScheduleModel);
        }  

        public async Task<Version> GetDbVersion()
        {
            var sqlSystemInfo = await NvrDB.SystemInfo.FirstOrDefaultAsync();
            // An empty SystemInfo table is an error. Version.Parse also throws when the stored
            // text is not a version; for example, "4.2" parses to 4.2.
            if (sqlSystemInfo == null) throw new KeyNotFoundException("SystemInfo record missing");
            return Version.Parse(sqlSystemInfo.Version);
        }

        public async Task<IEnumerable<Types.MoveDevice.Recording>> GetRecordings()
        {

            List<Types.MoveDevice.Recording> recordings;
            if(devicesToRead == null)
            {
                recordings = (await NvrDB.Recording
                .Include(r => r.RecordingPlan)
                .Include(r => r.Track)
                .ToListAsync()).Select(x => x.ToModel()).ToList();
            }
            else
            {
                recordings = (await NvrDB.Recording.Where(r => this.devicesToRead.Contains(r.DeviceId))
                  .Include(r => r.RecordingPlan)
                  .Include(r => r.Track)
                  .ToListAsync()).Select(x => x.ToModel()).ToList();
            }

            // Copies each recording's plans and tracks into new lists and assigns them back.
            foreach (var recording in recordings)
            {
                var plans = recording.RecordingPlan.ToList();
                var tracks = recording.Track.ToList();
                recording.RecordingPlan = plans;
                recording.Track = tracks;
            }
            return recordings;
        }
        
        public async Task<IEnumerable<Types.DeviceOptions>> GetDevicesOptions()
        {
            if (this.devicesToRead == null)
            {
                // Mapping through Mapper.Map is deferred: it happens when the caller enumerates
                // the result, not here.
                return (await this.NvrDB.DeviceOptions.ToListAsync()).Select(Mapper.Map<Types.DeviceOptions>);
            }
            else
            {
                return (await this.NvrDB.DeviceOptions.Where(x => this.devicesToRead.Contains(x.DeviceId)).ToListAsync()).Select(Mapper.Map<Types.DeviceOptions>);
            }
        }
    }
}
