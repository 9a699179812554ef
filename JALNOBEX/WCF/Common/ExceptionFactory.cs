using System;

namespace JALNOBEX.WCF.Common
{
    /// <summary>
    /// Turns an exception from a WCF call to a device into an OperationFaultException whose
    /// message names the operation and the host.
    /// </summary>
    public static class ExceptionFactory
    {
        public static OperationFaultException Create(Exception ex, string exMsg, string host)
        {
            return OperationFaultException.Create(string.Format("{0} failed, host:{1}, ex:{2}", exMsg, host, ex.Message), ex);
        }
    }
}
