/*
 * One user account of a system, with a username, a password, a numeric user level and an optional
 * IsFixed flag, linked by SystemId.
 */
using System;

namespace JALNOBEX.NVR.DAL.Configuration
{
    public class Users
    {
        public string Id { get; set; }
        public string SystemId { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public long UserLevel { get; set; }
        public Nullable<bool> IsFixed { get; set; }
    
        public virtual SystemInfo SystemInfo { get; set; }
    }
}
