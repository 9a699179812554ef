/*
 * Carries the error code and the innermost fault subcode of a failed device operation. Create
 * classifies an exception in a fixed order. An existing OperationFaultException is kept as it is.
 * A WCF FaultException is classified by its subcode. A WebException, direct or as the inner
 * exception, is classified by HTTP status or connection status. Message security failures,
 * time-outs and unreachable endpoints are classified by type. Anything else becomes
 * CommunicationFailure.
 */
using System;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Security;
using JALNOBEX.Common.Errors;

namespace JALNOBEX.WCF.Common
{
    /// <summary>
    /// Exception for a failed device operation, with the error code it maps to and, for SOAP
    /// faults, the name of the fault's innermost subcode.
    /// </summary>
    [Serializable]
    public class OperationFaultException : Exception
    {
        public ErrorCodes ErrorCode { get; private set; }

        /// <summary>
        /// Local name of the innermost SOAP fault subcode (for example "NotAuthorized"), or null.
        /// </summary>
        public string SubCode { get; private set; }

        public OperationFaultException(string message, ErrorCodes errorCode)
            : this(message, errorCode, null, null)
        {
        }

        public OperationFaultException(string message, ErrorCodes errorCode, string subCode, Exception innerException)
            : base(message, innerException)
        {
            this.ErrorCode = errorCode;
            this.SubCode = subCode;
        }

        /// <summary>
        /// Wraps ex, mapping it to an error code: SOAP faults by their ONVIF subcode, HTTP and
        /// connection failures by status. An OperationFaultException is returned as it is.
        /// </summary>
        public static OperationFaultException Create(string message, Exception ex)
        {
            // Returning the same instance keeps its code and subcode and ignores message, so
            // wrapping twice does not nest.
            var operationFault = ex as OperationFaultException;
            if (operationFault != null)
            {
                return operationFault;
            }

            var faultException = ex as FaultException;
            if (faultException != null)
            {
                var subCode = SoapFault.InnermostSubCode(faultException.Code);
                // A missing subcode, or one that names no ErrorCodes member, gives DeviceError,
                // and the subcode text is kept either way. Example: ter:NotAuthorized gives
                // SubCode "NotAuthorized" and, if ErrorCodes has a member of that name, that code.
                return new OperationFaultException(message, SoapFault.ToErrorCode(subCode) ?? ErrorCodes.DeviceError, subCode, ex);
            }

            // This is checked before the type checks below, so a WebException nested inside
            // another exception is classified by its status. A null ex falls through to the last
            // return and gives CommunicationFailure.
            var webException = ex as WebException ?? ex?.InnerException as WebException;
            if (webException != null)
            {
                return new OperationFaultException(message, FromWebException(webException), null, ex);
            }

            if (ex is MessageSecurityException)
            {
                return new OperationFaultException(message, ErrorCodes.DeviceUnauthorized, null, ex);
            }

            if (ex is TimeoutException || ex is EndpointNotFoundException)
            {
                return new OperationFaultException(message, ErrorCodes.DeviceNotResponding, null, ex);
            }

            return new OperationFaultException(message, ErrorCodes.CommunicationFailure, null, ex);
        }

        private static ErrorCodes FromWebException(WebException webException)
        {
            // A reply from the device is classified by its HTTP status. Without a reply, the
            // transport status decides.
            var response = webException.Response as HttpWebResponse;
            if (response != null)
            {
                switch (response.StatusCode)
                {
                    case HttpStatusCode.Unauthorized:
                        return ErrorCodes.DeviceUnauthorized;
                    case HttpStatusCode.BadRequest:
                        // A 400 reply may hold a SOAP fault whose subcode names a more specific
                        // code. Its ErrorCode is 0 when no subcode matched, and any value that
                        // ErrorCodes does not define gives DeviceBadRequest.
                        var soapFault = SoapFault.Parse(webException);
                        return soapFault != null && Enum.IsDefined(typeof(ErrorCodes), soapFault.ErrorCode)
                            ? (ErrorCodes)soapFault.ErrorCode : ErrorCodes.DeviceBadRequest;
                    case HttpStatusCode.InternalServerError:
                        return ErrorCodes.InternalServerError;
                    case HttpStatusCode.NotImplemented:
                        return ErrorCodes.NotImplemented;
                    case HttpStatusCode.ServiceUnavailable:
                        return ErrorCodes.ServiceUnavailable;
                }
                // Any other HTTP status, such as 403 or 404, gives CommunicationFailure.
                return ErrorCodes.CommunicationFailure;
            }

            switch (webException.Status)
            {
                // These statuses mean no usable connection to the device was made or kept, so the
                // device counts as not responding.
                case WebExceptionStatus.Timeout:
                case WebExceptionStatus.ConnectFailure:
                case WebExceptionStatus.NameResolutionFailure:
                case WebExceptionStatus.ConnectionClosed:
                    return ErrorCodes.DeviceNotResponding;
            }
            return ErrorCodes.CommunicationFailure;
        }
    }
}
