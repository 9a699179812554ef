using System;
using System.ServiceModel;

namespace JALNOBEX.Common.Types
{
    /// <summary>
    /// Defines connection data for connecting to a device.
    /// </summary>
    public class ConnectionData
    {
        #region private fields

        /// <summary>
        /// The default time out value.
        /// </summary>
        private const int DefaultTimeOut = 60;

        /// <summary>
        /// The preferred version.
        /// </summary>
        private ServiceVersion preferedVersion = ServiceVersion.ProfileT;

        #endregion

        #region events

        /// <summary>
        /// Defines an event that is thrown when the version is changed.
        /// </summary>
        public event Action<ServiceVersion> PreferedVersionChanged;

        /// <summary>
        /// Defines an event that is thrown when the enpoint is changed.
        /// </summary>
        public event EventHandler<EndPointChangedEventArgs> EndPointChanged;

        /// <summary>
        /// Defines an event that is thrown when the password is changed.
        /// </summary>
        public event Action passwordChanged;

        #endregion

        #region public properties

        /// <summary>
        /// Gets the time delta.
        /// </summary>
        /// <value>
        /// The time delta. It is difference between client and device time
        /// </value>
        public TimeSpan TimeDelta { get; set; }

        /// <summary>
        /// Gets or sets the time out.
        /// </summary>
        /// <value>
        /// The time out.
        /// </value>
        public TimeSpan TimeOut { get; set; }

        /// <summary>
        /// Gets the end point.
        /// </summary>
        /// <value>
        /// The end point.
        /// </value>
        public EndPoint EndPoint { get; private set; }

        /// <summary>
        /// Gets the username.
        /// </summary>
        /// <value>
        /// The username.
        /// </value>
        public string Username { get; private set; }

        /// <summary>
        /// Gets the password.
        /// </summary>
        /// <value>
        /// The password.
        /// </value>
        public string Password { get; private set; }

        /// <summary>
        /// Gets or sets the preferred version of the service to use if the wsdl allows
        /// </summary>
        /// <value>
        /// The preferred service version.
        /// </value>
        public ServiceVersion PreferredServiceVersion
        {
            get => preferedVersion;
            set
            {
                // Event fires only on a real change, so setting the same value twice raises
                // nothing.
                if (preferedVersion != value)
                {
                    preferedVersion = value;
                    // Handlers get the new value, read after the field has been updated.
                    PreferedVersionChanged?.Invoke(preferedVersion);
                }
            }
        }

        /// <summary>
        /// Gets whether ws security is used for authentication (username and password are not empty).
        /// </summary>
        /// <value>
        /// Whether ws securitiy is used.
        /// </value>
        public bool IsWsSecurityUsed
        {
            get
            {
                // WS-Security is used only when both username and password are non-empty; one
                // missing turns it off.
                if (string.IsNullOrEmpty(this.Username) || string.IsNullOrEmpty(this.Password))
                {
                    return false;
                }

                return true;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionData"/> class.
        /// </summary>
        public ConnectionData()
        {
            // Zero delta means client and device clocks are taken as equal until measured
            // otherwise.
            this.TimeDelta = TimeSpan.Zero;
            // Default timeout is 60 seconds.
            this.TimeOut = TimeSpan.FromSeconds(DefaultTimeOut);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionData"/> class.
        /// </summary>
        /// <param name="endPoint">The end point.</param>
        /// <param name="username">The username.</param>
        /// <param name="pass">The pass.</param>
        public ConnectionData(EndPoint endPoint, string username, string pass)
            : this()
        {
            // A new EndPoint is built so later changes to the caller's object do not reach this
            // instance; a null endPoint throws here.
            this.EndPoint = new EndPoint { Host = endPoint.Host, Port = endPoint.Port, Secured = endPoint.Secured };
            this.Username = username;
            this.Password = pass;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionData"/> class.
        /// </summary>
        /// <param name="endPoint">The end point.</param>
        /// <param name="username">The username.</param>
        /// <param name="pass">The pass.</param>
        /// <param name="preferredServiceVersion">The preferred service version to use.</param>
        public ConnectionData(EndPoint endPoint, string username, string pass, ServiceVersion preferredServiceVersion)
            : this(endPoint, username, pass)
        {
            // Goes through the property setter, so PreferedVersionChanged is raised, but no
            // handler can be attached yet.
            this.PreferredServiceVersion = preferredServiceVersion;
        }

        #endregion

        #region public methods

        /// <summary>
        /// Gets the endpoint address.
        /// </summary>
        /// <param name="uri">The uri.</param>
        /// <returns>Returns new endpoint address.</returns>
        /// <exception cref="System.ArgumentNullException">If the uri param is null.</exception>
        public EndpointAddress GetEndpointAddress(string uri)
        {
            // Empty strings are rejected too, though the exception type names only null.
            if (string.IsNullOrEmpty(uri))
            {
                throw new ArgumentNullException("uri", string.Format("{0} - {1}, Error uri is null", "ConnectionData", "GetEndpointAddress"));
            }

            // Keeps the path and query of the given uri but replaces host, port and scheme with
            // this endpoint's; a Secured endpoint gives https.
            var builder = new UriBuilder(uri) { Host = this.EndPoint.Host, Port = this.EndPoint.Port, Scheme = this.EndPoint.Secured ? "https" : "http" };
            return new EndpointAddress(builder.Uri);
        }

        internal void UpdateHost(string host, int port, bool secured)
        {
            // A missing endpoint always counts as a change, so the first update sets it and raises
            // the event.
            if (EndPoint == null || !string.Equals(EndPoint.Host, host) || EndPoint.Port != port || EndPoint.Secured != secured)
            {
                var old = EndPoint;
                // A fresh EndPoint replaces the old one, so the old reference passed to handlers
                // stays unchanged.
                EndPoint = new EndPoint { Host = host, Port = port, Secured = secured };
                this.EndPointChanged?.Invoke(this, new EndPointChangedEventArgs(old, EndPoint));
            }
        }

        public void UpdateCredentials(string userName, string pass)
        {
            // Nothing happens when both values are unchanged; changing only one still updates both
            // and raises the event.
            if (string.Equals(userName, this.Username) && string.Equals(this.Password, pass))
            {
                return;
            }
            this.Username = userName;
            this.Password = pass;
            this.passwordChanged?.Invoke();
        }

        #endregion
    }
}
