/*
 * Supplies the connection-search steps of ConnectionOracle for the device whose id is serverId,
 * reading candidate endpoints and credentials from that device's stored create data. The
 * default-password check and the operational check each open a short-lived device handler through
 * the resolved gateway and dispose of it in a finally block. Address clashes are checked against
 * every stored device except this one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using JALNOBEX.Common;
using JALNOBEX.Common.Types;
using JALNOBEX.Gateway.NVR;
using JALNOBEX.Gateway.NVR.Handlers;
using JALNOBEX.Log;
using JALNOBEX.NVR.DAL.Configuration;
using JALNOBEX.NVR.Types;
using JALNOBEX.SyncManager;

namespace JALNOBEX.NVR.Configurations.Devices
{
  class OnvifDeviceOracle : ConnectionOracle
  {
    private readonly DBDevice dbDevice = new DBDevice();
    private OnvifOperationalChecker onvifOperationalChecker;
    private readonly Guid providerId;

    public OnvifDeviceOracle(ConnectionDataUpdater connectionDataUpdater, Guid providerId, OnvifOperationalChecker onvifOperationalChecker, Guid serverId) 
      : base(connectionDataUpdater, serverId)
    {
      this.providerId = providerId;
      this.onvifOperationalChecker = onvifOperationalChecker;
    }

    protected override async Task<Credentials> CheckIfDefaultPassword(ConnectionData connectionData)
    {
      var createdData = dbDevice.GetCreateData<OnvifCreatedData>(serverId);
      // With no stored create data, or no default password in it, there is nothing to try, so null
      // is returned.
      if (string.IsNullOrEmpty(createdData?.DefaultPassword))
      {
        return null;
      }

      DeviceHandler handler = null;
      try
      {
        // The handler is opened with an empty user name and password, so only the endpoint is
        // taken from connectionData.
        handler = await TenantLocator.Resolve<BaseGateway>().CreateDeviceHandler(new ConnectionData(connectionData.EndPoint, "", ""), providerId);
        return await DefaultPasswordManager.CheckAndSetDefaultPassword(connectionData, createdData.DefaultPassword, handler, log);
      }
      catch (Exception e)
      {
        // Failures are logged and swallowed, so the method falls through to the null return.
        log.Warn($"OnvifDeviceOracle - CheckIfDefaultPassword, Error host:{connectionData.EndPoint} ex:{e.Message}");
      }
      finally
      {
        handler?.Dispose();
      }

      return null;
    }

    protected override Task<IEnumerable<Credentials>> GetPossibleCredentials()
    {
      return System.Threading.Tasks.Task.FromResult<IEnumerable<Credentials>>(dbDevice.GetCreateData<OnvifCreatedData>(serverId)?.DeviceCredentials);
    }

    protected override Task<EndPoint[]> GetPossibleEndPoints()
    {
      return System.Threading.Tasks.Task.FromResult(dbDevice.GetCreateData<OnvifCreatedData>(serverId)?.PossibleEndPoints);
    }

    protected override Task<bool> IsAddressExist(string host, int port)
    {
      var devices = dbDevice.GetDevices();

      // Excluding serverId lets the device keep its own host and port without being reported as a
      // clash.
      return Task.FromResult(devices.Any(x => x.Host == host && x.Port == port && x.Id != serverId));
    }

    protected override async Task CheckOperational(ConnectionData conData)
    {
      DeviceHandler handler = null;
      try
      {
        handler = await TenantLocator.Resolve<BaseGateway>().CreateDeviceHandler(conData, providerId);
        // Unlike CheckIfDefaultPassword, exceptions here reach the caller once the handler is
        // disposed.
        await onvifOperationalChecker.CheckIsOperational(handler, true, log);
      }
      finally
      {
        handler?.Dispose();
      }
    }
  }
}
