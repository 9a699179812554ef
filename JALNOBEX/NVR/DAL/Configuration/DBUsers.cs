/*
 * Stores NVR user accounts in the configuration database and keeps a user cache in step with it.
 * AutoMapper maps in both directions between the shared User type and the Users entity: passwords
 * are encrypted on the way in and decrypted on the way out. Reads of single passwords and of the
 * full user list go through the cache. Writes and deletes hit the database first and then update
 * or evict the matching cache entry. GetPersistAllUsers reads straight from the database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using JALNOBEX.Common.Utilities;
using JALNOBEX.NVR.DAL.Configuration.Cahching;

namespace JALNOBEX.NVR.DAL.Configuration
{
    using Common = JALNOBEX.Common;

    public class DBUsers : DB
    {
        /// <summary>
        /// Runs once, before the type is first used, so the static Mapper mappings exist before any
        /// map call in this class.
        /// </summary>
        static DBUsers()
        {
            CreateMapping();
        }

        private static void CreateMapping()
        {
            // Every map from User fixes UserLevel at 0 and blocks on GetSystemInfo().Result to
            // fill SystemId from the current system info.
            Mapper.CreateMap<Common.Types.User, JALNOBEX.NVR.DAL.Configuration.Users>()
                   .ForMember(dest => dest.Username, opt => opt.MapFrom(src => src.Name))
                    .ForMember(dest => dest.Password, opt => opt.MapFrom(src => PasswordHandler.EncryptPassword(src.Password)))
                    .ForMember(dest => dest.SystemId, opt => opt.MapFrom(src => new DBSystemInfo().GetSystemInfo().Result.Id.ToString()))
                    .ForMember(dest => dest.UserLevel, opt => opt.MapFrom(src => 0));

            Mapper.CreateMap<JALNOBEX.NVR.DAL.Configuration.Users, Common.Types.User>()
                .ForMember(dest => dest.Name, opt => opt.MapFrom(src => src.Username))
                .ForMember(dest => dest.Password, opt => opt.MapFrom(src => PasswordHandler.DecryptPassword(src.Password)));
        }

        /// <summary>
        /// Resolved from Common.TenantLocator on every access, so this class keeps no cache
        /// instance of its own.
        /// </summary>
        private UserCache userCache
        {
            get
            {
                return Common.TenantLocator.Resolve<UserCache>();
            }
        }

        public bool TryGetPassword(string username, out string password)
        {
            return this.userCache.TryGetPassword(username, out password);
        }

        /// <summary>
        /// Returns null rather than an empty array when the Users set is null or has no rows.
        /// </summary>
        internal Common.Types.User[] GetPersistAllUsers()
        {
            var result = new List<Common.Types.User>();
            using (var context = NvrDatabaseContext.Get())
            {
                var db = context.Entities;
                if (db.Users == null || !db.Users.Any())
                {
                    return null;
                }
                foreach (var user in db.Users.Select(s => s))
                {
                    result.Add(Mapper.Map<Common.Types.User>(user));
                }

                return result.ToArray();
            }
        }
        public Common.Types.User[] GetAllUsers()
        {
            return userCache.GetAllUsers();
        }

        public void SetUser(Common.Types.User user)
        {
            using (var context = NvrDatabaseContext.Get())
            {
                var db = context.Entities;
                // Matches by username, so saving a User whose name already exists reuses that
                // row's Id.
                var UserDB = db.Users.Where(u => u.Username == user.Name).FirstOrDefault();
                if (UserDB != null)
                {
                    user.Id = Guid.Parse(UserDB.Id);
                }

                // These are read before the mapping replaces UserDB, because the mapping sets
                // UserLevel to 0 and does not keep the stored IsFixed.
                var intIsFixed = UserDB?.IsFixed;
                var intUserLevel = UserDB?.UserLevel;
                // create or update User entity 
                UserDB = Mapper.Map<JALNOBEX.NVR.DAL.Configuration.Users>(user);
                //Preserve prev values from database
                UserDB.IsFixed = intIsFixed;
                if (intUserLevel != null)
                {
                    UserDB.UserLevel = intUserLevel.Value;
                }
                SetId(UserDB, user);
                // Copies the entity's final Id back onto the caller's object, so both the caller
                // and the cache hold the saved Id.
                user.Id = Guid.Parse(UserDB.Id);
                db.updateNsave("Users", UserDB);
                //Update cache

                userCache.Set(user);
            }
        }

        public void DeleteUser(string username)
        {
            using (var context = NvrDatabaseContext.Get())
            {
                var db = context.Entities;
                var user = db.Users.Where(u => u.Username == username).FirstOrDefault();
                if (user != null)
                {
                    // Only rows whose IsFixed is null or false are deleted. An unknown username or
                    // a fixed user is left untouched, and the cache is not changed.
                    if (!user.IsFixed.HasValue || user.IsFixed.Value != true)
                    {
                        db.deletedNsave(user);
                        userCache.Remove(username);
                    }
                }
            }
        }
    }
}
