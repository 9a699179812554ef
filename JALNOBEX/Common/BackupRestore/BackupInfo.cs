/*
 * Backup result holding an error code, message and server type; the generic subclass adds a typed
 * record.
 */
using JALNOBEX.Common.Types;

namespace JALNOBEX.Common.BackupRestore
{
    public class BackupInfo<T> : BackupInfo
    {
        public T Record { get; set; }
    }

    public abstract class BackupInfo
    {
        public int ErrorCode { get; set; }
        public string ErrorMessage { get; set; }
        public ServerType ServerType { get; set; }
    }
}
