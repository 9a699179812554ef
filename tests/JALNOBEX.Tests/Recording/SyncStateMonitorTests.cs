using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using JALNOBEX.Common.Errors;
using JALNOBEX.Common.Types;
using JALNOBEX.SyncManager;
using JALNOBEX.WCF.Common;
using Xunit;

namespace JALNOBEX.Tests.Recording
{
    /// <summary>
    /// The sync manager's state changes: what StateMonitor makes of the connection checks a
    /// ConnectionMonitor reports.
    /// </summary>
    public class SyncStateMonitorTests
    {
        /// <summary>
        /// A monitor whose checks fail with the queued exceptions, in order, then pass.
        /// </summary>
        private class ScriptedMonitor : ConnectionMonitor
        {
            public readonly Queue<Exception> Failures = new Queue<Exception>();

            public ScriptedMonitor() : base(new ConnectionData(new EndPoint { Host = "127.0.0.1", Port = 80 }, "admin", "pass"))
            {
            }

            protected override Task CheckIsOperational(bool forceCheckOperational)
            {
                if (this.Failures.Count > 0)
                    throw this.Failures.Dequeue();
                return Task.CompletedTask;
            }
        }

        private readonly ScriptedMonitor monitor = new ScriptedMonitor();
        private readonly DeviceState deviceState = new DeviceState(Guid.NewGuid());
        private int syncs;

        private StateMonitor CreateStateMonitor(SyncMode mode = SyncMode.Single, Func<Task> sync = null)
        {
            return new StateMonitor(this.monitor, this.deviceState, ErrorCodes.DeviceUnauthorized,
                sync ?? (() => { this.syncs++; return Task.CompletedTask; }), new ErrorCodes[0], mode);
        }

        [Fact]
        public async Task AnUnreachableDeviceGoesOfflineAndIsSyncedAndReadyWhenItAnswersAgain()
        {
            this.CreateStateMonitor();
            this.monitor.Failures.Enqueue(new OperationFaultException("no answer", ErrorCodes.DeviceNotResponding));

            await this.monitor.Check(false);
            Assert.Equal(DeviceStates.Offline, this.deviceState.State);
            Assert.Equal(0, this.syncs);

            await this.monitor.Check(false);
            Assert.Equal(1, this.syncs);
            Assert.True(this.deviceState.IsReady());
            Assert.Empty(this.deviceState.Errors);
        }

        [Fact]
        public async Task ASoapNotAuthorizedAnswerIsReportedAsTheMonitorsUnauthorizedError()
        {
            this.CreateStateMonitor();
            this.monitor.Failures.Enqueue(new OperationFaultException("denied", ErrorCodes.NotAuthorized));

            await this.monitor.Check(false);

            Assert.Equal(DeviceStates.Syncing, this.deviceState.State);
            Assert.Equal(new[] { ErrorCodes.DeviceUnauthorized }, this.deviceState.Errors);
            Assert.Equal(0, this.syncs);
        }

        [Fact]
        public async Task AFailedSyncLeavesTheDeviceSyncingWithACommunicationError()
        {
            this.CreateStateMonitor(sync: () => { throw new InvalidOperationException("sync failed"); });

            await this.monitor.Check(false);

            Assert.Equal(DeviceStates.Syncing, this.deviceState.State);
            Assert.Contains(ErrorCodes.CommunicationFailure, this.deviceState.Errors);
            Assert.False(this.deviceState.IsReady());
        }

        [Theory]
        [InlineData(SyncMode.Single, 1)]
        [InlineData(SyncMode.Continuous, 3)]
        public async Task RepeatedOperationalReportsSyncOnceOrEveryTimeByMode(SyncMode mode, int expectedSyncs)
        {
            this.CreateStateMonitor(mode);

            await this.monitor.Check(false);
            await this.monitor.Check(false);
            await this.monitor.Check(false);

            Assert.Equal(expectedSyncs, this.syncs);
            Assert.True(this.deviceState.IsReady());
        }
    }
}
