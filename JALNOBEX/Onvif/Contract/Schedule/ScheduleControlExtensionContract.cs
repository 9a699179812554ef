/*
 * Declares a vendor schedule SOAP service. It creates, updates, fetches one or all, deletes by
 * Guid, and sends a whole Schedule array through SyncSchedulesAsync. That call returns a Task,
 * which makes it a task-based asynchronous operation in WCF.
 */
namespace JALNOBEX.Onvif.Contract.Schedule
{
    using System.ServiceModel;
    using System.Threading.Tasks;
    using JALNOBEX.Scheduling;

    /// <summary>
    /// Registering Schedule as a known type at contract level applies it to every operation. With
    /// no XmlSerializerFormat, the contract uses WCF's default data contract serializer.
    /// </summary>
    [JALNOBEX.WCF.Common.Dispatch.DispatchBySoapBodyAttribute]
    [ServiceKnownType(typeof(Schedule))]
    [ServiceContractAttribute(ConfigurationName="IScheduleControlService", Namespace="http://www.nvr-vendor.example/ver1/Schedule/wsdl")]
    public interface ScheduleControlExtensionContract
    {
        /// <summary>
        /// Create returns its id as a string, but Delete and Get take a Guid, so the string has to
        /// be converted before those calls.
        /// </summary>
        [OperationContractAttribute(Action="http://www.nvr-vendor.example/ver1/Schedule/wsdl/Create", ReplyAction="ScheduleId")]
        [return: MessageParameter(Name="schedule")]
        string Create(Schedule schedule);

        [OperationContractAttribute(Action="http://www.nvr-vendor.example/ver1/Schedule/wsdl/SyncSchedulesAsync", ReplyAction="")]
        [return: MessageParameter(Name="schedules")]
        Task SyncSchedulesAsync(Schedule[] schedules);

        [OperationContractAttribute(Action="http://www.nvr-vendor.example/ver1/Schedule/wsdl/Update", ReplyAction="")]
        void Update(Schedule schedule);
        
        [OperationContractAttribute(Action="http://www.nvr-vendor.example/ver1/Schedule/wsdl/Delete", ReplyAction="")]
        void Delete(System.Guid id);
        
        [OperationContractAttribute(Action="http://www.nvr-vendor.example/ver1/Schedule/wsdl/Get", ReplyAction="Schedule")]
        Schedule Get(System.Guid id);
        
        [OperationContractAttribute(Action="http://www.nvr-vendor.example/ver1/Schedule/wsdl/GetAll", ReplyAction="Schedules")]
        Schedule[] GetAll();
    }
}
