/*
 * Publishes Start/Stop trace event pairs for device operations (adding, pre-adding, reading device
 * data, writing to the database, reloading profiles and syncing), each carrying an endpoint
 * string. Every method checks that the source is enabled before it writes. Each event names a task
 * from NVRTasks, so a Start event and its matching Stop event share one task and trace tools can
 * pair them into one operation. Callers write events through the single static Log instance.
 */
using System.Diagnostics.Tracing;

namespace JALNOBEX.NVR.Common
{
    public sealed class NVREventSource : EventSource
    {
        /// <summary>
        /// The one instance callers use. An EventSource is meant to exist once per name in a
        /// process, so code should log through this field and not construct new ones.
        /// </summary>
        public static NVREventSource Log = new NVREventSource();

        /// <summary>
        /// EventSource requires the id passed to WriteEvent to equal the id in the Event attribute
        /// above it. The same rule holds for every method below.
        /// </summary>
        [Event(20, Task = NVRTasks.AddDevice, Opcode = EventOpcode.Start)]
        public void StartAddDevice(string endPoint)
        {
            // IsEnabled skips the cost of WriteEvent when no listener is attached; in that case
            // the event is dropped.
            if (IsEnabled())
            {
                WriteEvent(20, endPoint);
            }
        }

        [Event(21, Task = NVRTasks.AddDevice, Opcode = EventOpcode.Stop)]
        public void EndAddDevice(string endPoint)
        {
            if (IsEnabled())
            {
                WriteEvent(21, endPoint);
            }
        }

        [Event(22, Task = NVRTasks.PreAddDevice, Opcode = EventOpcode.Start)]
        public void StartPreAdd(string endPoint)
        {
            if (IsEnabled())
            {
                WriteEvent(22, endPoint);
            }
        }

        [Event(23, Task = NVRTasks.PreAddDevice, Opcode = EventOpcode.Stop)]
        public void EndPreAdd(string endPoint)
        {
            if (IsEnabled())
            {
                WriteEvent(23, endPoint);
            }
        }

        [Event(24, Task = NVRTasks.GetDeviceData, Opcode = EventOpcode.Start)]
        public void StartGetDeviceData(string endPoint)
        {
            if (IsEnabled())
            {
                WriteEvent(24, endPoint);
            }
        }

        /// <summary>
        /// This Stop event uses id 31 and not 25, because ids 25 to 30 belong to the later pairs. A
        /// new event therefore needs an id that is still free, such as 32.
        /// </summary>
        [Event(31, Task = NVRTasks.GetDeviceData, Opcode = EventOpcode.Stop)]
        public void EndGetDeviceData(string endPoint)
        {
            if (IsEnabled())
            {
                WriteEvent(31, endPoint);
            }
        }

        [Event(25, Task = NVRTasks.WriteToDB, Opcode = EventOpcode.Start)]
        public void StartWriteToDB(string endPoint)
        {
            if (IsEnabled())
            {
                WriteEvent(25, endPoint);
            }
        }

        [Event(26, Task = NVRTasks.WriteToDB, Opcode = EventOpcode.Stop)]
        public void EndWriteToDB(string endPoint)
        {
            if (IsEnabled())
            {
                WriteEvent(26, endPoint);
            }
        }

        [Event(27, Task = NVRTasks.ReloadProfiles, Opcode = EventOpcode.Start)]
        public void StartReloadProfiles(string endPoint)
        {
            if (IsEnabled())
            {
                WriteEvent(27, endPoint);
            }
        }

        [Event(28, Task = NVRTasks.ReloadProfiles, Opcode = EventOpcode.Stop)]
        public void EndReloadProfiles(string endPoint)
        {
            if (IsEnabled())
            {
                WriteEvent(28, endPoint);
            }
        }

        [Event(29, Task = NVRTasks.SyncDevice, Opcode = EventOpcode.Start)]
        public void StartSyncDevice(string endPoint)
        {
            if (IsEnabled())
            {
                WriteEvent(29, endPoint);
            }
        }

        [Event(30, Task = NVRTasks.SyncDevice, Opcode = EventOpcode.Stop)]
        public void EndSyncDevice(string endPoint)
        {
            if (IsEnabled())
            {
                WriteEvent(30, endPoint);
            }
        }
    }

    /// <summary>
    /// Task values for the event pairs. Each task is used by exactly one Start event and one Stop
    /// event: AddDevice by 20 and 21, PreAddDevice by 22 and 23, GetDeviceData by 24 and 31,
    /// WriteToDB by 25 and 26, ReloadProfiles by 27 and 28, and SyncDevice by 29 and 30.
    /// </summary>
    class NVRTasks
    {
        /// <summary>
        /// The values are distinct powers of two from 32 to 1024, so a new task needs a value that
        /// no other task uses.
        /// </summary>
        public const EventTask AddDevice = (EventTask)32;
        public const EventTask PreAddDevice = (EventTask)64;
        public const EventTask GetDeviceData = (EventTask)128;
        public const EventTask WriteToDB = (EventTask)256;
        public const EventTask ReloadProfiles = (EventTask)512;
        public const EventTask SyncDevice = (EventTask)1024;
    }
}
