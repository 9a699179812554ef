/*
 * Reads and writes camera imaging settings for a device's video sources: each call looks up the
 * video source record in the database by id to get its token, then calls the device provider with
 * that token. Imaging options come from the database repository rather than the device. The
 * auto-mode and iris methods do a read-modify-write, fetching current settings, filling in missing
 * Focus or Exposure sections and writing back through SetImagingSettings. The constructor
 * subscribes a handler that turns dispatched focus moves into provider FocusMove or FocusStop
 * calls, and both sync overrides return completed tasks without work.
 */
using System;
using System.Threading.Tasks;
using JALNOBEX.Common;
using JALNOBEX.Common.Dispatch;
using JALNOBEX.Common.Types;
using JALNOBEX.Common.Types.Options;
using JALNOBEX.Gateway.NVR.Handlers;
using JALNOBEX.Gateway.Providers.Contract;
using JALNOBEX.Log;
using JALNOBEX.NVR.Common;
using JALNOBEX.NVR.DAL.Configuration;
using JALNOBEX.NVR.Types;
using JALNOBEX.WCF.Common;
using FocusConfiguration = JALNOBEX.Common.Types.FocusConfiguration;
using VideoSource = JALNOBEX.NVR.Types.VideoSource;

namespace JALNOBEX.NVR.Configurations
{
    public class ImageConfig : BaseConfig
    {
        /// <summary>
        /// Focus moves go through a keyed dispatcher, with the device handler as key, and are sent
        /// from its callback; imaging writes are sent directly by SetImagingSettings.
        /// </summary>
        private AsyncKeyValueAsyncDispatcher<DeviceHandler, FocusMove> focusDispatcher =
            new AsyncKeyValueAsyncDispatcher<DeviceHandler, FocusMove>();

        private NotificationPublisher notificationPublisher = new NotificationPublisher();

        /// <summary>
        /// Subscribes the focus dispatch handler once here; each instance holds its own dispatcher.
        /// </summary>
        internal ImageConfig(Guid deviceId, Func<Task<DeviceHandler>> getHandler, ConnectionData connectionData): base(deviceId, getHandler, connectionData)
        {
           
            // log is assigned here, before any method runs, so every log call below writes through
            // this resolved logger.
            this.log = TenantLocator.ResolveLog("NVR.Config.Image");
           
            focusDispatcher.onDispatch += FocusDispatcher_onDispatch;
            
        }

    

        /// <summary>
        /// Move forwards the whole FocusMove along with its video source token, while Stop sends
        /// only the token. Any other command type throws ArgumentOutOfRangeException without
        /// contacting the device.
        /// </summary>
        private async Task FocusDispatcher_onDispatch(DeviceHandler deviceHandler, FocusMove focusMove)
         {
             switch (focusMove.CommandType)
             {
                 case FocusCommanType.Move:
                     await deviceHandler.DeviceProvider.FocusMove(focusMove.VideoSourceToken, focusMove);
                     break;
                 case FocusCommanType.Stop:
                     await deviceHandler.DeviceProvider.FocusStop(focusMove.VideoSourceToken);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
             }
         }


        /// <summary>
        /// Throws ArgumentException when no record exists, so callers never get null and no device
        /// call is made for an unknown id.
        /// </summary>
        public VideoSource GetVideoSource(Guid videoSourceId)
        {
            var devSrc = new DBVideoSource().GetVideoSource(videoSourceId);
            if (devSrc == null)
            {
                throw new ArgumentException(
                    "ImageConfig - GetVideoSource, Error cannot find VideoSource in DB sourceId:" + videoSourceId);
            }

            return devSrc;
        }


        /// <summary>
        /// The database lookup and the device call both run on every read; each exception is logged
        /// by kind and rethrown unchanged, including the ArgumentException for an unknown source
        /// id.
        /// </summary>
        public async Task<ImagingSettings> GetImagingSettings(Guid videoSourceId)
        {
            try
            {
                log.Write(LogLevel.VERBOSE, "ConfigurationMgrEngine - GetImagingSettings device = {0}", this.deviceId);

                var devSrc = GetVideoSource(videoSourceId);

                return await (await GetDeviceProvider()).GetImagingSettings(devSrc.Token);
            }
            catch (OperationFaultException)
            {
                log.Write(LogLevel.ERROR, "GetImagingSettings on videoSourceId {0} - Failed", videoSourceId);
                throw;
            }
            catch (NotSupportedException ex)
            {
                log.Write(LogLevel.ERROR, "GetImagingSettings [NotSupported] {0}", ex.Message);
                throw;
            }
            catch (Exception ex)
            {
                log.Write(ex);
                throw;
            }
        }

