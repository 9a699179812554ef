/*
 * Tracks one recording storage volume: it finds the drive holding its VolumeMap.xml, sizes a
 * reserve on that drive, and makes the file repository and reserved-file pool available.
 * InitializeVolume resolves the drive, retrying in the background until it succeeds or Dispose
 * runs. A successful resolve reads the size limit, builds the VolumeReserve and raises
 * InitializingStatusChanged. A later SetVolumeAccessibleStatus(true) loads the reserver and
 * repository and recovers leftover temp files. Free-space checks, media file creation and FIFO
 * queries run against that state, and failures are reported through NotificationPublisher.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using JALNOBEX.Common;
using JALNOBEX.Common.Types;
using JALNOBEX.Log;
using JALNOBEX.Recording.Common.Files;
using JALNOBEX.NVR.Common;
using JALNOBEX.NVR.Types;
using JALNOBEX.Recording.Common.Repository;
using JALNOBEX.Recording.Common.TimeSegments;
using DriveInfo = System.IO.DriveInfo;
using DirectoryInfo = System.IO.DirectoryInfo;

namespace JALNOBEX.Recording.Common.Volumes
{
    public class Volume : IDisposable
    {
        public event Action<Volume, bool> InitializingStatusChanged;
		public event Action<Volume> StateChanged;
		public event Action<Volume> SizeChanged;

        /// <summary>
        /// Upper bound used by IsReservedQueueSizeExceed; a count above this, not equal to it,
        /// counts as exceeded.
        /// </summary>
        public const int MaxReservedFiles = 10000;

        /// <summary>
        /// True only after PrepareAccessibleVolume succeeded; changed solely inside
        /// SetVolumeAccessibleStatus under _locker.
        /// </summary>
        private bool accessible;
        /// <summary>
        /// Set while the background retry task runs; Terminate spins on it and ValidateState skips
        /// monitor checks while it is set.
        /// </summary>
        private bool resolveRetryingNow;
        /// <summary>
        /// Number of whole media files by which free space falls short of minFreeSize, recomputed
        /// by CalcExccedingStorageFiles and counted down by ConsumeExccedingStorageFiles.
        /// </summary>
        private long exceedingFiles = 0;

        private bool fileExceedes => exceedingFiles > 0;

        private bool isTerminated;
        private readonly long minFreeSize;
		private NotificationPublisher notificationPublisher;

        private int newFileCount;
        private FileReserver fileReserver;
        private VolumeMonitor volumeMonitor;
        private VolumeReserve reserve;
        private VolumeInfo volumeInfo;

		private ILogger log = new NullLog();
        private readonly object _locker = new object();

        private static readonly Object xmlLocker = new Object();

		private TimeSpan defaultRetention = TimeSpan.MaxValue;

        /// <summary>
        /// Per-instance id placed in every new media file name so names from separate Volume
        /// instances in the same reserve directory do not collide.
        /// </summary>
        private Guid uuid = Guid.NewGuid();
		/// <summary>
		/// Makes Resolve publish only one Fault notification per run of failed attempts; it is
		/// re-armed by the next success.
		/// </summary>
		private bool ifErrorSendEvent = true;

        private DateTime lastSample = DateTime.MinValue;
        private readonly TimeSpan sampleTimeout = TimeSpan.FromMinutes(1);

        public Volume(Guid systemId, Guid volumeId, string volumeRoot, long size, ILogger log)
		{
            this.log = log;
			log.Write(LogLevel.Info, "Start Creating Volume {0}", volumeRoot);

            this.accessible = false;
            this.Initialized = false;

			volumeInfo = new VolumeInfo()
			{
				Id = volumeId,
				systemId = systemId,
				volumeRoot = volumeRoot.ToLower(),
				sizelimit = size
			};
			volumeInfo.fullPath = BuildFullPath(systemId, volumeRoot);
			
            fileReserver = new FileReserver(volumeInfo.fullPath, volumeId);
			volumeMonitor = new VolumeMonitor(this);
			notificationPublisher = TenantLocator.Resolve<NotificationPublisher>();
			// Configured value is in gigabytes (default 50) and one gigabyte is taken off, so 50
			// gives 49 GB; a value of 1 or less gives 0, which turns off the shortfall check.
			minFreeSize = Configurations.Configuration.Get("Configuration/NVR/Storage/MinFreeSize", 50)* FilesUtils.BytesInGiga;
			if (minFreeSize > FilesUtils.BytesInGiga)
            {
                minFreeSize -= FilesUtils.BytesInGiga;
            }
			else
            {
                minFreeSize = 0;
            }
            int sampleTimeoutMin = Configurations.Configuration.Get("Configuration/NVR/Storage/CalcSampleTimeout", 1);
            this.sampleTimeout = TimeSpan.FromMinutes(sampleTimeoutMin);
        }

        public VolumeFileRepository fileRepository { get; private set; }

		public bool Initialized { get; private set; }
		public bool IsFull => reserve.NoReserve;
        public bool Enabled => Initialized && accessible;
        public bool Failure { get; private set; }
        public Guid VolumeId => volumeInfo.Id;
        public string VolumeRoot => volumeInfo.volumeRoot;
        public string StoragePath => volumeInfo.fullPath;

        /// <summary>
        /// Counts the shortfall down by one, stopping at zero so fileExceedes never goes negative.
        /// </summary>
        public void ConsumeExccedingStorageFiles()
        {
            if(fileExceedes)
            {
                exceedingFiles--;
            }
        }

        /// <summary>
        /// Returns the cached answer until sampleTimeout has passed since the last real sample, so
        /// many calls within a minute cost one DriveInfo query.
        /// </summary>
        public bool CalcExccedingStorageFiles()
        {
            if(DateTime.UtcNow - lastSample < sampleTimeout) //This calculation is too expensive..
            {
                return fileExceedes;
            }
            lastSample = DateTime.UtcNow;
            DriveInfo info = new DriveInfo(volumeInfo.volumeRoot);
            long freeSpace = info.TotalFreeSpace;
            // Shortfall is measured against the drive's total free space, not this volume's limit.
            // With minFreeSize 49 GB and 47 GB free it is 2 GB; otherwise it is 0.
            long exccedSpace = freeSpace > minFreeSize ? 0 : minFreeSize - freeSpace;           
            log.Info($"Volume {volumeInfo.volumeRoot} - CalculateExccedingStorageFiles freeSpace ={FilesUtils.BytesToGiga(freeSpace)}");

            if (exccedSpace > 0)
            {
                // Integer division rounds down, so a shortfall of 2.5 file sizes gives 2 exceeding
                // files.
                exceedingFiles = exccedSpace / FilesUtils.FileSizeInBytes;
                log.Alert($"Volume {volumeInfo.volumeRoot} - CalculateExccedingStorageFiles freeSpace ={FilesUtils.BytesToGiga(freeSpace)} exccedingSpace ={FilesUtils.BytesToGiga(exccedSpace)} , exccedingFiles = {exccedSpace / FilesUtils.FileSizeInBytes} files");
            }
            else
            {
                exceedingFiles = 0;
            }
            return fileExceedes;
        }

        public void InitializeVolume(TimeSpan defaultRetention)
        {
            if (Initialized)
            {
                log.Write(LogLevel.Assert, $"InitializeVolume - already Resolved: {volumeInfo.volumeRoot}");
                return;
            }

            this.defaultRetention = defaultRetention;
            log.Write(LogLevel.Info, "Resolving Volume {0}", volumeInfo.volumeRoot);
            // The true argument signals the start of initialization; ResolveVolumeSizeFromXml
            // raises it with false once the size is known.
            this.InitializingStatusChanged?.Invoke(this, true);

			// When the first resolve fails the method still returns at once; resolution goes on in
			// the background task.
			if (!this.Resolve())
			{
			    ResolveRetry();
			}
		}

		/// <summary>
		/// Blocks the caller until the retry task notices isTerminated and clears
		/// resolveRetryingNow, which can take up to one full delay of 10 seconds.
		/// </summary>
		private void Terminate()
		{
			WriteLog(LogLevel.Info, "Terminated!");
			this.isTerminated = true;
			while (resolveRetryingNow)
			{
				Thread.Sleep(10);
			}
		}

		public bool ReduceReserveSpace(long size)
        {
            return reserve.ReduceReserveSpace(size);
        }

        /// <summary>
        /// The return value of ReduceReserveSpace is ignored, so the file is created even when the
        /// reserve could not cover it.
        /// </summary>
        public VolumeMediaFile CreateNewMediaFile()
        {
            reserve.ReduceReserveSpace(FilesUtils.FileSizeInBytes);
            // newFileCount increments per call, and together with uuid it keeps names unique
            // within this instance.
            string fullPath = $"{fileReserver.ReserveDirPath}\\NewFile-{newFileCount++}.{uuid.ToString()}.vid";
            NTFSFile.CreateFile(fullPath, FilesUtils.FileSizeInBytes);
            return new VolumeMediaFile(this, fullPath, null);
        }

        public void SetGlobalRetention(TimeSpan maxRetention)
        {
            this.defaultRetention = maxRetention;
            fileRepository?.SetGlobalRetention(maxRetention);
        }

        public void SetRetention(string recordingUuid, long trackId, TimeSpan maxRetention)
        {
            fileRepository?.SetRetention(recordingUuid, trackId, maxRetention);
        }

		/// <summary>
		/// The delay comes before each attempt: the first two retries wait 500 ms and every later
		/// one waits 10 s, with no limit on attempts.
		/// </summary>
		private void ResolveRetry()
		{
			resolveRetryingNow = true;
			Task.Run(async () =>
			{
				int counter = 0;
				do
				{
					int delayMs = (counter++ < 2) ? 500 : 10000;
					WriteLog(LogLevel.Info, "ResolveRetry Task: retry in {0} sec..", delayMs / 1000);
					await Task.Delay(delayMs);
				}
				while (!isTerminated && !Resolve());
				if (isTerminated)
				{
					WriteLog(LogLevel.Info, "ResolveRetry Task: Cancelled!");
				}
				else
				{
					WriteLog(LogLevel.Info, "ResolveRetry Task: Completed OK!");
				}
				resolveRetryingNow = false;
			})
			.LogIfFault(LogLevel.Error, "Volume.ResolveRetry");
		}

		/// <summary>
		/// Any exception from the drive scan or XML sizing is logged and treated as a failed
		/// attempt rather than escaping to the retry loop.
		/// </summary>
		private bool Resolve()
		{
			try
			{
				if (TryMachineVolume())
				{
					ResolveVolumeSizeFromXml();
					log.Write(LogLevel.Info, "Volume - Resolved OK: drive {0}", this.volumeInfo.fullPath);
					this.ifErrorSendEvent = true;
					// A Going notification is sent only if an earlier Fault was published, which
					// pairs each Fault with its recovery.
					if (this.Failure)
					{
						this.notificationPublisher.NotifyStorageFailureChange(EventState.Going, this.VolumeId, this.VolumeRoot);
					}

					Failure = false;
					return true;
				}
			}
			catch (Exception ex)
			{
				log.Write(ex, $"Volume.Resolve - fail to map drive {this.volumeInfo.fullPath}");
			}

			if (ifErrorSendEvent)
			{
				notificationPublisher.NotifyStorageFailureChange(EventState.Fault, this.VolumeId, this.VolumeRoot);
				ifErrorSendEvent = false;
                // Failure is set only together with the first Fault event, so repeated failed
                // retries leave it unchanged.
                Failure = true;
			}
			return false;
		}

		/// <summary>
		/// Scans every drive for a MediaStorage folder whose XML carries this volume's Id. The
		/// volume is found by Id, so it follows a disk that has moved to another drive letter.
		/// </summary>
		private bool TryMachineVolume()
		{
			foreach (DriveInfo drive in DriveInfo.GetDrives())
			{
				string volumeFullPath = BuildFullPath(this.volumeInfo.systemId, drive.Name);
				Guid volumeId;
				long sizeGB;
				if (ReadVolumeXml(volumeFullPath, out volumeId, out sizeGB) && volumeId == this.volumeInfo.Id)
				{
					if(drive.Name.ToLower() != this.volumeInfo.volumeRoot.ToLower())
				    {
						log.Write(LogLevel.Info, "Drive Later was switched {0} , {1}", drive.Name , this.volumeInfo.volumeRoot);
					}
                   
					// Root, path and limit are all taken from the drive that matched, and the
					// monitor is refreshed so it watches the new path.
					this.volumeInfo.volumeRoot = drive.Name.ToLower();
					this.volumeInfo.fullPath = volumeFullPath;
                    this.volumeInfo.sizelimit = sizeGB;
					this.volumeMonitor.RefreshVolumePath();
					return true;
				}
			}
			return false;
		}

		private void WriteLog(LogLevel logLevel, string format, params object[] args)
		{
			log.Write(logLevel, $"Volume {this.volumeInfo.volumeRoot} - {format}", args);
        }

		public void ValidateState()
		{
			if (this.resolveRetryingNow)
			{
				return;
			}
			volumeMonitor.ValidateVolumeState();
		}

        /// <summary>
        /// The unlocked check is a fast path; it is repeated under _locker because another thread
        /// may change the state between the two checks.
        /// </summary>
        public void SetVolumeAccessibleStatus(bool isAccessible, bool updateFailure)
        {
            if(accessible == isAccessible)
            {
                return;
            }
            lock(_locker)
            {
                if (accessible == isAccessible)
                {
                    return;
                }
                if (isAccessible)
                {
                    try
                    {
                        PrepareAccessibleVolume();
                    }
                    catch(Exception ex)
                    {
                        // If preparation throws, the status change is downgraded to inaccessible,
                        // so StateChanged still fires but reports the volume as unusable.
                        isAccessible = false;
                        WriteLog(LogLevel.Assert, "Volume initialization failed. '{0}'\n{1}", ex.Message, ex.StackTrace);
                    }
                }
                WriteLog(LogLevel.Info, "Changed Volume Status: {0}", isAccessible);
                accessible = isAccessible;
                // Dispose passes false so that removing a volume does not mark it as failed.
                if (updateFailure)
                {
                    this.Failure = !isAccessible;
                }
                this.StateChanged?.Invoke(this);
            }
        }

		/// <summary>
		/// The order matters: RecoverVolumeTempFiles uses fileRepository, so the repository must be
		/// created and initialized first, and it is built with the retention currently held in
		/// defaultRetention.
		/// </summary>
		private void PrepareAccessibleVolume()
		{
			log.Info($"PrepareAccessibleVolume : Volume {volumeInfo.volumeRoot} Initialize Reserved files ....  ");
			fileReserver.Initialize(log);
			log.Info($"PrepareAccessibleVolume :  Volume {volumeInfo.volumeRoot} Load  VolumeFileRepository ....  ");
			fileRepository = new VolumeFileRepository(volumeInfo.fullPath, this.defaultRetention, log);
            fileRepository.Initialize();
            log.Info($"PrepareAccessibleVolume : Volume {volumeInfo.volumeRoot} RecoverVolumeTempFiles ....  ");
            RecoverVolumeTempFiles();
            log.Info($"PrepareAccessibleVolume :  Volume {volumeInfo.volumeRoot} is ready ");
        }

		private void ResolveVolumeSizeFromXml()
		{
            if (!Directory.Exists(this.volumeInfo.fullPath))
			{
				Directory.CreateDirectory(this.volumeInfo.fullPath);
			}

			try
			{
				Guid volumeId;
				long xmlSize;
				// An Id mismatch only logs and leaves the volume uninitialized without throwing,
				// so Resolve still reports success.
				if (ReadVolumeXml(this.volumeInfo.fullPath, out volumeId, out xmlSize))
				{
					if (volumeId == this.volumeInfo.Id)
					{
						// TryMachineVolume has already copied the XML limit into sizelimit, so
						// SizeChanged below fires only when SetStorageSize adjusted the limit away
						// from the stored value.
						var oldSize = this.volumeInfo.sizelimit;
						this.volumeInfo.sizelimit = xmlSize;
						this.SetStorageSize(xmlSize);
						
                        if (!Initialized)
                        {
                            Initialized = true;
							volumeMonitor.InitiateMonitor();
                            WriteLog(LogLevel.Info, "Volume Size Resolved: {0}", xmlSize);
                            this.InitializingStatusChanged?.Invoke(this, false);
                        }

						if(this.volumeInfo.sizelimit != oldSize)
						{
							this.SizeChanged?.Invoke(this);
						}
					}
					else
						WriteLog(LogLevel.Assert, $"volume {this.volumeInfo.volumeRoot} was excluded, Id mismatch");
				}
				else
					throw new Exception($"ReadVolumeXml {this.volumeInfo.volumeRoot} failed");
			}
			catch (Exception)
			{
				// The monitor is started even when the XML is unreadable, so the volume keeps
				// being watched; the error goes on to Resolve, which retries.
				volumeMonitor.InitiateMonitor();
				throw;
			}
		}

        /// <summary>
        /// Marks the volume inaccessible and failed, then restarts monitoring.
        /// </summary>
        internal void Disable()
        {
            SetVolumeAccessibleStatus(false, true);
            volumeMonitor.InitiateMonitor();
        }

        /// <summary>
        /// The XML is written after the reserve is resized, so the persisted limit is the one
        /// SetStorageSize settled on, which may be smaller than newSize.
        /// </summary>
        internal void UpdateVolumeSize(long newSize)
		{
			SetStorageSize(newSize);
			WriteVolumeXml();
		}
		
		public void Dispose()
		{
            Terminate();
			WriteLog(LogLevel.Info, "Removing Volume");
            fileRepository = null;

            // Handlers are cleared before the status change below, so the final StateChanged
            // reaches no subscribers.
            InitializingStatusChanged = null;
            SizeChanged = null;
            StateChanged = null;

			SetVolumeAccessibleStatus(false, false);

            volumeMonitor?.Dispose();
            reserve?.Dispose();
        }

		/// <summary>
		/// Works in bytes internally; newGbSize and sizelimit are in gigabytes. oldGbSize counts as
		/// 0 when no reserve file exists, which makes the whole new size a fresh reservation.
		/// </summary>
		private void SetStorageSize(long newGbSize)
		{
			WriteLog(LogLevel.Info, "Initializing volume");
			long diffToRelease;
			bool existsFile = VolumeReserve.ExistsFile(this.volumeInfo.fullPath, out diffToRelease);
			long oldGbSize = existsFile ? this.volumeInfo.sizelimit : 0;
			long newSize = newGbSize * FilesUtils.BytesInGiga;
			long currentSize = newSize;
            long oldFileSize = oldGbSize * FilesUtils.BytesInGiga;
			// Growth is capped by drive free space minus FreeSpaceToLeave. For example, old 100
			// GB, new 200 GB and room for 60 GB give currentSize 160 GB.
			if (currentSize > oldFileSize)
			{
                long currentFreeSpace = VolumeUtils.DriveFreeBytes(this.volumeInfo.volumeRoot);
                long maxSpace = 0;
                if(currentFreeSpace > FilesUtils.FreeSpaceToLeave)
                    maxSpace = currentFreeSpace - FilesUtils.FreeSpaceToLeave;
                if(currentSize - oldFileSize > maxSpace)
                {
                    currentSize = oldFileSize + maxSpace;
                }
                // The resulting size, not just the increase, must reach FreeSpaceToLeave;
                // otherwise the resize fails and the exception reaches Resolve.
                if (currentSize < FilesUtils.FreeSpaceToLeave)
				{
					throw new Exception($"SetStorageSize - Free space({currentSize}G) too small: Disk {this.volumeInfo.volumeRoot}");
				}
			}

			// Shrink example: old 100 GB, diffToRelease 20 GB and new 70 GB. Since 70 is below 100
			// − 20, the size is clamped to 80 GB and the reserve is emptied.
			long reserveValue = diffToRelease;
			if (existsFile)
			{
				if (currentSize <= oldFileSize && currentSize < (oldFileSize - diffToRelease))
				{
					currentSize = oldFileSize - diffToRelease;
					reserveValue = 0;
				}
				else
				{
					// Growth, or a shrink within diffToRelease, adjusts the reserve by the size
					// change; old 100, diff 20 and new 90 give a reserve of 10 GB.
					reserveValue = diffToRelease + (currentSize - oldFileSize);
				}
			}
			else
			{
				reserveValue = currentSize;
			}
			
			// An adjusted size is rounded to whole gigabytes, down for growth and up for a shrink
			// so that it never releases more than the reserve holds, and the reserve is recomputed
			// from that figure. In the shrink example this gives 20 + (80 − 100) = 0.
			if (currentSize != newSize)
			{
				// Adding BytesInGiga − 1 before dividing rounds up; without it a clamped shrink to
				// 80.3 GB would be rounded down to 80 GB.
				newGbSize = (currentSize + (currentSize < oldFileSize ? FilesUtils.BytesInGiga - 1 : 0)) / FilesUtils.BytesInGiga;
				currentSize = newGbSize * FilesUtils.BytesInGiga;
				reserveValue = diffToRelease + (currentSize - oldFileSize);
			}
			
			try
			{
				this.volumeInfo.sizelimit = newGbSize;
				// A new VolumeReserve is built on every call; ReserveSize is assigned only when
				// the computed value differs from diffToRelease.
				reserve = new VolumeReserve(this.volumeInfo.fullPath);
				if (reserveValue != diffToRelease)
				{
					reserve.ReserveSize = reserveValue;
				}
				if (oldGbSize != newGbSize)
				{
					this.SizeChanged?.Invoke(this);
				}
			}
			catch (Exception ex)
			{
				WriteLog(LogLevel.Assert, "Initializing Limit:{0} Failed: {1}", currentSize, ex.Message);
				throw;
			}

			WriteLog(LogLevel.Info, "Initializing ,Limit:{0} Done!", this.volumeInfo.sizelimit);
		}

		/// <summary>
		/// Takes the volume's full path, not the drive root, so the XML sits inside the
		/// MediaStorage folder for the system.
		/// </summary>
		public static string BuildXmlFileName(string root)
        {
			return $"{root}\\VolumeMap.xml";
		}

		/// <summary>
		/// Assumes root ends with a separator, as DriveInfo names such as "C:\" do, giving
		/// "C:\MediaStorage\{systemId}".
		/// </summary>
		public static string BuildFullPath(Guid systemId, string root)
		{
			return $@"{root}MediaStorage\{systemId}";
		}

		public void WriteVolumeXml()
		{
			// xmlLocker is static, so XML reads and writes are serialized across all volumes, not
			// just this one.
			lock (xmlLocker)
			{
				XElement volumeXml = new XElement("VolumeInfo",
					new XElement("Id", this.volumeInfo.Id),
					new XElement("Limit", this.volumeInfo.sizelimit));

				String fileName = BuildXmlFileName(this.volumeInfo.fullPath);
				volumeXml.Save(fileName);
			}
		}

		public static bool DoesVolumeExist(Guid systemId, string driveRoot)
		{
			Guid volumeId;
			long xmlSize;
			return ReadVolumeXml(BuildFullPath(systemId, driveRoot), out volumeId, out xmlSize);
		}
		
		/// <summary>
		/// Returns false when the folder is missing or the file cannot be loaded or parsed; a
		/// missing Id or Limit element makes First throw, which is caught here.
		/// </summary>
		public static bool ReadVolumeXml(string fullPath, out Guid id, out long sizelimit)
		{
			lock (xmlLocker)
			{
                id = Guid.Empty;
                sizelimit = 0;

                if (!Directory.Exists(fullPath))
				{
					return false;
				}

				try
				{
					XElement reReadXml = XElement.Load(BuildXmlFileName(fullPath));
					var idString = (string)reReadXml.Elements("Id").Select(vInfo => vInfo).First();
					var sizeString = (string)reReadXml.Elements("Limit").Select(vInfo => vInfo).First();
					id = Guid.Parse(idString);
					sizelimit = long.Parse(sizeString);
					return true;
				}
				catch (Exception)
				{
				}
				return false;
			}
		}

		/// <summary>
		/// Requires the volume to have become accessible, since fileRepository is assigned only in
		/// PrepareAccessibleVolume; the same holds for the next two methods.
		/// </summary>
		public TrackFileHandler FindFifoTrackHandler(bool onlyExpiredFiles)
		{
			return this.fileRepository.FindFirstTrackHandler(onlyExpiredFiles);
		}

		public bool PeekNextFifoFileData(TrackFileHandler track, out DateTime fileTime, out bool isFileExpired)
		{
			return this.fileRepository.PeekNextTrackFileDate(track, out fileTime, out isFileExpired);
		}

		public RepositoryFileInfo PopNextFifoFile(TrackFileHandler track)
		{
			return this.fileRepository.PopNextTrackFileInfo(track);
		}

		/// <summary>
		/// Runs once during PrepareAccessibleVolume; each temp description file is recovered on its
		/// own, and a failure on one is logged and skipped so the rest are still processed.
		/// </summary>
		private void RecoverVolumeTempFiles()
        {
			string tempDir = PathBuilder.BuildTempPath(this.volumeInfo.fullPath);
			if (!Directory.Exists(tempDir))
				return;

			var dir = new DirectoryInfo(tempDir);
            // The listing is taken before the delete below, so the "*.ts?" files removed next are
            // not processed here.
            var files = dir.GetFiles("*.*ds*").ToArray();

            log.Write(LogLevel.Info, $"*** Volume[{volumeInfo.volumeRoot}]: Recovering(N={files.Length})...");

            FilesUtils.DeleteFile(tempDir, "*.ts?");  //delete created but not filled files..

            foreach (var fileInfo in files)
            {
                try
                {
                    RecoverTemporaryFile(fileInfo.FullName);
                }
                catch (Exception ex)
                {
                    log.Write(LogLevel.Error, "Recover: file {0} failed , ex = {1}", fileInfo.Name, ex);
                    continue;
                }
            }

            log.Write(LogLevel.Info, $"*** Volume[{volumeInfo.volumeRoot}]: Recovering Done! ");
        }

		/// <summary>
		/// Recovers one temp description file: a media file that matches is renamed into place and
		/// registered in the repository, and one that cannot be read is released to the reserve.
		/// </summary>
		private void RecoverTemporaryFile(string tempDescrFileFullName)
		{
			var fdesc = PathBuilder.ParseTempFile(this.volumeInfo.Id, tempDescrFileFullName);

			// With no media file left, only the segment files and the description file are
			// removed.
			if (!File.Exists(fdesc.MediaFileName)) //file should be forward to post process
			{
                DeleteTimeSegmentFiles_OldFormat(fdesc.MediaFileName, log);
                File.Delete(fdesc.DisctiptionFileName);
				return;
			}

			DateTime endTime = DateTime.MinValue;
			List<TimeSegment> segments = null;

			IReadableFile file = FileFactory.CreateReadableFile(log, fdesc);

			WriteLog(LogLevel.Info, "Recover: file {0}", tempDescrFileFullName);

			bool openedOk = false;
			try
			{
				// Blocks on the async open; the file counts as valid only if its start time equals
				// the one in the description.
				if (file.OpenForReading().Result)
				{
					openedOk = (file.StartTime == fdesc.StartTime);
				}

				if (openedOk)
				{
					endTime = file.EndTime;
					segments = file.ReadTimeSegments();
				}
			}
			catch (Exception)
			{
			}
			// Close runs whether or not reading threw, because the catch above swallows the
			// exception.
			file.Close();

			// Recovery also needs at least one time segment and a real end time; otherwise the
			// file takes the reuse branch.
			if (openedOk && segments?.Count > 0 && endTime != DateTime.MinValue)
			{
                string lastFileName;
				var newNames = PathBuilder.RecoverTempDescriptionName(tempDescrFileFullName, endTime, out lastFileName);
				// If the last expected file is missing, nothing is renamed, deleted or registered,
				// and the temp description stays on disk.
				if (File.Exists(lastFileName))
				{
					foreach (var newName in newNames)
					{
						if (!File.Exists(newName))
							File.Create(newName).Dispose();
						// Deleting inside the loop is harmless after the first pass because
						// File.Delete does not throw for a file that is already gone.
						File.Delete(tempDescrFileFullName);
					}

					DeleteTimeSegmentFiles_OldFormat(fdesc.MediaFileName, log);

                    try
                    {
                        // Segments are persisted before the file is pushed back; an error here is
                        // logged only, and the files already renamed stay in place.
                        this.fileRepository.PersistTimeSegments(fdesc.SourceUuid, fdesc.RecordingUuid, fdesc.TrackId, segments, true);
                        this.fileRepository.PushBackFile(fdesc);
                    }
                    catch (Exception ex)
                    {
                        log.Error($"RecoverTemporaryFile - Error PersistTimeSegments/PushBackFile. File:{fdesc.MediaFileName}  '{ex.Message}'");
                    }
                }
			}
			else //Could not recover a corrupted temp file- release it to life..
			{
				log.Write(LogLevel.Info, "RecoverTemporaryFile : ReuseCorruptedFile - file to reuse: {0} ", fdesc.MediaFileName);
				if (File.Exists(fdesc.MediaFileName))
				{
					// The corrupted media file is copied into the reserve directory and queued for
					// reuse.
					MoveToReserve(fdesc.MediaFileName);
				}
				DeleteTimeSegmentFiles_OldFormat(fdesc.MediaFileName, log);
				File.Delete(fdesc.DisctiptionFileName);
            }
		}

		public string PopReservedFile()
		{
			string res = fileReserver.Pop();
			log.Write(LogLevel.Verbose, $"PopReservedFile - file: {res} ");
			return res;
		}
        
		public int ReservedFileCount()
        {
			return fileReserver.Count();
        }

        public bool IsReservedQueueSizeExceed()
        {
            return this.ReservedFileCount() > MaxReservedFiles;
        }

        public string CopyToReserve(string mediaFilePath)
        {
            log.Write(LogLevel.Verbose, $"CopyToReserve - file: {mediaFilePath} ");
            return fileReserver.CopyToReserve(mediaFilePath);
        }

        public void EnqueueReserve(string mediaFilePath)
        {
            log.Write(LogLevel.Verbose, $"QueueToReserve - file: {mediaFilePath} ");
            fileReserver.EnqueueToReserve(mediaFilePath);
        }

        /// <summary>
        /// The copy's path, not the original one, is queued; the source file is not deleted here.
        /// </summary>
        public void MoveToReserve(string mediaFilePath)
        {
            log.Write(LogLevel.Verbose, $"MoveToReserve - file: {mediaFilePath} ");
                
            string targetPath = CopyToReserve(mediaFilePath);
            
            EnqueueReserve(targetPath);

        }

        public static void DeleteTimeSegmentFiles_OldFormat(string repositoryFilePath, ILogger log)
        {
            VolumeFileRepository.DeleteTimeSegmentFiles_OldFormat(repositoryFilePath, log);
        }

        public void PersistTimeSegments(string sourceId, string recordingId, long trackId, IEnumerable<TimeSegment> segments, bool startNewSegment)
        {
            this.fileRepository?.PersistTimeSegments(sourceId, recordingId, trackId, segments, startNewSegment);
        }
    }
}
