using System;
using System.Threading.Tasks;
using JALNOBEX.Common.Types;

namespace JALNOBEX.SyncManager
{
    /// <summary>
    /// Changes a server's address or credentials: checks the new address, stores the change, and
    /// applies it to the live connection data so the connections using it follow.
    /// </summary>
    public abstract class ConnectionDataUpdater
    {
        protected readonly ConnectionData connectionData;

        public Guid ServerId { get; private set; }

        protected ConnectionDataUpdater(ConnectionData connectionData, Guid serverId)
        {
            this.connectionData = connectionData;
            this.ServerId = serverId;
        }

        public abstract Task ValidateDuplicateAddress(string host, int port);

        protected abstract Task UpdateServerEndPoint(string host, int port, bool secured);

        protected abstract Task UpdateDBServerCredentials(Credentials credentials, bool userOperation);

        /// <summary>
        /// Stores the new address; with dispatch the live connection data takes it too, which
        /// raises its EndPointChanged event.
        /// </summary>
        public async Task UpdateServerEndPoint(bool secured, string host, int port, bool dispatch)
        {
            await this.ValidateDuplicateAddress(host, port);
            await this.UpdateServerEndPoint(host, port, secured);

            if (dispatch)
                this.connectionData.UpdateHost(host, port, secured);
        }

        /// <summary>
        /// Stores the new credentials, then gives them to the live connection data.
        /// </summary>
        public async Task UpdateServerCredentials(Credentials credentials, bool userOperation)
        {
            await this.UpdateDBServerCredentials(credentials, userOperation);
            this.connectionData.UpdateCredentials(credentials.Username, credentials.Password);
        }
    }
}
