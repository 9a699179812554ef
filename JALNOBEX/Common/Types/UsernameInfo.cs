using System;

namespace JALNOBEX.Common.Types
{
    /// <summary>
    /// Class holding an user name and a password
    /// </summary>
    public class UsernameInfo
    {
        /// <summary>
        /// Values are read on each access, so later changes to the connection data show through.
        /// </summary>
        private ConnectionData connectionData;

        /// <summary>
        /// cData is not checked; a null value makes every property getter throw.
        /// </summary>
        public UsernameInfo(JALNOBEX.Common.Types.ConnectionData cData)
        {
            this.connectionData = cData;
        }

        /// <summary>
        /// Gets the username.
        /// </summary>
        /// <value>The username.</value>
        public string Username
        {
            get
            {
                // Null becomes an empty string so callers can pass the value on without null
                // checks.
                return this.connectionData.Username ?? "";
            }
        }

        /// <summary>
        /// Gets the password.
        /// </summary>
        /// <value>The password.</value>
        public string Password
        {
            get
            {
                // Null becomes an empty string, as for Username.
                return this.connectionData.Password ?? "";
            }
        }

        /// <summary>
        /// Time difference between client and remote system.
        /// </summary>
        public TimeSpan TimeDelta => this.connectionData.TimeDelta;
    }
}
