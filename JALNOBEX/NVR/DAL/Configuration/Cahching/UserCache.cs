/*
 * Caches users by name in a concurrent dictionary that DBUsers fills when the cache is
 * constructed. Set adds or replaces a user by name, Remove drops one, and TryGetPassword and
 * GetAllUsers read from memory only.
 */
using System.Collections.Concurrent;
using System.Linq;
using JALNOBEX.Common.Types;

namespace JALNOBEX.NVR.DAL.Configuration.Cahching
{
    class UserCache
    {
        private ConcurrentDictionary<string, User> users = new ConcurrentDictionary<string, User>();

        public UserCache()
        {
            LoadAllUsersFromDb();
        }

        private void LoadAllUsersFromDb()
        {
            var dbAccess = new DBUsers();

            foreach (var res in dbAccess.GetPersistAllUsers())
            {
                // TryAdd keeps the first user when the persisted list repeats a name.
                users.TryAdd(res.Name, res);
            }
        }

        public void Set(User newUser)
        {
            User originalUser;
            if (users.TryGetValue(newUser.Name, out originalUser))
            {
                // Replaces the entry only if it still holds originalUser; otherwise the new user
                // is not stored.
                users.TryUpdate(newUser.Name, newUser, originalUser);
                return;
            }
            users.TryAdd(newUser.Name, newUser);
        }

        public void Remove(string username)
        {
            User originalUser;
            // An unknown username is ignored.
            users.TryRemove(username, out originalUser);
        }

        public bool TryGetPassword(string username, out string password)
        {
            password = null;
            // Returns before the lookup because ConcurrentDictionary throws on a null key.
            if (username == null)
                return false;

            User user;
            var ok = users.TryGetValue(username, out user);
            if (ok && user != null)
                password = user.Password;

            // True whenever the name is present, even if the stored user is null and password
            // stays null.
            return ok;
        }

        public User[] GetAllUsers()
        {
            return users.Values.ToArray();
        }
    }
}
