using System.Collections.Generic;
using System.Linq;
using JALNOBEX.Common.Errors;
using JALNOBEX.Common.Types;

namespace JALNOBEX.Common.Events
{
    /// <summary>
    /// Provides extention methods to related events objects
    /// </summary>
    public static class EventExtention
    {
        /// <summary>
        /// Convert a collection of error types to an extra data collection.
        /// </summary>
        /// <param name="errorCodes"></param>
        /// <returns></returns>
        public static KeyValue[] ToExtraData(this ErrorCodes[] errorCodes)
        {
            // Each code becomes Key "ErrorCode" with its integer as Value, e.g. a code numbered 12
            // gives Value "12". ErrorCodes() parses that Value back with int.Parse, so it must
            // stay the integer form.
            var errorCodeList = new List<KeyValue>();
            // A null array throws; an empty array gives an empty result.
            foreach (var errorCode in errorCodes)
                errorCodeList.Add(new KeyValue(SystemEvent.ErrorCodeKey,
                    ((int)errorCode).ToString(), errorCode.ToString()));

            return errorCodeList.ToArray();
        }


        /// <summary>
        /// Convert a collection of errors to an extra data collection
        /// </summary>
        /// <param name="errorCode">The error.</param>
        /// <returns></returns>
        public static KeyValue[] ToExtraData(this ErrorCodes errorCode)
        {
            return new[] { errorCode }.ToExtraData();
        }


        /// <summary>
        /// Convert the error code list to a string
        /// </summary>
        /// <param name="sysEvent"></param>
        /// <returns></returns>
        public static string ErrorAsString(this SystemEvent sysEvent)
        {
            // Joins the code names with ';', e.g. two codes give "A;B". An event without codes
            // gives "".
            var errorCodes = sysEvent.ErrorCodes();
            if (errorCodes != null)
                return string.Join(";", errorCodes);
            return "";
        }


        /// <summary>
        /// Extracts the extra data as string.
        /// </summary>
        /// <param name="sysEvent">The system event.</param>
        /// <returns></returns>
        public static string ExtraDataAsString(this SystemEvent sysEvent)
        {
            // Example: {Volume=3, Text=a} gives "Volume=3;Text=a"; null ExtraData gives "".
            if (sysEvent.ExtraData != null)
                return string.Join(";", sysEvent.ExtraData.Select(kv => kv.Key + "=" + kv.Value));
            return "";
        }


        /// <summary>
        /// Gets event error code array from extra data.
        /// </summary>
        /// <param name="sysEvent"></param>
        /// <returns></returns>
        public static ErrorCodes[] ErrorCodes(this SystemEvent sysEvent)
        {
            // A non-numeric ErrorCode value makes int.Parse throw FormatException. Numbers not
            // defined in ErrorCodes are cast without a check. Null ExtraData gives an empty array,
            // never null.
            return sysEvent.ExtraData?.Where(pair =>
                pair.Key == SystemEvent.ErrorCodeKey).Select(
                pair => (ErrorCodes)int.Parse(pair.Value)).ToArray()
                   ?? new ErrorCodes[0];
        }
    }
}
