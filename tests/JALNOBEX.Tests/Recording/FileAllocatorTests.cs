using System;
using System.IO;
using System.Reflection;
using JALNOBEX.Common.PerformanceCounters;
using JALNOBEX.Common.Types;
using JALNOBEX.Log;
using JALNOBEX.NVR.Types;
using JALNOBEX.Recording.Common;
using JALNOBEX.Recording.Common.Files;
using JALNOBEX.Recording.Common.Repository;
using JALNOBEX.Recording.Common.Volumes;
using JALNOBEX.Recording.Manager;
using Xunit;

namespace JALNOBEX.Tests.Recording
{
    /// <summary>
    /// The file allocator of a track (BaseFileAllocator, here as AudioFileAllocator): it hands out
    /// reserved files of the volumes for reuse, takes files back, and refuses when there is none.
    /// A volume normally comes from the database and is found on a drive root, which cannot be
    /// done here; the test puts a volume in a temp folder into the manager the way
    /// VolumeManager.Initialize and Volume.Resolve would.
    /// </summary>
    public class FileAllocatorTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "allocator-" + Guid.NewGuid()) + "/";
        private readonly TrackInfo track = new TrackInfo { SourceId = Guid.NewGuid(), RecordingId = Guid.NewGuid(), TrackId = 7, MediaType = MediaType.AUDIO };
        private readonly VolumeManager manager = new VolumeManager();
        private Volume volume;

        public void Dispose()
        {
            this.volume?.Dispose();
            if (Directory.Exists(this.root))
                Directory.Delete(this.root, true);
        }

        private static void Set(object target, string name, object value)
        {
            var property = target.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (property != null)
                property.SetValue(target, value);
            else
                target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }

        /// <summary>
        /// An enabled, full volume in a temp folder whose reserve folder holds the given media files.
        /// </summary>
        private IFileAllocator CreateAllocator(params string[] reservedFiles)
        {
            Directory.CreateDirectory(this.root);
            this.volume = new Volume(Guid.NewGuid(), Guid.NewGuid(), this.root, 0, new NullLog());
            Directory.CreateDirectory(this.volume.StoragePath);
            string reserved = Directory.CreateDirectory(PathBuilder.BuildReservedPath(this.volume.StoragePath)).FullName;
            foreach (var name in reservedFiles)
                File.WriteAllBytes(Path.Combine(reserved, name), new byte[16]);

            // What Initialize ends with.
            Set(this.manager, "preFeachHandler", new PreFeachHandler(this.manager));
            typeof(VolumeManager).GetMethod("AddVolume", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this.manager, new object[] { this.volume });
            // What Resolve does once the volume's drive is found: a reserve (none left, so no new
            // files are made) and Initialized; then the volume's storage is opened.
            Set(this.volume, "reserve", new VolumeReserve(this.volume.StoragePath));
            this.volume.SetVolumeAccessibleStatus(true, true);
            Set(this.volume, "Initialized", true);
            Assert.True(this.volume.Enabled);

            var counters = new NVRPerfCounters { reusePerfCounter = new PerfCounterInstance(new PerfCountersNvr(), "FilesReuse", "Total") };
            var type = typeof(VolumeManager).Assembly.GetType("JALNOBEX.Recording.Manager.AudioFileAllocator");
            return (IFileAllocator)Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                new object[] { this.manager, this.track, counters }, null);
        }

        [Fact]
        public void AReservedFileIsReusedForTheTrackAndAFaultyFileComesBackForReuseAClosedOneDoesNot()
        {
            var allocator = CreateAllocator("a.aud");
            var file = allocator.AllocateNextFile(42);
            FileDescriptor d = file.Descriptor;
            Assert.IsType<AudioRecordingFile>(file);
            Assert.Equal(this.volume.VolumeId, d.VolumeId);
            Assert.Equal(this.volume.StoragePath, d.RootPath);
            Assert.Equal(this.track.SourceUuid, d.SourceUuid);
            Assert.Equal(this.track.RecordingUuid, d.RecordingUuid);
            Assert.Equal(this.track.TrackId, d.TrackId);
            Assert.Equal(42UL, d.TimeLineSequence);
            Assert.True(d.ReusedFile);
            Assert.EndsWith("a.aud", d.MediaFileName);
            Assert.Equal(0, this.volume.ReservedFileCount());

            allocator.PushBackFile(d, FileUpdateState.IsFault);
            var again = allocator.AllocateNextFile(43).Descriptor;
            Assert.Equal(d.MediaFileName, again.MediaFileName);

            // A closed file goes to the volume's repository, which opens the database here and
            // fails; the failure stays inside the allocator and the file is not put up for reuse.
            allocator.PushBackFile(again, FileUpdateState.IsClose);
            Assert.Equal(0, this.volume.ReservedFileCount());
        }

        [Fact]
        public void WithNothingReservedAndNothingToReuseTheAllocatorRefuses()
        {
            var allocator = CreateAllocator();

            var refused = Assert.Throws<Exception>(() => allocator.AllocateNextFile(1));
            Assert.Contains("no reserved file found", refused.Message);
            // The allocator also disables every volume, but the manager's state-change handler
            // checks the volume again at once and, its folder being there, enables it again.
        }
    }
}
