/*
 * Answers password lookups by passing each username straight to a DBUsers instance that the
 * provider creates and keeps for its lifetime.
 */
using JALNOBEX.Common.Security;
using JALNOBEX.NVR.DAL.Configuration;

namespace JALNOBEX.NVR.Common
{
    public class UserPasswordProvider : IUserPasswordProvider
    {
        public bool TryGetPassword(string username, out string password)
        {
            return users.TryGetPassword(username, out password);
        }

        private readonly DBUsers users = new DBUsers();
    }
}
