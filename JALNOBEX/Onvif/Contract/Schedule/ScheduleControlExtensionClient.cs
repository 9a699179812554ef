/*
 * Typed proxy for the schedule control extension, forwarding each call to the ClientBase channel
 * for ScheduleControlExtensionContract. Only SyncSchedulesAsync returns a task. Create, Update,
 * Delete, Get and GetAll are synchronous, so they block the caller until the channel call returns
 * and throw channel faults directly.
 */
namespace JALNOBEX.Onvif.Contract.Schedule
{
    using System;
    using System.CodeDom.Compiler;
    using System.IO;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Description;
    using System.Threading.Tasks;
    using JALNOBEX.Scheduling;
    
    public class ScheduleControlExtensionClient : System.ServiceModel.ClientBase<ScheduleControlExtensionContract>, ScheduleControlExtensionContract {
        
        /// <summary>
        /// Reads the contract's default endpoint from configuration. The other overloads pick a
        /// named configuration, an address, or a binding.
        /// </summary>
        public ScheduleControlExtensionClient() {
        }
        
        public ScheduleControlExtensionClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ScheduleControlExtensionClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ScheduleControlExtensionClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ScheduleControlExtensionClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <summary>
        /// Returns whatever string the service sends back for the new schedule.
        /// </summary>
        public string Create(JALNOBEX.Scheduling.Schedule schedule) {
            return base.Channel.Create(schedule);
        }
        
        /// <summary>
        /// Sends the whole array in one call and returns the channel's task without awaiting it.
        /// </summary>
        public System.Threading.Tasks.Task SyncSchedulesAsync(JALNOBEX.Scheduling.Schedule[] schedules) {
            return base.Channel.SyncSchedulesAsync(schedules);
        }
        
        public void Update(JALNOBEX.Scheduling.Schedule schedule) {
            base.Channel.Update(schedule);
        }

        public void Delete(System.Guid id) {
            base.Channel.Delete(id);
        }

        public JALNOBEX.Scheduling.Schedule Get(System.Guid id) {
            return base.Channel.Get(id);
        }
        
        public JALNOBEX.Scheduling.Schedule[] GetAll() {
            return base.Channel.GetAll();
        }
    }
}
