/*
 * Describes one recorded track (its device, source, recording and media settings) and keeps that
 * description as TrackInfo.xml inside the track folder that PathBuilder builds on each active
 * volume. Create builds an instance in memory, and CreateTrackInfoFile writes it to every active
 * volume. TrackInfoFileExists and ReadTrackInfoFromFile scan the volumes in order and stop at the
 * first file found. CreateFile and GetTrackInfo do the actual XML writing and reading through
 * XmlSerializer. Both set fromFile, which is kept out of the XML and stays false on instances
 * built by Create.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using JALNOBEX.Configurations;
using JALNOBEX.Common.Types;
using JALNOBEX.Recording.Common.Repository;
using JALNOBEX.Recording.Common.Volumes;
using JALNOBEX.NVR.Types;
using JALNOBEX.Log;

namespace JALNOBEX.Recording.Common
{
    public class TrackInfo
    {
        public static string TRACK_INFO_FILE = "TrackInfo.xml";

        public long DataVersion { get; set; }

        /// <summary>
        /// SourceUuid and RecordingUuid have no setters, so XmlSerializer leaves them out; only
        /// SourceId and RecordingId are written.
        /// </summary>
        public string SourceUuid { get { return this.SourceId.ToString(); } }

        public string RecordingUuid { get { return this.RecordingId.ToString(); } }

        public Guid SourceId { get; set; }

        public Guid RecordingId { get; set; }

        public long TrackId { get; set; }

        public Guid DeviceId { get; set; }

        public string VendorName { get; set; }

        public string ModelName { get; set; }

        public string MacAddress { get; set; }

        public MediaType MediaType { get; set; }

        public long MediaEncoding { get; set; }

        public UInt32 BitRate { get; set; }

        public UInt32 SampleRate { get; set; }

        public string RtspBR { get; set; }

        public string RtspFMTP { get; set; }

        public string RtspRTPMAP { get; set; }

        [XmlIgnore]
        public bool fromFile { get; private set; }

        /// <summary>
        /// DataVersion is always 1, a null bitRate is stored as 0, and the Rtsp fields stay null.
        /// </summary>
        public static TrackInfo Create(DeviceInfo device,
                                             Guid sourceId,
                                             Guid recordingId,
                                             long trackId,
                                             MediaType mediaType,
                                             long MediaEncoding,
                                             UInt32 sampleRate,
                                             UInt32? bitRate)
        {
            var track = new TrackInfo()
            {
                DataVersion = 1,
                DeviceId = device.Id,
                MacAddress = device.MacAddress,
                ModelName = device.ModelName,
                VendorName = device.VendorName,
                SourceId = sourceId,
                RecordingId = recordingId,
                TrackId = trackId,
                MediaType = mediaType,
                MediaEncoding = MediaEncoding,
                SampleRate = sampleRate,
                BitRate = bitRate == null ? 0 : (UInt32)bitRate
            };
            track.fromFile = false;
            return track;
        }

        /// <summary>
        /// A volume that throws is logged and skipped. False means no active volume yielded the
        /// file.
        /// </summary>
        public static bool TrackInfoFileExists(ILogger log, VolumeManager volumeManager, TrackInfo trackInfo)
        {
            foreach (var volume in volumeManager.ActiveVolumes)
            {
                try 
                { 
                    string trackPath = PathBuilder.BuildTrackPath(volume.StoragePath, trackInfo);
                    if (File.Exists(GetFilePath(trackPath)))
                        return true;
                }
                catch (Exception)
                {
                    log.Write(LogLevel.Warning, "RecordingTask: Start found a bad volume {0} ", volume.VolumeRoot);
                }

             }

            return false;
        }


        public static void CreateTrackInfoFile(ILogger log, VolumeManager volumeManager, TrackInfo trackInfo)
        {
          
            // The same trackInfo is written once per active volume. A volume whose folder or file
            // cannot be written is logged and disabled, and the remaining volumes are still tried.
            foreach (var volume in volumeManager.ActiveVolumes)
            {
                try
                {
                    string trackPath = PathBuilder.BuildTrackPath(volume.StoragePath, trackInfo);
                    if (!Directory.Exists(trackPath))
                    {
                        Directory.CreateDirectory(trackPath);
                    }

                    CreateFile(trackPath, trackInfo);
                }
                catch (Exception)
                {
                    log.Write(LogLevel.Warning, "RecordingTask: Start found a bad volume {0} ", volume.VolumeRoot);
                    volumeManager.DisableVolume(volume.VolumeId);
                }

            }

        }

        /// <summary>
        /// Returns the first file found on the active volumes, or null when none has one. It
        /// creates the track folder on each volume it checks, even when no file is there.
        /// </summary>
        public static TrackInfo ReadTrackInfoFromFile(ILogger log, VolumeManager volumeManager, TrackInfo trackInfo)
        {

            foreach (var volume in volumeManager.ActiveVolumes)
            {
                string trackPath = string.Empty;
                try
                {
                    trackPath = PathBuilder.BuildTrackPath(volume.StoragePath, trackInfo);
                    if (!Directory.Exists(trackPath))
                    {
                        Directory.CreateDirectory(trackPath);
                    }

                    var ti = GetTrackInfo(trackPath);
                    if (ti != null)
                    {
                        return ti;
                    }
                }
                catch (Exception e)
                {
                    // Errors are logged twice, the message at Error and the full exception at
                    // Critical. The search then moves to the next volume without disabling this
                    // one.
                    log.Write(LogLevel.Error,
                        string.Format("RecordingTask - ReadTrackInfoFromFile, Error track path:{0} trackId:{1} ex:{2}",
                                    trackPath,
                                    trackInfo.TrackId,
                                    e.Message));
                    log.Write(LogLevel.Critical,
                        string.Format("RecordingTask - ReadTrackInfoFromFile, Error track path:{0} trackId:{1} ex:{2}",
                                    trackPath,
                                    trackInfo.TrackId,
                                    e));
                }
            }
            return null;
        }


        /// <summary>
        /// Overwrites any existing file, and marks the instance as from file once it is written.
        /// </summary>
        public static void CreateFile(string trackPath,TrackInfo trackInfo)
        {
            var trackFullPath = GetFilePath(trackPath);
            XmlSerializer serializer = new XmlSerializer(typeof(TrackInfo));
            using (StreamWriter writer = new StreamWriter(trackFullPath))
            {
                serializer.Serialize(writer, trackInfo);
            }
            trackInfo.fromFile = true;
        }

        public static string GetFilePath(string trackPath)
        {
            // Joins with a backslash whatever the platform, so "T" gives "T\TrackInfo.xml".
            return string.Format("{0}\\{1}", trackPath, TRACK_INFO_FILE);
        }
        
      

        public static TrackInfo GetTrackInfo(string trackPath)
        {

            var trackFullPath = GetFilePath(trackPath);
            // An absent file gives null. Malformed XML makes Deserialize throw, and that exception
            // reaches the caller.
            if (!File.Exists(trackFullPath))
            {
                return null;
            }
           

          
            // Used to read the serialized file
            XmlSerializer deserializer = new XmlSerializer(typeof(TrackInfo));
            using (XmlReader reader = XmlReader.Create(trackFullPath))
            {
                var trackInfo = (TrackInfo)deserializer.Deserialize(reader);
                trackInfo.fromFile = true;
                return trackInfo;
            }
        }
    }
}
