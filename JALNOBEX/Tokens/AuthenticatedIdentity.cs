using System;
using System.Security.Principal;

namespace JALNOBEX.Tokens
{
    /// <summary>
    /// The identity of a user authenticated by token: the user name and the role ids.
    /// </summary>
    public class AuthenticatedIdentity : IIdentity
    {
        public AuthenticatedIdentity(string name, Guid[] roles)
        {
            Name = name;
            Roles = roles ?? new Guid[0];
        }

        public string Name { get; private set; }

        public Guid[] Roles { get; private set; }

        public string AuthenticationType
        {
            get { return "Token"; }
        }

        public bool IsAuthenticated
        {
            get { return true; }
        }
    }
}
