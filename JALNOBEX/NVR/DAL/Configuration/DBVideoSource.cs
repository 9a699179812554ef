/*
 * Reads and writes video source rows for the NVR configuration database, converting between the
 * stored entity and Types.VideoSource through AutoMapper maps that the static constructor
 * registers. Each public method opens its own NvrDatabaseContext in a using block, queries or
 * changes the VideoSource set, and disposes the context before returning, so no state is shared
 * between calls. Guids are stored as strings, so every lookup first converts its Guid with
 * ToString. New rows get a SourceNum equal to their position among the device's sources, and
 * GetVideoSourcesByDevice returns them in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using JALNOBEX.DAL.Common;

namespace JALNOBEX.NVR.DAL.Configuration
{
	using Common = JALNOBEX.Common;

	public class DBVideoSource : DB, IDBBaseDeviceComponent<Types.VideoSource>
	{
		/// <summary>
		/// Runs once before the type is first used, so the maps exist before any Mapper.Map call
		/// below.
		/// </summary>
		static DBVideoSource()
		{
			CreateMapping();
		}

		private static void CreateMapping()
		{
			// ProtocolType is kept as an int in the entity and as CommunicationProtocol in the
			// type; null stream limits from the database read back as 0.
			Mapper.CreateMap<Types.VideoSource, VideoSource>()
				  .ForMember(dest => dest.ProtocolType, opt => opt.MapFrom(src => (int)src.ProtocolType));
			Mapper.CreateMap<VideoSource, Types.VideoSource>()
				  .ForMember(dest => dest.ProtocolType, opt => opt.MapFrom(src => (Common.Net.CommunicationProtocol)src.ProtocolType))
				  .ForMember(dest => dest.MaxH264Streams, opt => opt.MapFrom(src => src.MaxH264Streams.HasValue ? src.MaxH264Streams : 0))
				  .ForMember(dest => dest.MaxJPEGStreams, opt => opt.MapFrom(src => src.MaxJPEGStreams.HasValue ? src.MaxJPEGStreams : 0))
				  .ForMember(dest => dest.MaxMPEG4Streams, opt => opt.MapFrom(src => src.MaxMPEG4Streams.HasValue ? src.MaxMPEG4Streams : 0))
				  .ForMember(dest => dest.TotalNumberOfStreams, opt => opt.MapFrom(src => src.TotalNumberOfStreams.HasValue ? src.TotalNumberOfStreams : 0));
		}

		public Types.VideoSource[] GetVideoSources(Guid deviceId)
		{
			using(var dbContext = NvrDatabaseContext.Get())
			{
				var entities = dbContext.Entities;
				var result = new List<Types.VideoSource>();
				IQueryable<NVR.DAL.Configuration.VideoSource> videoSource;
				// Guid.Empty means no filter, so every video source of every device is returned.
				if(deviceId != Guid.Empty)
				{
					var deviceIdStr = deviceId.ToString();
					videoSource = entities.VideoSource.Where(src => src.DeviceId == deviceIdStr);
				}
				else
				{
					videoSource = entities.VideoSource.Select(src => src);
				}
				foreach(var videoSourceEntry in videoSource)
				{
					result.Add(Mapper.Map<Types.VideoSource>(videoSourceEntry));
				}
				return result.ToArray();
			}
		}

		public Types.VideoSource[] GetVideoSources()
		{
			// Null cannot convert to a Guid, so this calls the Guid[] overload, whose null case
			// returns all rows.
			return GetVideoSources(null);
		}

		public Types.VideoSource[] GetVideoSources(Guid[] ids)
		{
			using(var db = NvrDatabaseContext.Get())
			{
				var entities = db.Entities;

				VideoSource[] sources;
				if(ids != null)
				{
					// Contains on the string array lets the query filter on a list of ids; an
					// empty array returns no rows, and duplicate ids still match each row once.
					var idsStr = ids.Select(id => id.ToString()).ToArray();

					sources = entities.VideoSource
									  .Where(vs => idsStr.Contains(vs.Id))
									  .ToArray();
				}
				else
				{
					sources = entities.VideoSource.ToArray();
				}
				return sources.Select(Mapper.Map<Types.VideoSource>).ToArray();
			}
		}

		/// <summary>
		/// Turns the KeyNotFoundException from GetVideoSource into a false result; other exceptions
		/// still propagate.
		/// </summary>
		public bool TryGetVideoSource(Guid id, out Types.VideoSource videoSource)
		{
			try
			{
				videoSource = GetVideoSource(id);
			}
			catch(KeyNotFoundException)
			{
				videoSource = null;
				return false;
			}
			return true;
		}

		public Types.VideoSource GetVideoSource(Guid id)
		{
			using(var db = NvrDatabaseContext.Get())
			{
				var entities = db.Entities;
				var strId = id.ToString();
				// Find looks the row up by its string primary key.
				var videoSource = entities.VideoSource.Find(strId);
				if(videoSource == null)
				{
					throw new KeyNotFoundException(String.Format("DBVideoSource - GetVideoSource: {0} not found.", id));
				}
				return Mapper.Map<Types.VideoSource>(videoSource);
			}
		}

		public Guid SetVideoSource(Types.VideoSource source, Guid deviceId)
		{
			using(var dbContext = NvrDatabaseContext.Get())
			{
				var entities = dbContext.Entities;
				var videoSource = Mapper.Map<VideoSource>(source);
				// The Id set here must parse as a Guid, because the return below parses it when
				// the source is new.
				SetId(videoSource, source);
				var deviceIdStr = deviceId.ToString();
				// Counted before the insert, so a device that already has sources 0, 1 and 2 gives
				// the new one SourceNum 3.
				var cameraCount = entities.VideoSource.Where(vs => vs.DeviceId == deviceIdStr).Count();
				var existingVideoSourceId = FindVideoSourceId(source.Token, deviceId);
				// A source whose token already exists for this device is left unchanged and its
				// stored id is returned; a null or empty token never matches, so such a source is
				// always inserted.
				if(existingVideoSourceId == null)
				{
					videoSource.SourceNum = cameraCount;
					videoSource.DeviceId = deviceIdStr;
					entities.updateNsave("VideoSource", videoSource);
				}
				return existingVideoSourceId ?? Guid.Parse(videoSource.Id);
			}
		}

		/// <summary>
		/// Matches on both device and token; when several rows match, the first one returned by the
		/// query wins.
		/// </summary>
		public Guid? FindVideoSourceId(string sourceToken, Guid deviceId)
		{
			using(var dbContext = NvrDatabaseContext.Get())
			{
				var entities = dbContext.Entities;
				if(!String.IsNullOrEmpty(sourceToken))
				{
					var deviceIdStr = deviceId.ToString();
					var resultVS =
						entities.VideoSource.Where(
										vs => vs.DeviceId == deviceIdStr &&
											  vs.Token == sourceToken);
					if(resultVS.Count() > 0)
					{
						return Guid.Parse(resultVS.First().Id);
					}
				}
				return null;
			}
		}

		public void DeleteVideoSources(Guid deviceId)
		{
			using(var db = NvrDatabaseContext.Get())
			{
				var entities = db.Entities;
				var strId = deviceId.ToString();
				var sources = entities.VideoSource.Where(vs => vs.DeviceId == strId);
				// Opens a transaction only when the device has rows to remove.
				if(sources.Count() > 0)
				{
					using(var transaction = db.BeginTransaction())
					{
						entities.VideoSource.RemoveRange(sources);
						entities.SaveChanges();
						transaction.Commit();
					}
				}
			}
		}

		/// <summary>
		/// Unlike GetVideoSources(Guid), the filtered result is ordered by SourceNum; the
		/// unfiltered result has no ordering.
		/// </summary>
		public Types.VideoSource[] GetVideoSourcesByDevice(Guid devToken)
		{
			using(var dbContext = NvrDatabaseContext.Get())
			{
				var entities = dbContext.Entities;
				var result = new List<Types.VideoSource>();
				IQueryable<NVR.DAL.Configuration.VideoSource> videoSource;
				if(devToken != Guid.Empty)
				{
					var strToken = devToken.ToString();
					videoSource = entities.VideoSource.Where(src => src.DeviceId == strToken).OrderBy(src => src.SourceNum);
				}
				else
				{
					videoSource = entities.VideoSource.Select(src => src);
				}
				foreach(var videoSourceEntry in videoSource)
				{
					result.Add(Mapper.Map<Types.VideoSource>(videoSourceEntry));
				}
				return result.ToArray();
			}
		}

		/// <summary>
		/// Writes nothing and ignores isSynced; it only returns the id of an existing source with
		/// the same token, or null.
		/// </summary>
		public Guid? SetDeviceComponent(Types.VideoSource deviceComponent, Guid deviceId, bool isSynced)
		{
			return FindVideoSourceId(deviceComponent.Token, deviceId);
		}

		public Types.VideoSource GetConfig(Guid configId)
		{
			throw new NotSupportedException();
		}

		public void SetConfigSyncState(Guid configId, bool IsSynced)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Only the first matching source of the device gets the new limits, and a device with no
		/// sources throws ArgumentException.
		/// </summary>
		public void SetMaxStreams(Guid deviceId, int h264, int jpeg, int mpeg4)
		{
			using(var dbContext = NvrDatabaseContext.Get())
			{
				var entities = dbContext.Entities;
				var deviceIdStr = deviceId.ToString();
				var vsQuery = entities.VideoSource.Where(vs => vs.DeviceId == deviceIdStr);
				if(!vsQuery.Any())
				{
					throw new ArgumentException("DBVideoSource - SetMaxStreams, cannot find deviceId: " + deviceId);
				}
				var videoSource = vsQuery.First();
				videoSource.MaxH264Streams = h264;
				videoSource.MaxJPEGStreams = jpeg;
				videoSource.MaxMPEG4Streams = mpeg4;

				entities.updateNsave("VideoSource", videoSource);
			}
		}

		public void UpdateGenericVideoSourceToken(Guid sourceId, string newToken)
		{
			using(var dbContext = NvrDatabaseContext.Get())
			{
				// Despite the name, this holds the source id, which is matched against the primary
				// key.
				var tokenStr = sourceId.ToString();
				var entities = dbContext.Entities;
				var vsQuery = entities.VideoSource.Where(vs => vs.Id == tokenStr);
				if(!vsQuery.Any())
				{
					throw new ArgumentException("DBVideoSource - UpdateGenericVideoSourceToken, cannot find videoSource: " + sourceId);
				}
				var videoSource = vsQuery.First();
				videoSource.Token = newToken;

				entities.updateNsave("VideoSource", videoSource);
			}
		}

		public void SetProtocolType(Guid sourceId, object protocol)
		{
			using(var dbContext = NvrDatabaseContext.Get())
			{
				var tokenStr = sourceId.ToString();
				var entities = dbContext.Entities;
				var vsQuery = entities.VideoSource.Where(vs => vs.Id == tokenStr);
				if(!vsQuery.Any())
				{
					throw new ArgumentException("DBVideoSource - SetProtocolType, cannot find videoSource: " + sourceId);
				}
				var videoSource = vsQuery.First();
				// The boxed value is unboxed to int, the same form the mapping stores for
				// ProtocolType.
				videoSource.ProtocolType = (int)protocol;

				entities.updateNsave("VideoSource", videoSource);
			}
		}

		public void Delete(Guid sourceId)
		{
			using(var db = NvrDatabaseContext.Get())
			{
				var entities = db.Entities;
				var idStr = sourceId.ToString();
				// A missing id is ignored rather than treated as an error.
				var subcam = entities.VideoSource.Where(sc => sc.Id == idStr).FirstOrDefault();
				if(subcam != null)
				{
					using(var transaction = db.BeginTransaction())
					{
						entities.deletedNsave(subcam);
						transaction.Commit();
					}
				}
			}
		}

		/// <summary>
		/// Each input object is changed in place: its protocol is reset to None, its DeviceId is
		/// set, and its SourceNum comes from its position in the array.
		/// </summary>
		public void CreateNewVideoSource(Types.VideoSource[] videoSources, Guid deviceId)
		{
			int count = 0;
			// The Select is lazy, so count only advances when AddRange enumerates it; three inputs
			// get SourceNum 0, 1 and 2.
			var videoSource = videoSources.Select(vs =>
			{
				vs.ProtocolType = Common.Net.CommunicationProtocol.None;
				vs.DeviceId = deviceId;
				vs.SourceNum = count++;

				var tmpVs = Mapper.Map<VideoSource>(vs);
				SetId(tmpVs, vs);
				return tmpVs;
			});

			using(var dbContext = NvrDatabaseContext.Get())
			{
				var entities = dbContext.Entities;
				// No token check is made here, so calling this again for the same device adds new
				// rows alongside the existing ones.
				entities.VideoSource.AddRange(videoSource);
				entities.SaveChanges();
			}
		}
	}
}
