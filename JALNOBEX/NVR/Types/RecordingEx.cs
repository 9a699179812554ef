using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;

namespace JALNOBEX.NVR.Types
{
    // We don't want to save the tracks as part of the recording itself.
    // We need a class that will be seperated from the main Recording class and also will hold extra information
    // (on top of tracks) that we need when getting the information on the Recording
    public class RecordingEx
    {
        #region Publics
        /// <summary>
        /// General information to describe this recording
        /// </summary>
        public Recording RecordingInfo { get; set; }

        /// <summary>
        /// Track Information
        /// </summary>
        private List<TrackEx> tracksList;

        /// <summary>
        /// Last segment end time of all active tracks 
        /// </summary>
        public DateTime? LatestRecording { get; set; }

        /// <summary>
        /// First segment start time in all active tracks 
        /// </summary>
        public DateTime? EarliestRecording { get; set; }

        #endregion

        #region Privates
        object locker = new object();
        #endregion

        #region Ctors

        public RecordingEx()
        {
        }

        public RecordingEx(IEnumerable<TrackEx> tracks)
        {
            // Throws if tracks is null, unlike AddTracks, which ignores null.
            this.tracksList = new List<TrackEx>();
            this.tracksList.AddRange(tracks);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds the track collection.
        /// Locked method, can be called in multiple threads.
        /// </summary>
        /// <param name="tracks">The tracks.</param>
        public void AddTracks(IEnumerable<TrackEx> tracks)
        {
            // Null or empty input returns before the lock, so the list is never created for it.
            if (tracks == null || !tracks.Any())
            {
                return;
            }
            lock (locker)
            {
                if (this.tracksList == null)
                {
                    this.tracksList = new List<TrackEx>();
                }
                this.tracksList.AddRange(tracks);
            }
        }

        /// <summary>
        /// Gets all the tracks.
        /// </summary>
        /// <returns></returns>
        public TrackEx[] GetTracks()
        {
            lock (locker)
            {
                if (tracksList == null)
                {
                    // Null, not an empty array, until a track has been added; callers must tell
                    // the two apart.
                    return null;
                }
                // Returns a snapshot copy so callers can enumerate outside the lock.
                return tracksList.ToArray();
            }
        }

        /// <summary>
        /// Gets all the tracks that are saved under the specific ObjectId
        /// and empties the track list.
        /// NOTE: Do not use this function outside of the localMediaServiceImpl!!!
        /// </summary>
        public TrackEx[] GetAndClearTrackCollection()
        {
            lock (locker)
            {
                if (tracksList == null)
                {
                    return null;
                }
                // Copy and clear happen under one lock, so a concurrent AddTracks is either fully
                // in the result or fully kept.
                TrackEx[] tracksArray = tracksList.ToArray();
                tracksList.Clear();
                return tracksArray;
            }
        }
        #endregion
    }
}
