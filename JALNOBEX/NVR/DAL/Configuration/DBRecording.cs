/*
 * Reads and writes the NVR's recording configuration: recordings, the media tracks under them, the
 * storage volumes recordings go to, and the global maximum retention. Entity rows keep their ids
 * as strings, so methods turn Guid arguments into strings with ToString for queries and turn
 * stored ids back with Guid.Parse. The static constructor registers the AutoMapper maps once, and
 * methods use them to convert between the entity Recording/Track and the domain
 * RecordingJob/Types.Track. Most methods open a context with NvrDatabaseContext.Get and save
 * through the updateNsave helpers. SetRecording, ReplaceTrackId, DeleteRecording and
 * CopyRecordingsFromExternalDataBase wrap their work in a transaction, and the private helpers
 * they call open contexts of their own inside it.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using JALNOBEX.Common.Errors;
using JALNOBEX.Common.Extentions;
using JALNOBEX.Common.Types;
using JALNOBEX.Common.Utilities;
using JALNOBEX.DAL.Common;
using JALNOBEX.NVR.Types;
using JALNOBEX.NVR.Types.MoveDevice;
using Recording = JALNOBEX.NVR.DAL.Configuration.Recording;
using Track = JALNOBEX.NVR.DAL.Configuration.Track;

#endregion

namespace JALNOBEX.NVR.DAL.Configuration
{
    public class DBRecording : DB
    {

        /// <summary>
        /// Runs once, before the first use of DBRecording, so the maps are in place before any
        /// instance method calls Mapper.Map. Because the maps live on the static Mapper, they apply
        /// to the whole process and not only to this class.
        /// </summary>
        static DBRecording()
        {
            CreateMapping();
        }
        /// <summary>
        /// Creates track for a recording of media type. According to profile video/audio config in profile
        /// </summary>
        /// <param name="recordingId"></param>
        /// <param name="profile"></param>
        /// <param name="state"></param>
        private void CreateTracks(string recordingId, Types.Profile profile, OperationState state)
        {
            using (NvrDatabaseContext.Get())
            {
                if (profile.VideoEncoderConfiguration != null)
                {
                    CreateTrack(recordingId, MediaType.VIDEO, state);
                }
                if (profile.AudioEncoderConfiguration != null)
                {
                    CreateTrack(recordingId, MediaType.AUDIO, state);
                }
                // A profile with an audio decoder configuration gets a Metadata track. The three
                // checks are independent, so a profile with all three configurations gets three
                // tracks and one with none gets no tracks.
                if (profile.AudioDecoderConfiguration != null)
                {
                    CreateTrack(recordingId, MediaType.Metadata, state);
                }
            }
        }
        /// <summary>
        /// Swaps a track for a new one of the given media type in the same recording. The old row
        /// is kept and marked Removing instead of being deleted, and the new track is created in
        /// Normal state.
        /// </summary>
        public void ReplaceTrackId(long trackId, Guid recordingId, MediaType mediaType)
        {
            using (var c = NvrDatabaseContext.Get())
            {
                using (var transaction = c.BeginTransaction())
                {
                    // Both steps run between BeginTransaction and Commit, so the old track is
                    // marked Removing and the new track is created as one unit.
                    SetTrackState(trackId, OperationState.Removing);
                    CreateTrack(recordingId.ToString(), mediaType, OperationState.Normal);
                    transaction.Commit();
                }
            }
        }
        /// <summary>
        /// Copies recordings and their tracks from another store into this database in one
        /// transaction. Every id is copied as it is, not generated, so copied rows keep the
        /// identities they had in the source.
        /// </summary>
        public async System.Threading.Tasks.Task CopyRecordingsFromExternalDataBase(IEnumerable<Types.MoveDevice.Recording> recordings)
        {
            //Get DBContext for writing db configuration entity
            using (var context = NvrDatabaseContext.Get())
            {
                // create transaction
                using (var transaction = context.BeginTransaction())
                {
                    try
                    {
                        //for ease use, store side effects entity db in a variable 
                        NVRConfigurationEntities db = context.Entities;
                        
                        //helper collections
                        var recordingsCollection = new List<Recording>();
                        var tracksCollection = new List<Track>();

                        foreach (var cloud in recordings)
                        {
                            recordingsCollection.Add(new Recording()
                            {
                                 Description = cloud.Description,
                                Id = cloud.Id,
                                Name = cloud.Name,
                                DeviceId = cloud.DeviceId,
                                Enabled = cloud.Enabled,
                                LastTimeSequence = cloud.LastTimeSequence,
                                Location = cloud.Location,
                                MaxRetention = cloud.MaxRetention,
                                SourceId = cloud.SourceId,
                                SourceType = cloud.SourceType,
                                UserIdentifier = cloud.UserIdentifier
                                
                            });
                            // Each copied track keeps its own RecordingId field and is not pointed
                            // at cloud.Id. The link between a track and its recording therefore
                            // comes only from the source data.
                            tracksCollection.AddRange(from track in cloud.Track select new Track()
                            {
                                Id = track.Id,
                                Description = track.Description,
                                RecordingId = track.RecordingId,
                                MediaType = track.MediaType,
                                SourceTag = track.SourceTag,
                                State = track.State,
                                
                                
                            });
                        }

                        // store to db
                        db.Recording.AddRange(recordingsCollection);
                        db.Track.AddRange(tracksCollection);
                        // All recordings and tracks are saved with one SaveChangesAsync, so if any
                        // row fails, nothing is committed.
                        await db.SaveChangesAsync();
                        // commit transaction
                        transaction.Commit();
                    }

                        // catch exception
                    catch (Exception trex)
                    {
                        // rollback transaction
                        transaction.Rollback(trex);
                        // After the rollback the original exception is rethrown, so the caller
                        // still sees why the copy failed.
                        throw;
                    }
                }
            }
        }
        /// <summary>
        /// Create tracks for a single Recording
        /// </summary>
        /// <param name="recordingId"></param>
        /// <param name="mediaType"></param>
        /// <param name="state"></param>
        private void CreateTrack(string recordingId, MediaType mediaType, OperationState state)
        {
            using (var context = NvrDatabaseContext.Get())
            {
                var db = context.Entities;

                // Id is set to 0 for the new row. SourceTag and Description both get the enum
                // name, for example "VIDEO" for MediaType.VIDEO, while MediaType and State are
                // stored as their numeric enum values.
                DBExtensions.updateNsave(db, "Track",
                    new Track()
                    {
                        Id=0,
                        RecordingId = recordingId,
                        SourceTag = mediaType.ToString(),
                        Description = mediaType.ToString(),
                        MediaType = (int)mediaType,
                        State = (long)state
                    });
                
            }
        }
        /// <summary>
        /// Creates or up dates a recording for RTP Source. This method MUST be called within a database transaction
        /// </summary>
        /// <param name="source"> Media Source implemetation this recroding is subjected to (VideoSource/AudioSource)</param>
        /// <returns>id of the recording</returns> 
        public Guid CreateRecording(IMediaSource source)
        {
            using (var c = NvrDatabaseContext.Get())
            {

                //for ease use, store side effects entity db in a variable 
                NVRConfigurationEntities db = c.Entities;

                bool added;

                // Every call makes a new recording with a fresh Guid. It starts disabled, with a
                // retention of "PT0S", meaning zero seconds, and gets one track in Normal state
                // that matches the source kind.
                if (source is VideoSource)
                {
                    var rec = new Recording()
                                         {
                                             Id = Guid.NewGuid().ToString(),
                                             SourceId = source.Id.ToString(),
                                             DeviceId = source.DeviceId.ToString(),
                                             SourceType = (long)JALNOBEX.Common.SourceType.VideoSource,
                                             Enabled = false,
                                             MaxRetention = "PT0S"
                                         };
                    db.updateNsave("Recording", rec, out added);
                    CreateTrack(rec.Id, MediaType.VIDEO, OperationState.Normal);
                    return Guid.Parse(rec.Id);
                }

                // Any source that is not a VideoSource falls through to here and is recorded as an
                // AudioSource with an AUDIO track.
                var rec1 = new Recording
                {
                    Id = Guid.NewGuid().ToString(),
                    SourceId = source.Id.ToString(),
                    DeviceId = source.DeviceId.ToString(),
                    SourceType = (long)JALNOBEX.Common.SourceType.AudioSource,
                    Enabled = false,
                    MaxRetention = "PT0S"
                };
                db.updateNsave("Recording", rec1, out added);
                CreateTrack(rec1.Id, MediaType.AUDIO, OperationState.Normal);
                return Guid.Parse(rec1.Id);
            }
        }
        /// <summary>
        /// Writes a RecordingJob into the Recording table through updateNsave, which reports
        /// through added whether a new row was inserted. New recordings get tracks built from the
        /// profile. For an existing recording, every track already stored has its state set to the
        /// given state.
        /// </summary>
        private Guid UpdateRecording(Types.Profile profile, RecordingJob rec, bool active, OperationState state)
        {
            const bool createTrack = true;
            // The map turns the job's TimeSpan MaxRetention into the ISO duration string that the
            // entity stores.
            var newRecording = Mapper.Map<Recording>(rec);
            SetId(newRecording, rec);

            using (var c = NvrDatabaseContext.Get())
            {
                //for ease use, store side effects entity db in a variable 
                NVRConfigurationEntities db = c.Entities;
                var accessLayer = new DBRecording();

                // The active flag passed in always overrides whatever Enabled value the job
                // carried.
                newRecording.Enabled = active;
                bool added;
                db.updateNsave("Recording", newRecording, out added);

                //when created, create the track seperatly
                if (added)
                {
                    // Tracks are created only for a newly inserted recording, using the profile's
                    // encoder and decoder configurations (see CreateTracks).
                    CreateTracks(newRecording.Id, profile, state);
                }
                else
                {
                    var failed = false;
                    bool trackCreated = false;

                    // The tracks are read through a second DBRecording instance, so the read
                    // happens in its own context call. Each track is then mapped back to an entity
                    // and saved on its own.
                    foreach (var track in accessLayer.GetTrackByRecording(Guid.Parse(newRecording.Id)))
                    {
                        track.State = state;
                        var newTrack = Mapper.Map<Track>(track);

                        db.updateNsave("Track", newTrack);
                        trackCreated |= createTrack;

                    }

                    if (failed && !trackCreated)
                    {
                        CreateTracks(newRecording.Id, profile, state);
                    }

                }
                return Guid.Parse(newRecording.Id);
            }
        }
        /// <summary>
        /// Returns recordings whose Enabled flag is not false.
        /// </summary>
        public RecordingJob[] GetAllActiveRecording()
        {

            List<RecordingJob> recordingJobList = new List<RecordingJob>();
            using (var c = NvrDatabaseContext.Get())
            {
                //dont return irrelevant records
                var relevant = c.Entities.Recording.Where(rec => rec.Enabled != false);
                // With no enabled recording this returns null and not an empty array, so callers
                // must check for null.
                if (!relevant.Any()) return null;
                
                foreach (var item in relevant)
                {
                    recordingJobList.Add(Mapper.Map<RecordingJob>(item));
                }
            }

            return recordingJobList.ToArray();
        }

        /// <summary>
        /// Unlike GetAllActiveRecording, this returns an empty array, not null, when the source has
        /// no enabled recording.
        /// </summary>
        public RecordingJob[] GetActiveRecordingsBySource(Guid sourceId)
        {
            //set helper
            List<RecordingJob> recordingJob = new List<RecordingJob>();

            using (var c = NvrDatabaseContext.Get())
            {
                NVRConfigurationEntities db = c.Entities;
                var sourceStr = sourceId.ToString();

                var relevant = db.Recording.Where(rc => rc.Enabled  && rc.SourceId==sourceStr);
                
                foreach (var item in relevant)
                {
                    //add records for to job records
                    recordingJob.Add(Mapper.Map<RecordingJob>(item));
                }
            }

            return recordingJob.ToArray();
        }
        /// <summary>
        /// Despite its parameter name, this looks up a profile by profileId and then the audio
        /// source that profile's AudioSourceConfiguration points to. It returns the first
        /// Normal-state track of an enabled recording on that source. Both out values are reset
        /// first, so on a false return trackId is 0 and recordingId is null.
        /// </summary>
        public bool TryGetActiveAudioTrackBySource(string profileId, out string recordingId, out long trackId)
        {
            using (var c = NvrDatabaseContext.Get())
            {
                trackId = 0;
                recordingId = null;
                NVRConfigurationEntities db = c.Entities;

                var profile = db.Profile.Where(p => p.Id == profileId);

                if (!profile.Any())
                    return false;

                if (profile.First().AudioSourceConfiguration == null)
                    return false;

                var sourceId = profile.First().AudioSourceConfiguration?.SourceId;

                // A track qualifies only if both it and its recording are live: the track state is
                // Normal and the recording is Enabled.
                var tracks = db.Track.Where(trk => trk.State == (long)OperationState.Normal &&
                                                 trk.Recording.Enabled &&
                                                 trk.Recording.SourceId == sourceId);
               
                var res = tracks.Select(trk => new
                {
                    recordingId = trk.RecordingId,
                    trackId = trk.Id
                });

                if (!res.Any())
                    return false;

                // If several tracks match, the query has no ordering, so which one comes first is
                // up to the database.
                var first = res.First();

                trackId = first.trackId;
                recordingId = first.recordingId;

                return true;
            }
        }
        /// <summary>
        /// Returns every recording on the device, enabled or not.
        /// </summary>
        public RecordingJob[] GetAllRecordingByDevice(Guid deviceId)
        {
            string deviceIdStr = deviceId.ToString();

            using (var c = NvrDatabaseContext.Get())
            {
                //for ease use, store side effects entity db in a variable 
                NVRConfigurationEntities db = c.Entities;

                var recordings = db.Recording.Where(rec => rec.DeviceId == deviceIdStr);
                // Mapper.Map is a method group, not an expression tree, so Select binds to the
                // in-memory LINQ overload. The mapping runs on the client, and ToArray forces it
                // before the context is disposed.
                return recordings.Select(Mapper.Map<RecordingJob>).ToArray();
            }
          
        }
        public RecordingJob[] GetRecordingBySource(Guid sourceId)
        {

            string sourceIdStr = sourceId.ToString();

            using (var c = NvrDatabaseContext.Get())
            {
                //for ease use, store side effects entity db in a variable 
                NVRConfigurationEntities db = c.Entities;

                // Only recordings whose SourceType is VideoSource or AudioSource are matched, so
                // other source types with the same SourceId are left out.
                var recordings = db.Recording.Where(rec => rec.SourceId == sourceIdStr && (rec.SourceType == (long)JALNOBEX.Common.SourceType.VideoSource || rec.SourceType == (long) JALNOBEX.Common.SourceType.AudioSource));
                return recordings.Select(Mapper.Map<RecordingJob>)?.ToArray();
            }
        }
        public RecordingJob[] GetAllRecordings()
        {
            // AsNoTracking loads the rows read-only, and ToArray pulls them into memory before the
            // client-side mapping to RecordingJob.
            using (var c = NvrDatabaseContext.Get())
            {
                //for ease use, store side effects entity db in a variable 
                var serieses = c.Entities.Recording.AsNoTracking().ToArray().Select(Mapper.Map<RecordingJob>);

                return serieses.ToArray();
            }
        }
        /// <summary>
        /// Returns null when no recording has this id.
        /// </summary>
        public RecordingJob GetRecording(Guid recordingId)
        {
            using (var c = NvrDatabaseContext.Get())
            {
                //for ease use, store side effects entity db in a variable 
                NVRConfigurationEntities db = c.Entities;

                string recordingIdStr = recordingId.ToString();

                var rec = db.Recording.Where(rec_ => rec_.Id == recordingIdStr);
                if (!rec.Any()) return null;
                return Mapper.Map<RecordingJob>(rec.First());
            }
        }
        /// <summary>
        /// Loads the profile by the job's SourceId and upserts the recording as enabled. If
        /// anything throws, the transaction is rolled back and the exception is not passed on, so
        /// the method returns Guid.Empty instead of an id.
        /// </summary>
        public Guid SetRecording(RecordingJob recording, OperationState state = OperationState.Normal)
        {
            var recordingId = Guid.Empty;
            using (var c = NvrDatabaseContext.Get())
            {
                using (var transaction = c.BeginTransaction())
                {
                    try
                    {
                        var profileLayer = new DBProfile();
                        var p = profileLayer.GetProfile(recording.SourceId);
                        recordingId = UpdateRecording(p, recording, true, state);
                        transaction.Commit();
                    }
                    catch (Exception ex)
                    {
                        transaction.Rollback(ex);
                    }
                }
            }
            return recordingId;
        }
        /// <summary>
        /// Deletes a recording and all of its tracks in one transaction. An id with no matching
        /// rows just commits an empty transaction.
        /// </summary>
        public void DeleteRecording(Guid recordingId)
        {
            using (var c = NvrDatabaseContext.Get())
            {
                using (var transaction = c.BeginTransaction())
                {
                    //for ease use, store side effects entity db in a variable 
                    NVRConfigurationEntities db = c.Entities;

                    string recordingIdStr = recordingId.ToString();

                    // Tracks are removed and saved before the recording itself, so at no point
                    // does a track refer to a recording row that is already gone.
                    var tracksToDelete = db.Track.Where(trk => trk.RecordingId == recordingIdStr);
                    if (tracksToDelete.Any())
                    {
                        db.Track.RemoveRange(tracksToDelete);
                        db.SaveChanges();
                    }

                    var rec = db.Recording.Where(rec_ => rec_.Id == recordingIdStr);
                    if (rec.Count() != 0)
                        db.deletedNsave(rec.First());

                    transaction.Commit();
                }
            }
        }
        /// <summary>
        /// Returns the same trackId it was given. If no track has this id, First throws
        /// InvalidOperationException.
        /// </summary>
        public long SetTrackState(long trackId, OperationState state)
        {
            using (var c = NvrDatabaseContext.Get())
            {
                //for ease use, store side effects entity db in a variable 
                NVRConfigurationEntities db = c.Entities;

                var track = db.Track.Where(trk => trk.Id == trackId).First();
                
                track.State = (long) state;
                db.updateNsave("Track",track);
            }
            return trackId;
        }
        /// <summary>
        /// Upserts a track from its domain form. The map stores State and MediaType as their
        /// numeric enum values.
        /// </summary>
        public void SetTrackConfig(Types.Track track)
        {
            using (var c = NvrDatabaseContext.Get())
            {
                //for ease use, store side effects entity db in a variable 
                NVRConfigurationEntities db = c.Entities;

                var newTrack = Mapper.Map<Track>(track);
                db.updateNsave("Track", newTrack);
            }
        }
        /// <summary>
        /// Returns an empty array when the recording has no tracks.
        /// </summary>
        public Types.Track[] GetTrackByRecording(Guid recordingId)
        {
            using (var c = NvrDatabaseContext.Get())
            {
                //for ease use, store side effects entity db in a variable 
                NVRConfigurationEntities db = c.Entities;

                var tracks = new List<Types.Track>();

                string recordingIdStr = recordingId.ToString();

                var track = db.Track.Where(trk => trk.RecordingId == recordingIdStr);

                foreach (var item in track)
                {
                    tracks.Add(Mapper.Map<Types.Track>(item));
                }

                return tracks.ToArray();
            }
        }

        /// <summary>
        /// Returns null when no track has this id.
        /// </summary>
        public Types.Track GetTrack(long trackId)
        {
            using (var c = NvrDatabaseContext.Get())
            {
                var track = c.Entities.Track.Where(trk => trk.Id == trackId);
                return track.Count() == 0 ? null : Mapper.Map<Types.Track>(track.First());
            }
        }
        /// <summary>
        /// Returns false, with timeSequence set to 0, both when the recording is missing and when
        /// its LastTimeSequence is null.
        /// </summary>
        public bool TryGetRecordingTimeSequence(Guid recordingId, out ulong timeSequence)
        {
            using (var c = NvrDatabaseContext.Get())
            {
                string sId = recordingId.ToString();
                var result = c.Entities.Recording.Where(r => r.Id == sId)
                    .Select(r => r.LastTimeSequence)
                    .ToArray();

                if (result.Any())
                {
                    if (result.First().HasValue) //return nullable value
                    {
                        // The stored long is reinterpreted as a ulong. This undoes the cast in
                        // SetRecordingTimeSequence, so for example a stored long.MinValue reads
                        // back as 2^63.
                        timeSequence = (ulong)result.First().Value;
                        return true;
                    }
                }
            }
            timeSequence = 0;
            return false;
        }
        /// <summary>
        /// Does nothing when the recording does not exist.
        /// </summary>
        public void SetRecordingTimeSequence(Guid recordingId, ulong timeSequence)
        {
            // A ulong above long.MaxValue is stored as a negative long: in an unchecked context,
            // 2^63 becomes long.MinValue. TryGetRecordingTimeSequence casts it back to the same
            // ulong.
            long ts = (long) timeSequence;//convert to export
            using (var c = NvrDatabaseContext.Get())
            {
                string sId = recordingId.ToString();

                var db = c.Entities;
                var recordingResult = db.Recording.Where(r => r.Id == sId).FirstOrDefault();
                if (recordingResult == null) return;
                recordingResult.LastTimeSequence = ts;
                db.updateNsave("Recording", recordingResult);
            }
        }
        /// <summary>
        /// Adds one to LastTimeSequence on every recording that has a value, and saves each
        /// recording on its own. Recordings with a null sequence are left untouched.
        /// </summary>
        public void IncrementAllRecordingTimeSequences()
        {
            using (var c = NvrDatabaseContext.Get())
            {

                var db = c.Entities;
                var recordingResult = db.Recording.Where(r => r!=null && r.LastTimeSequence.HasValue);//get all not null recordings and sequence

                foreach (var rec in recordingResult)
                {
                    // The addition is done in ulong so it matches the unsigned reading used
                    // elsewhere. In the default unchecked context, a stored -1 reads as
                    // ulong.MaxValue and wraps to 0.
                    ulong nulTimeSequence = (ulong) rec.LastTimeSequence.Value + 1;
                    rec.LastTimeSequence = (long)nulTimeSequence;
                    db.updateNsave("Recording", rec);
                }
            }
        }
        #region Volume

        /// <summary>
        /// Changes only the size of an existing volume and returns its id. An unknown id throws
        /// KeyNotFoundException before anything is saved.
        /// </summary>
        public Guid UpdateRecordingVolume(Guid volumeId,long size)
        {
            using (var c = NvrDatabaseContext.Get())
            {
                var db = c.Entities;
                RecordingVolumes recVolume;

                if ( TryGetRecordingVolume(db, volumeId, out recVolume) )
                {
                    recVolume.Size = size;
                }
                else
                {
                    throw new KeyNotFoundException($"volume id {volumeId} not found");
                }

                db.updateNsave("RecordingVolumes", recVolume);
                return Guid.Parse(recVolume.Id);
            }
            
        }
        /// <summary>
        /// Volumes are keyed by path: a path already present throws ArgumentException. Otherwise a
        /// row is added with a fresh Guid and the given size.
        /// </summary>
        public Guid AddRecordingVolume(string path, long size )
        {
            using (var c = NvrDatabaseContext.Get())
            {
                var db = c.Entities;
                RecordingVolumes recVolume;

                if ( !TryGetRecordingVolume(db, path, out recVolume) )
                {
                    recVolume = new RecordingVolumes
                    {
                        Id = Guid.NewGuid().ToString(),
                        Size = size,
                        Path = path
                    };
                }
                else
                {
                    throw new ArgumentException($"volume {path} aleady exist");
                }

                db.updateNsave("RecordingVolumes", recVolume);
                return Guid.Parse(recVolume.Id);
            }
        }

        /// <summary>
        /// Gives the volume at this path a new id while keeping its path and size. The old row is
        /// deleted and a new one is written, and the old id is returned through oldVolumeId. A path
        /// that is not found throws ArgumentException.
        /// </summary>
        public Guid ModifyRecordingVolumeId(string path, out Guid oldVolumeId)
        {
            using (var c = NvrDatabaseContext.Get())
            {
                var db = c.Entities;
                RecordingVolumes recVolume;

                if ( !TryGetRecordingVolume(db, path, out recVolume) )
                {
                    throw new ArgumentException($"ModifyRecordingVolumeId - Volume not found: {path}");
                }
                // The old id and the size are read before DeleteObject, because the new row copies
                // the size.
                oldVolumeId = Guid.Parse(recVolume.Id);
                var volumeSize = recVolume.Size;
                
                //Delete the old volume
                Guid volumeId = Guid.NewGuid();
                db.DeleteObject(recVolume);

                recVolume = new RecordingVolumes
                {
                    Id = volumeId.ToString(),
                    Size = volumeSize,
                    Path = path
                };

                db.updateNsave("RecordingVolumes", recVolume);
                return volumeId;
            }
        }

        
        /// <summary>
        /// An unknown id is ignored without error.
        /// </summary>
        public void RemoveRecordingVolume(Guid volumeId)
        {
            using (var c = NvrDatabaseContext.Get())
            {
                var db = c.Entities;
                RecordingVolumes recVolume;
                if ( TryGetRecordingVolume(db,volumeId, out recVolume) )
                {
                    db.DeleteObject(recVolume);
                    db.SaveChanges();
                }
            }
        }
        /// <summary>
        /// The caller passes in its own entity set, so the volume found is the one that its later
        /// DeleteObject or updateNsave acts on. The path must match the stored Path exactly.
        /// </summary>
        private bool TryGetRecordingVolume(NVRConfigurationEntities db, string path, out RecordingVolumes volume)
        {
            volume = db.RecordingVolumes.Where(v => path == v.Path).FirstOrDefault();
            return volume != null;
        }
        private bool TryGetRecordingVolume(NVRConfigurationEntities db, Guid volumeId, out RecordingVolumes volume)
        {
            var volId = volumeId.ToString();
            volume = db.RecordingVolumes.Where(v=>volId == v.Id).FirstOrDefault();
            return volume != null;
        }
        public bool RecordingVolumeExists(Guid volumeId)
        {
            using (var c = NvrDatabaseContext.Get())
            {
                var db = c.Entities;
                RecordingVolumes recVolume;
                return TryGetRecordingVolume(db, volumeId, out recVolume);
            }
        }
        public bool RecordingVolumeExists(string path)
        {
            using (var c = NvrDatabaseContext.Get())
            {
                var db = c.Entities;
                RecordingVolumes recVolume;
                return TryGetRecordingVolume(db, path, out recVolume);
            }
        }
        /// <summary>
        /// Guid.Parse throws FormatException if a stored volume Id is not a valid GUID string.
        /// </summary>
        public List<RecordingVolumeInfo> GetAllRecordingVolumes()
        {
            using (var c = NvrDatabaseContext.Get())
            {
                var db = c.Entities;
                List<RecordingVolumeInfo> item = new List<RecordingVolumeInfo>();
                foreach (var volume in db.RecordingVolumes)
                {
                    item.Add(new RecordingVolumeInfo()
                    {
                       Id = Guid.Parse(volume.Id),
                       Path = volume.Path,
                       Size = volume.Size
                   });
                }
                return item;
            }
        }

        #endregion
        /// <summary>
        /// This is the single global retention kept in general data, separate from each recording's
        /// own MaxRetention column.
        /// </summary>
        public Task SetMaxRetention(TimeSpan value)
        {
            DBGeneralData generalDataReader = new DBGeneralData();
            return generalDataReader.SetTimeSpan(JALNOBEX.Common.Types.GeneralData.GeneralDataType.MaxRetention, value);
        }
        public Task<TimeSpan?> GetMaxRetention()
        {
            DBGeneralData generalDataReader = new DBGeneralData();
            return generalDataReader.GetTimeSpan(JALNOBEX.Common.Types.GeneralData.GeneralDataType.MaxRetention);
        }
        /// <summary>
        /// The Recording and RecordingJob maps convert MaxRetention between the entity's ISO
        /// duration string and the job's TimeSpan through TimeSpanConvertor. The Track maps cast
        /// State and MediaType between the enums and long.
        /// </summary>
        private static void CreateMapping()
        {
            Mapper.CreateMap<Recording, RecordingJob>()
                   .ForMember(
                        dest => dest.MaxRetention,
                        opt => opt.MapFrom(src => TimeSpanConvertor.ParseIso(src.MaxRetention)));

            Mapper.CreateMap<RecordingJob, Recording>()
                    .ForMember(
                dest => dest.MaxRetention,
                opt => opt.MapFrom(src => TimeSpanConvertor.ToISOTimeFormat(src.MaxRetention)));


            // TimeSpan and long convert as whole seconds. The cast cuts off fractions toward zero,
            // so 90.7 seconds is stored as 90 and reads back as a TimeSpan of 90 seconds.
            Mapper.CreateMap<TimeSpan, long>().ConvertUsing(src => (long)src.TotalSeconds);
            Mapper.CreateMap<long, TimeSpan>().ConvertUsing(src => TimeSpan.FromSeconds(src));

            Mapper.CreateMap<Types.Track, Track>()
                .ForMember(
            dest => dest.State,
            opt => opt.MapFrom(src => (long)src.State)).
            ForMember(
                dest => dest.MediaType,
                opt => opt.MapFrom(src => (long)src.MediaType));
            

            Mapper.CreateMap<Track, Types.Track>()
                   .ForMember(
                   dest => dest.State,
                   opt => opt.MapFrom(src => (OperationState)src.State)).
                   ForMember(
                    dest => dest.MediaType,
                   opt => opt.MapFrom(src => (MediaType)src.MediaType));
        }
        /// <summary>
        /// Follows the track to its recording and then to that recording's device. Returns
        /// Guid.Empty when no track has this id.
        /// </summary>
        public Guid GetDeviceIdByTrack(long trackId)
        {
            using (var context = NvrDatabaseContext.Get())
            {
                var devices = context.Entities.Track
                    .Include("Recording")
                    .Include("Device")
                    .Where(t => t.Id == trackId)
                    .Select(t => t.Recording.Device);
                
                return devices.Any() ? Guid.Parse(devices.First().Id) : Guid.Empty;
            }
        }
        /// <summary>
        /// Gets a list of all tracks currently in db
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Types.Track> GetTracks()
        {
            using (var context = NvrDatabaseContext.Get())
            {
                // ToList loads every track while the context is open. The Select is deferred, so
                // the mapping to Types.Track runs each time the caller enumerates the result,
                // making new objects each time.
                return context.Entities.Track.ToList().Select(track => Mapper.Map<Types.Track>(track));
            }
        }
    }
}
