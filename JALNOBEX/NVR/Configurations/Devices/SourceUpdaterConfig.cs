using System;
using System.Linq;
using System.Threading.Tasks;
using JALNOBEX.Common;
using JALNOBEX.Gateway.NVR;
using JALNOBEX.NVR.DAL.Configuration;
using JALNOBEX.NVR.Types;
using JALNOBEX.Utilities;
using JALNOBEX.NVR.Configurations.Config;
using JALNOBEX.Gateway.NVR.Handlers;
using JALNOBEX.Recording.Manager;
using JALNOBEX.Common.Types;
using JALNOBEX.Log;

namespace JALNOBEX.NVR.Configurations.Devices
{
  public class SourceUpdaterConfig : BaseConfig
  {
    #region ctor
    /// <summary>
    /// a SourceUpdaterConfig constructor
    /// </summary>
    /// <param name="deviceId">device id</param>
    /// <param name="handler">device's api handler</param>
    /// <param name="connectionData">current connection data</param>
    public SourceUpdaterConfig(Guid deviceId, Func<Task<DeviceHandler>> handler, ConnectionData connectionData) 
      : base(deviceId, handler, connectionData)
    {

    }
    #endregion

    #region Public Methods


    /// <summary>
    /// updates a token of a generic video source in the DB
    /// </summary>
    /// <param name="sourceId">source id</param>
    /// <param name="newToken">new token</param>
    public void UpdateGenericVideoSourceToken(Guid sourceId, string newToken)
    {
      new DBVideoSource().UpdateGenericVideoSourceToken(sourceId, newToken);
      
      // Listeners are told about the token change only after the database write returns.
      InvokeOnConfigurationChange();
    }

    /// <summary>
    /// add new generic resources to device DB
    /// </summary>
    /// <param name="devInfo"> device info</param>
    /// <param name="newResources">new resources to add</param>
    /// <param name="profilesLength">existing profiles for video resources</param>
    public void AddGenericVideoResources(DeviceInfo devInfo, GenericSource[] newResources,int profilesLength)
    {
      // New profiles are numbered after the sources already stored for this device, so existing
      // rows are not overwritten.
      var genericDeviceResources = new GenericDeviceData(devInfo);
      var existingSources = new DBVideoSource().GetVideoSourcesByDevice(deviceId);
      var profilesToAdd = genericDeviceResources.InitVideo(newResources, existingSources.Length, profilesLength);
      genericDeviceResources.Profiles = profilesToAdd;
      // History is not written for these additions.
      TenantLocator.Resolve<NewDeviceDBFactory>().WriteDeviceDataToDB(devInfo.DnsEndPoint, genericDeviceResources, writingHistory: false);
    }

    /// <summary>
    /// removes a list of generic resources from device DB
    /// </summary>
    /// <param name="resourceId">the generic resource id to delete</param>
    public void RemoveGenericVideoResources(Guid resourceId)
    {
      var srcConfiguration = new DBVideoSourceConfiguration();
      var src = new DBVideoSource();

      // Configurations are deleted before the source row they point to.
      srcConfiguration.DeleteBySourceId(resourceId);
      src.Delete(resourceId);
    }

    /// <summary>
    /// add new generic resources to device DB
    /// </summary>
    /// <param name="devInfo"> device info</param>
    /// <param name="newResources">new resources to add</param>
    /// <param name="existingProfiles">existing profiles for audio resources</param>
    public void AddGenericAudioResources(DeviceInfo devInfo, GenericSource[] newResources, int existingProfiles)
    {
      // Same flow as the video case, counting existing audio sources for the device.
      var genericDeviceData = new GenericDeviceData(devInfo);
      var existingSources = new DBAudioSource().GetAudioSources(deviceId);
      var profilesToAdd = genericDeviceData.InitAudio(newResources, existingSources.Length, existingProfiles);
      genericDeviceData.Profiles = profilesToAdd;
      TenantLocator.Resolve<NewDeviceDBFactory>().WriteDeviceDataToDB(devInfo.DnsEndPoint, genericDeviceData, writingHistory: false);
    }

