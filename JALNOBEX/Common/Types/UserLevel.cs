namespace JALNOBEX.Common.Types
{
    /// <summary>
    /// Unknown is 0 and is the default.
    /// </summary>
    public enum UserLevel
    {
        Unknown = 0,
        Anonymous = 1,
        Administrator = 2,
        Operator = 3,
        User = 4,
        Extended = 5,
        /// <summary>
        /// Accounts local to the recording server, which the ONVIF provider maps to device levels.
        /// </summary>
        LocalOperator = 6,
        LocalSuperAdministrator = 7
    }
}
