/*
 * Keys of general-data records in three groups: 2, 100 to 105, and 1000 to 1004. Any other number
 * has no name.
 */
namespace JALNOBEX.Common.Types.GeneralData
{
    public enum GeneralDataType
    {
        EmailServer = 2,
        Backup = 100,
        RegistrationInfo = 101,
        PasswordRecovery = 102,
        System = 103,
        OperationalDB = 104,
        DefaultPassword = 105,
        MaxRetention = 1000,
        LastKnownUpTime = 1001,
        EstimatedRetention = 1002,
        SyncDevices = 1003,
        ClusterId = 1004
    }
}
