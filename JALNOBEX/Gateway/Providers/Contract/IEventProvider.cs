/*
 * Contract for an event source tied to one device. Initialize receives the connection channel,
 * device id, translator, publisher, starting mode and included event types. Register and
 * Unregister follow from there, and SetEventMode can change the mode later.
 */
using System;
using System.Threading.Tasks;
using JALNOBEX.Log;
using JALNOBEX.Common.Events;
using JALNOBEX.Common.Types;

namespace JALNOBEX.Gateway.Providers.Contract
{
    public interface IEventProvider
    {
        ILogger log { set; }

        EventModes EventMode { get; }

        void Initialize(IConnectionChannel connectionChannel, Guid deviceId, ISourceTranslator sourceTranlator, ConnectionData connectionData, IEventPublisher eventPublisher, EventModes eventMode, EventType[] includedTypes);

        Task Unregister(); 

        void Register();

        /// <summary>
        /// Returns an untyped object, so callers get no structure from this contract.
        /// </summary>
        object DumpStatus();
        Task SetEventMode(EventModes mode);
    }
}