    /// <summary>
    /// removes a list of generic resources from device DB
    /// </summary>
    /// <param name="sourceId">the generic source id to delete</param>
    public void RemoveGenericAudioResources(Guid sourceId)
    {
      var dBaudioSource = new DBAudioSource();
      // Source configurations go before the source itself, matching the video removal order.
      dBaudioSource.DeleteConfigBySourceId(sourceId);
      dBaudioSource.DeleteSource(sourceId);
    }

    /// <summary>
    /// updates a token of a generic audio source in the DB
    /// </summary>
    /// <param name="sourceId">source id</param>
    /// <param name="newToken">new token</param>
    public void UpdateGenericAudioSourceToken(Guid sourceId, string newToken)
    {
      new DBAudioSource().UpdateGenericAudioSourceToken(sourceId, newToken);

      InvokeOnConfigurationChange();
    }

    /// <summary>
    /// updates uri of a generic profile
    /// </summary>
    /// <param name="profileId">profile id</param>
    /// <param name="uri">new uri</param>
    public void UpdateGenericProfileMediaUri(Guid profileId, string uri)
    {
      DBProfile dbProfile = new DBProfile();

      log.Write(LogLevel.DEBUG, $"ProfileConfig - UpdateGenericProfileMediaUri, profileId:{profileId} new media URI:{uri}");

      var prof = dbProfile.GetProfile(profileId);

      //save createdData
      DBDevice dbDevice = new DBDevice();
      GenericCreatedData createdData = dbDevice.GetCreateData<GenericCreatedData>(deviceId);
      if (createdData != null)
      {
        // The stored creation data is keyed by the old RTSP uri, so it must be replaced before the
        // profile row is updated, while prof still holds the old value.
        if (createdData.ReplaceUri(prof.Uris.rtspUri, uri))
        {
          dbDevice.SetCreateData(deviceId, createdData);
        }
      }

      dbProfile.UpdateGenericProfileMediaUri(profileId, uri);

      // Stream restarts run in the background so the caller does not wait on the gateway; failures
      // are only logged, never returned.
      Task.Run(() => RestartAssociatedCaptures());

      void RestartAssociatedCaptures()
      {
        try
        {
          BaseGateway gateway = TenantLocator.Resolve<BaseGateway>();
          // A stream is restarted only for a media type whose source and encoder configurations
          // are both set on the profile.
          if (prof.VideoEncoderConfiguration != null && prof.VideoSourceConfiguration != null)
          {
            gateway.RestartStream(MediaType.InVideo, profileId.ToString());
          }

          if (prof.AudioEncoderConfiguration != null && prof.AudioSourceConfiguration != null)
          {
            gateway.RestartStream(MediaType.InAudio, profileId.ToString());
          }
        }
        catch (Exception e)
        {
          log.Write(LogLevel.ERROR, $"ProfileConfig - UpdateGenericProfileMediaUri, Error restart stream profileId:{profileId} new media URI:{uri} ex:{e.Message}");
        }
      }
    }


    #endregion

    #region Private Methods

    /// <summary>
    /// deletes a profile from data base by source id
    /// </summary>
    /// <param name="sourceId">source id</param>
    /// <param name="device">device handler</param>
    private void DeleteProfileBySource(Guid sourceId, BaseDevice device)
    {
      DBProfile dBprofile = new DBProfile();
      var profile = dBprofile.GetAsProfileBySource(sourceId);

      // Active recordings on the source are removed before its profile is deleted; a null list
      // skips that step.
      var activeRecordingBySource = new DBRecording().GetActiveRecordingsBySource(sourceId);
      RecorderManager recorderManager = TenantLocator.Resolve<RecorderManager>();
     
      if (activeRecordingBySource != null)
      {
        activeRecordingBySource.ForEach(rec => {
          recorderManager.RemoveRecording(rec.Id);
        });
      }
      // profile is dereferenced without a null check, so a source with no profile throws here.
      device.ProfileConfig.DeleteDBProfile(profile.Id);
    }

    #endregion

    /// <summary>
    /// This updater only edits database rows; a device sync is not supported.
    /// </summary>
    public override Task SyncDevice()
    {
      throw new NotSupportedException();
    }

    public override Task SyncDB()
    {
      throw new NotSupportedException();
    }
  }
}