        /// <summary>
        /// Reads only the stored options for this device and source; the device is not contacted.
        /// </summary>
        public ImagingOptions GetImagingOptions(Guid videoSourceId)
        {
            try
            {
                log.Write(LogLevel.VERBOSE, "ConfigurationMgrEngine - GetImagingOptions device = {0}", this.deviceId);

                var repository = new DBDeviceOptions();
                return repository.GetImagingOptions(this.deviceId, videoSourceId);
            }
            catch (OperationFaultException)
            {
                log.Write(LogLevel.ERROR, "GetImagingOptions on videoSourceId {0} - Failed", videoSourceId);
                throw;
            }
            catch (Exception ex)
            {
                log.Write(ex);
                throw;
            }
        }

        /// <summary>
        /// An OperationFaultException from the device is replaced by a ConfigurationException with
        /// a fixed message and no inner exception; other exceptions pass through after logging.
        /// </summary>
        public async Task SetImagingSettings(Guid videoSourceId, ImagingSettings settings)
        {
            try
            {
                log.Write(LogLevel.VERBOSE, "ConfigurationMgrEngine - SetImagingSettings device = {0}", this.deviceId);

                var devSrc = GetVideoSource(videoSourceId);

                // The caller's settings object is changed in place so its token matches the stored
                // video source.
                settings.VideoSourceToken = devSrc.Token;

                // Sent once and awaited, so a device fault reaches the caller.
                await (await GetDeviceProvider()).SetImagingSettings(devSrc.Token, settings);
            }
            catch (OperationFaultException)
            {
                log.Write(LogLevel.ERROR, "SetImagingSettings on videoSourceId {0} - Failed", videoSourceId);
                throw new ConfigurationException("SetImagingSettings - Failed, ComunicationFaultException");
            }
            catch (Exception ex)
            {
                log.Write(ex);
                throw;
            }
        }

        /// <summary>
        /// Current settings are fetched from the device, missing Focus or Exposure sections are
        /// created, and only the two mode fields change, so other fields keep what the device
        /// returned. A failure while reading stops the method before anything is written.
        /// </summary>
        public async Task SetImagingAutoMode(Guid sourceId, AutoFocusMode focusMode, ExposureMode irisMode)
        {
            var imagingSettings = await GetImagingSettings(sourceId);
            if (imagingSettings == null)
            {
                imagingSettings = new ImagingSettings();
            }
            if (imagingSettings.Focus != null)
            {
                imagingSettings.Focus.AutoFocusMode = focusMode;
            }
            else
            {
                imagingSettings.Focus = new FocusConfiguration
                {
                    AutoFocusMode = focusMode
                };
            }
            if (imagingSettings.Exposure != null)
            {
                imagingSettings.Exposure.Mode = irisMode;
            }
            else
            {
                imagingSettings.Exposure = new Exposure
                {
                    Mode = irisMode
                };
            }
            await SetImagingSettings(sourceId, imagingSettings);
        }

        /// <summary>
        /// Same read-modify-write as SetImagingAutoMode; in both branches the exposure mode is set
        /// to MANUAL together with the new iris value.
        /// </summary>
        public async Task IrisSetAbsolutePosition(Guid videoSourceId, float irisVal)
        {
            var imgSet = await GetImagingSettings(videoSourceId);
            if (imgSet == null)
            {
                imgSet = new ImagingSettings();
            }
            if (imgSet.Exposure != null)
            {
                imgSet.Exposure.Iris = irisVal;
                imgSet.Exposure.Mode = ExposureMode.MANUAL;
            }
            else
            {
                imgSet.Exposure = new Exposure
                {
                    Iris = irisVal,
                    Mode = ExposureMode.MANUAL
                };
            }
            await SetImagingSettings(videoSourceId, imgSet);
        }

        public Task FocusMove(Guid videoSourceId, FocusContinuesCommand command)
        {
            log.Write(LogLevel.VERBOSE, "ConfigurationMgrEngine - FocusMove deviceId = {0}", deviceId);
            var src = new DBVideoSource().GetVideoSource(videoSourceId);
            return Task.FromResult(0);
        }

        public Task FocusStop(Guid videoSourceId)
        {
            log.Write(LogLevel.VERBOSE, "ConfigurationMgrEngine - FocusStop deviceId = {0}", deviceId);
            var src = new DBVideoSource();
            return Task.FromResult(0);

        }


        /// <summary>
        /// Imaging has nothing to reconcile, so both sync entry points return an already completed
        /// task.
        /// </summary>
        public override Task SyncDevice()
        {
            return Task.FromResult<object>(null);
        }

        public override Task SyncDB()
        {
            return Task.FromResult<object>(null);
        }
    }
}
