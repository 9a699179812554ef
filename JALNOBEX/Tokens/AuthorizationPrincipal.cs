using System;
using System.Linq;
using System.Security.Principal;
using System.Threading;

namespace JALNOBEX.Tokens
{
    /// <summary>
    /// The principal of the current thread when it acts for a token: the identity and the token
    /// itself. A role is given as the text of a role id.
    /// </summary>
    public class AuthorizationPrincipal : IPrincipal
    {
        public AuthorizationPrincipal(IIdentity identity, Token token)
        {
            Identity = identity;
            Token = token;
        }

        public IIdentity Identity { get; private set; }

        public Token Token { get; private set; }

        /// <summary>
        /// The principal set on the current thread, or null when it is not a token principal.
        /// </summary>
        public static AuthorizationPrincipal Current
        {
            get { return Thread.CurrentPrincipal as AuthorizationPrincipal; }
        }

        public bool IsInRole(string role)
        {
            Guid roleId;
            return Token != null && Guid.TryParse(role, out roleId) && Token.AuthorizationRoles.Contains(roleId);
        }
    }
}
