using System;
using System.Collections.Concurrent;
using System.Linq;
using JALNOBEX.Common.Utilities;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.NVR.DAL.Configuration.Caching
{
    /// <summary>
    /// Caching profile class which is used by media service
    /// </summary>
    class ProfileCache
    {
        #region Events

        /// <summary>
        /// Raised while lockObj is held; a handler that waits on another thread which also uses the
        /// cache can deadlock.
        /// </summary>
        public event Action<ChangeType, JALNOBEX.NVR.Types.Profile> OnProfileChange; 

        #endregion // Events

        #region Declaration

        /// <summary>
        /// Null until first use; ResolveProfiles fills it lazily from the database.
        /// </summary>
        private ConcurrentDictionary<Guid, JALNOBEX.NVR.Types.Profile> profiles;
        /// <summary>
        /// One lock covers loading and the whole check-then-update sequences, which the concurrent
        /// dictionary alone does not make atomic.
        /// </summary>
        private object lockObj = new object();

        
       /// <summary>
        /// Gets the single profile.
        /// </summary>
        /// <param name="profileId">The profile unique identifier.</param>
        /// <returns>If profile not found then it returns null</returns>
        public JALNOBEX.NVR.Types.Profile GetProfile(Guid profileId) 
        {
            lock (this.lockObj)
            {
                // Loads the cache on the first call, so the first read can hit the database.
                this.ResolveProfiles();

                if (this.profiles.ContainsKey(profileId))
                {
                    return this.profiles[profileId];
                }

                return null;
            }
        }
       
        /// <summary>
        /// Gets the profiles.
        /// </summary>
        /// <param name="deviceToken">The device token.</param>
        /// <returns></returns>
        public JALNOBEX.NVR.Types.Profile[] GetProfiles(string deviceToken) 
        {
            lock (this.lockObj)
            {
                Guid id;

                this.ResolveProfiles();

                // A null or non-Guid token does not filter, and every cached profile is returned.
                if (deviceToken != null && Guid.TryParse(deviceToken, out id))
                {
                    return this.profiles.Values.Where(p => p.DeviceId == id).ToArray();
                }

                return this.profiles.Values.ToArray();
            }
        }

        /// <summary>
        /// Gets the profile by source identifier.
        /// </summary>
        /// <param name="sourceId">The source unique identifier.</param>
        /// <returns>If source not used not null profile then it returns empty array</returns>
        public JALNOBEX.NVR.Types.Profile[] GetProfileBySource(Guid sourceId)
        {
            lock (this.lockObj)
            {
                this.ResolveProfiles();

                // A profile matches through either its video or its audio source, so one source id
                // can return mixed profiles.
                return this.profiles.Values.Where(p=> (p.VideoSourceConfiguration != null && p.VideoSourceConfiguration.SourceId == sourceId) || 
                    (p.AudioSourceConfiguration != null && p.AudioSourceConfiguration.SourceId == sourceId)).ToArray();
            }
        }

        /// <summary>
        /// Gets the first PTZ profile which has been asigned to source.
        /// </summary>
        /// <param name="sourceId">The source unique identifier.</param>
        /// <returns>If source not used PTZ profile than returns NULL</returns>
        public JALNOBEX.NVR.Types.Profile GetFirstPtzProfile(Guid sourceId)
        {
            lock (this.lockObj)
            {
                this.ResolveProfiles();

                // Only video source links count here, and the first match is taken in dictionary
                // order, which is not a defined order.
                return this.profiles.Values.Where(p => p.VideoSourceConfiguration != null && p.VideoSourceConfiguration.SourceId == sourceId
                    && p.PTZConfiguration != null).FirstOrDefault();
            }
        }
        
        /// <summary>
        /// Sets the profile.
        /// </summary>
        /// <param name="profile">The profile.</param>
        /// <param name="force">if set to <c>true</c> [force].  by Force attribute we are able to change it even on not diferent profiles in database</param>
        public void SetProfile(JALNOBEX.NVR.Types.Profile profile, bool force = false)
        {
            // Stays true for new profiles; it becomes false only when an existing profile compares
            // equal and force is off.
            bool doTrigger = true;
            lock (this.lockObj)
            {
                JALNOBEX.NVR.Types.Profile copy; 
                ChangeType type = ChangeType.New;

                this.ResolveProfiles();

                if (this.profiles.ContainsKey(profile.Id))
                {
                    // With force the profile is replaced even when it compares equal, and
                    // listeners still get a Change event.
                    if (force || !this.ComparerProfiles(this.profiles[profile.Id], profile))
                    {
                        // The cached instance is swapped for the caller's object, so later changes
                        // to that object reach the cache.
                        this.profiles.TryRemove(profile.Id, out copy);
                        this.profiles.TryAdd(profile.Id, profile);
                        type = ChangeType.Change;
                    }
                    else
                    {
                        doTrigger = false;
                    }
                }
                else
                {
                    this.profiles.TryAdd(profile.Id, profile);
                }

                if (this.OnProfileChange != null && doTrigger)
                {
                    this.OnProfileChange(type, profile);
                }
            }
        }
        
        /// <summary>
        /// Returns true only if every checked part matches; it stops at the first difference.
        /// </summary>
        private bool ComparerProfiles(JALNOBEX.NVR.Types.Profile profile1,JALNOBEX.NVR.Types.Profile profile2) 
        {
            string log = string.Empty;
            bool same = true;

            if (!ObjectsCompares.AreObjectsEqual<JALNOBEX.NVR.Types.VideoEncoderConfiguration>(profile1.VideoEncoderConfiguration, profile2.VideoEncoderConfiguration, ref log))
                same = false;
            else if (!ObjectsCompares.AreObjectsEqual<JALNOBEX.Common.Types.VideoSourceConfiguration>(profile1.VideoSourceConfiguration, profile2.VideoSourceConfiguration, ref log))
                same = false;
            else if (!ObjectsCompares.AreObjectsEqual<JALNOBEX.NVR.Types.AudioEncoderConfiguration>(profile1.AudioEncoderConfiguration, profile2.AudioEncoderConfiguration, ref log))
                same = false;
            else if (!ObjectsCompares.AreObjectsEqual<JALNOBEX.NVR.Types.AudioEncoderConfiguration>(profile1.AudioEncoderConfiguration, profile2.AudioEncoderConfiguration, ref log))
                same = false;
            else if (!ObjectsCompares.AreObjectsEqual<JALNOBEX.NVR.Types.AudioSourceConfiguration>(profile1.AudioSourceConfiguration, profile2.AudioSourceConfiguration, ref log))
                same = false;
            else if (!profile1.Token.Equals(profile2.Token))
                same = false;
            else if (!profile1.Name.Equals(profile2.Name))
                same = false;
            else if (!object.Equals(profile1.Uris, profile2.Uris))
                same = false;
            else if (profile1.AsProfile != profile2.AsProfile)
                same = false;
        
            return same;
        }

        /// <summary>
        /// Removes the profiles.
        /// </summary>
        /// <param name="profiles">The profiles.</param>
        public void RemoveProfiles(JALNOBEX.NVR.Types.Profile[] profiles)
        {
            // A null array is ignored; each profile that is removed raises its own Remove event.
            if (profiles != null)
            {
                foreach (var item in profiles)
                {
                    this.RemoveProfile(item.Id);
                }
            }
        }

        /// <summary>
        /// Removes all  profiles by unique device identifier.
        /// </summary>
        /// <param name="deviceId">The device unique identifier.</param>
        public void RemoveProfilesByDeviceId(Guid deviceId)
        {
            // Does not take the lock and raises no events; the entries just leave the cache.
            // Nothing happens before the cache is loaded.
            if (this.profiles != null)
            {
                JALNOBEX.NVR.Types.Profile copy;

                // ToList copies the matches first, so removal does not run during the enumeration.
                foreach (var profile in this.profiles.Where(p=> p.Value.DeviceId == deviceId).ToList())
                {
                    this.profiles.TryRemove(profile.Key, out copy);
                }
            }
        }

        /// <summary>
        /// Removes the profile.
        /// </summary>
        /// <param name="profileId">The profile unique identifier.</param>
        public void RemoveProfile(Guid profileId) 
        {
            lock (this.lockObj)
            {
                this.ResolveProfiles();

                if (this.profiles.ContainsKey(profileId))
                {
                    JALNOBEX.NVR.Types.Profile copy;
                    // The removed instance is kept so listeners receive the profile as it was.
                    JALNOBEX.NVR.Types.Profile originalProfile = this.profiles[profileId];

                    this.profiles.TryRemove(profileId, out copy);

                    if (this.OnProfileChange != null)
                    {
                        this.OnProfileChange(ChangeType.Remove, originalProfile);
                    }
                }
            }
        }
        
        /// <summary>
        /// Reloads the profile from database.
        /// </summary>
        /// <param name="profileId">The profile unique identifier.</param>
        /// <returns>Returns profile cache</returns>
        public ConcurrentDictionary<Guid, JALNOBEX.NVR.Types.Profile> ReloadProfile(Guid profileId)
        {
            // Reads one profile from storage and merges it through SetProfile, so an event fires
            // only if it differs.
            var profile = this.GetProfileFromDB(profileId);

            this.SetProfile(profile);

            // Returns the live dictionary, not a copy.
            return this.profiles;
        }

        /// <summary>
        /// Forces the reload profile from database.
        /// </summary>
        /// <param name="profileId">The profile unique identifier.</param>
        public void ForceReloadProfile(Guid profileId) 
        {
            // Unlike ReloadProfile, this always replaces the cached profile and raises Change.
            var profile = this.GetProfileFromDB(profileId);

            this.SetProfile(profile, true);
        }
        
        private JALNOBEX.NVR.Types.Profile GetProfileFromDB(Guid profileId) 
        {
            DBProfile dbProfile = new DBProfile();
           
            return dbProfile.GetPersistProfile(profileId);
        }

        /// <summary>
        /// Reloads the profiles from database which belongs to given device identifier. 
        /// </summary>
        /// <param name="deviceId">The device unique identifier.</param>
        public void ReloadProfiles(Guid deviceId) 
        {
            // A cache that is not yet loaded is filled in full, which covers this device too.
            if (this.profiles == null)
            {
                this.ResolveProfiles();
                return;
            }

            // ReloadProfile swaps entries while this loop enumerates the concurrent dictionary;
            // that does not throw, but it may or may not see the swapped entries.
            foreach (var profile in this.profiles.Values)
            {
                if (profile.DeviceId == deviceId)
                {
                    this.ReloadProfile(profile.Id);
                }

            }
        }

        /// <summary>
        /// Refreshes cache. Use ReloadProfile method for single change
        /// </summary>
        public void Refresh()
        {
            // Clearing before reloading drops profiles that were deleted from storage; no events
            // are raised for them.
            lock (this.lockObj)
            {
                if (this.profiles == null)
                {
                    this.profiles = new ConcurrentDictionary<Guid, JALNOBEX.NVR.Types.Profile>();
                }
                else
                {
                    this.profiles.Clear();
                }

                this.InitializeFromDb(this.profiles);
            }
        }

        #endregion // Declaration

        #region Methods

        /// <summary>
        /// Loads only once; if a load throws, the dictionary stays null, so the next call retries.
        /// </summary>
        private void ResolveProfiles() 
        {
            lock (this.lockObj)
            {
                if (this.profiles == null)
                {
                    var loaded = new ConcurrentDictionary<Guid, JALNOBEX.NVR.Types.Profile>();
                    this.InitializeFromDb(loaded);
                    this.profiles = loaded;
                }
            }
        }

        private void InitializeFromDb(ConcurrentDictionary<Guid, JALNOBEX.NVR.Types.Profile> profilesDictionary)
        {
            DBProfile dbProfile = new DBProfile();
            foreach (var profile in dbProfile.GetPersistProfiles())
            {
                // TryAdd keeps the first profile if storage returns duplicate ids.
                profilesDictionary.TryAdd(profile.Id, profile);
            }
        } 
        #endregion // Methods
    }
}
