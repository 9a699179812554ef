/*
 * Exposes NVR configuration operations: listing, saving and deleting users, reading system info,
 * and storing, reading and removing the cluster id. The constructor resolves the log, writes each
 * supported gateway model to it, links NTP status changes to maintenance notifications and starts
 * the monitor. User and system-info calls create a new data-access object per call. Cluster-id
 * calls share the one general-data store built in the constructor.
 */
namespace JALNOBEX.NVR.Configurations
{
    using System;
  using global::JALNOBEX.Common;
  using global::JALNOBEX.Log;
  using global::JALNOBEX.NVR.Common;
  using global::JALNOBEX.Common.Types.GeneralData;
  using global::JALNOBEX.Gateway.NVR;
  using global::JALNOBEX.NVR.DAL.Configuration;
  using global::JALNOBEX.Common.Types;
  using global::JALNOBEX.NVR.Types;
  using global::JALNOBEX.SyncManager;
    using System.Threading.Tasks;
    using SystemInfo = JALNOBEX.Application.SystemInfo;

    public class ConfigurationMgrEngine
  {
    readonly DBGeneralData _dbGeneralData;
    /// <summary>
    /// Starts as a no-op logger, and the constructor replaces it with the resolved "NVR.Config"
    /// log.
    /// </summary>
    readonly ILogger log = new NullLog();

    public ConfigurationMgrEngine()
    {
      log = TenantLocator.ResolveLog("NVR.Config");
      log.Write(LogLevel.Warning, "InitializeSystem ConfigurationMgrEngine");

      var supportedModels = TenantLocator.Resolve<BaseGateway>().GetSuportedModels();
      foreach (var model in supportedModels)
        log.Write(LogLevel.Warning, "[{1}] Found provider for {0} - {2}", model.Name, model.Id, model.Capabilities);

      var ntpMonitor = TenantLocator.Resolve<NtpMonitor>();
      // A running status raises the no-NTP maintenance event as Triggered, and a stopped one
      // clears it. The handler is attached before StartMonitor so that changes raised once
      // monitoring starts reach it.
      ntpMonitor.OnStatusChanged += (running) => { TenantInstance<NotificationPublisher>.Instance.NotifyMaintenanceNoNtpService(running ? EventState.Triggered : EventState.Cleared); };
      ntpMonitor.StartMonitor();

      _dbGeneralData = new DBGeneralData();
    }

    public User[] GetAllUsers()
    {
      var dbusers = new DBUsers();
      return dbusers.GetAllUsers();
    }

    public void SetUser(User user)
    {
      log.Write(LogLevel.Warning, "ConfigurationMgrEngine - SetUser, Set NVR User start");

      var dbusers = new DBUsers();           
      dbusers.SetUser(user);

      log.Write(LogLevel.Warning, "ConfigurationMgrEngine - SetUser, Set NVR User End");
    }

    public void DeletUser(string username)
    {
      var dbUsers = new DBUsers();
      dbUsers.DeleteUser(username);
    }

    public async Task<SystemInfo> GetSystemInfo()
    {
      var info = new DBSystemInfo();

      return await info.GetSystemInfo();
    }

    public Task SetClusterId(Guid id)
    {
      return _dbGeneralData.SetGuid(GeneralDataType.ClusterId, id);
    }
    /// <summary>
    /// A null result means no cluster id is stored, which DeleteClusterId uses to skip the delete.
    /// </summary>
    public  async Task<Guid?> GetClusterId()
    {
      return await   _dbGeneralData.GetGuid(GeneralDataType.ClusterId);
    }

    public async Task DeleteClusterId(Guid clusterId)
    {
      using (NvrDatabaseContext.Get())
      {
        // check if there is an id to delete
        if (!(await GetClusterId()).HasValue)
          return;

        await _dbGeneralData.DeleteGuidRow(GeneralDataType.ClusterId, clusterId);
      }
    }
  }
}
