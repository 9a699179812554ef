/*
 * Defines an exception type that carries an Error, built from an ErrorCodes value and an ordered
 * array of argument values, and provides a long list of named static factories, so callers never
 * construct it directly. Each factory puts its parameters into a new object array in a fixed order
 * and passes it, with or without an inner exception, to the private constructors. Those
 * constructors build the Error and keep the array in Arguments. Message is read from that Error
 * rather than from the base exception text. FromError rebuilds an exception from an existing
 * Error, and Handles tests whether an HTTP status code's number is defined in ErrorType.
 */
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Reflection;

namespace JALNOBEX.Common.Errors
{
    /// <summary>
    /// The public state is Error and Arguments. Both have private setters and are assigned only
    /// inside the constructor, so an instance cannot change after it is created.
    /// </summary>
    [Serializable]
    public class ErrorException : Exception
    {
        /// <summary>
        /// This is the code and argument array wrapped together. It is the only source of the text
        /// that the Message override returns.
        /// </summary>
        public Error Error { get; private set; }
        /// <summary>
        /// Never null after construction, because a null args array is replaced with an empty one.
        /// Values keep their boxed runtime types: a port of 80 is stored as a boxed int, and a Guid
        /// as a boxed Guid, not as text.
        /// </summary>
        public object[] Arguments { get; private set; }

        /// <summary>
        /// Chains to the three-parameter constructor with a null inner exception. Every factory
        /// without an innerException parameter goes through here, so InnerException is null on the
        /// instances they return.
        /// </summary>
        private ErrorException(
            ErrorCodes code,
            object[] args) : this(code, args, null) { }

        /// <summary>
        /// Private, so instances come only from the static factories below and from FromError. The
        /// base Exception gets an empty message because Message is overridden, and innerException
        /// is passed to the base unchanged and may be null.
        /// </summary>
        private ErrorException(
            ErrorCodes code,
            object[] args,
            Exception innerException)
            : base(string.Empty, innerException)
        {
            // Error gets args exactly as passed, before the null substitution on the next line.
            // Every caller in this file supplies a non-null array: the factories build a literal
            // array, and FromError builds one with ToArray.
            Error = new Error(code, args);
            // Arguments holds the same array reference that was passed in, or a new empty array
            // when args is null, so code reading Arguments can enumerate it without a null check.
            Arguments = args ?? new object[] { };
        }

        /// <summary>
        /// Overridden so the text comes from Error rather than from the empty string given to the
        /// base constructor. Whatever Error.Message yields for the code and arguments is what
        /// readers of Message see.
        /// </summary>
        public override string Message { get { return Error.Message; } }

        /// <summary>
        /// Returns whether a status code's numeric value matches a defined ErrorType member. For
        /// HttpStatusCode.NotFound it checks whether 404 is defined in ErrorType; a status with no
        /// matching member gives false.
        /// </summary>
        public static bool Handles(HttpStatusCode statusCode)
        {
            // The status is cast to int so IsDefined compares a plain number against ErrorType's
            // values. Passing the HttpStatusCode value itself would be rejected by IsDefined,
            // because it belongs to a different enum type.
            return Enum.IsDefined(typeof(ErrorType), (int)statusCode);
        }

        /// <summary>
        /// Rebuilds an exception from an Error obtained elsewhere. It reuses the Error's Code,
        /// extracts each argument's Value in order, and builds a new Error from them through the
        /// constructor. No inner exception is attached. Because error.Code is read and
        /// error.Arguments is enumerated, neither error nor its Arguments may be null.
        /// </summary>
        public static ErrorException FromError(Error error)
        {
            // Select keeps the original order, so an Error whose arguments hold values X then Y
            // yields Arguments {X, Y}. ToArray produces a new array, so the null fallback in the
            // constructor is never reached from here.
            return new ErrorException(
                error.Code,
                error.Arguments.Select(arg => arg.Value).ToArray());
        }

        //Common Errors

        public static ErrorException UnknownError(
            string additionalInfo)
        {
            // Wraps the single text in a one-element array, so Arguments[0] is additionalInfo even
            // when it is null. Without an inner exception, InnerException stays null through the
            // chained constructor.
            return new ErrorException(ErrorCodes.UnknownError, new object[] { additionalInfo });
        }

        /// <summary>
        /// Same code and one-element layout as the overload above. The caught exception is kept as
        /// InnerException, so the original failure stays reachable from the wrapper.
        /// </summary>
        public static ErrorException UnknownError(
            string additionalInfo,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.UnknownError, new object[] { additionalInfo }, innerException);
        }

        /// <summary>
        /// Records only the argument's name, as Arguments[0]. Only the code separates this from
        /// ArgumentNullInRequest, which packs the same single string.
        /// </summary>
        public static ErrorException ArgumentNull(
            string argumentName)
        {
            return new ErrorException(ErrorCodes.ArgumentNull, new object[] { argumentName });
        }

        /// <summary>
        /// Same single-name layout as the overload above, plus the underlying exception passed to
        /// the base as InnerException.
        /// </summary>
        public static ErrorException ArgumentNull(
            string argumentName,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ArgumentNull, new object[] { argumentName }, innerException);
        }

        /// <summary>
        /// Two strings in a fixed order, the name first and the message second. Swapping them at a
        /// call site still compiles because both are strings, but Arguments[0] would then hold the
        /// message.
        /// </summary>
        public static ErrorException ArgumentError(
            string argumentName,
            string message)
        {
            return new ErrorException(ErrorCodes.ArgumentError, new object[] { argumentName, message });
        }

        /// <summary>
        /// Keeps the name-then-message order of the two-string overload, so both overloads put the
        /// same values at the same positions, and only InnerException differs.
        /// </summary>
        public static ErrorException ArgumentError(
            string argumentName,
            string message,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ArgumentError, new object[] { argumentName, message }, innerException);
        }

        /// <summary>
        /// Carries a free-form description as the only argument. The overload below also keeps a
        /// caught exception, which the single-string form cannot.
        /// </summary>
        public static ErrorException InvalidJsonInRequest(
            string message)
        {
            return new ErrorException(ErrorCodes.InvalidJsonInRequest, new object[] { message });
        }

        /// <summary>
        /// Same code and one-element array as above. innerException is handed to the base Exception
        /// unchanged and may itself be null.
        /// </summary>
        public static ErrorException InvalidJsonInRequest(
            string message,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.InvalidJsonInRequest, new object[] { message }, innerException);
        }

        /// <summary>
        /// Same shape as ArgumentNull, a single name at position 0, but under a separate code, so
        /// callers can tell request-body problems from ordinary method arguments by Error alone.
        /// </summary>
        public static ErrorException ArgumentNullInRequest(
            string argumentName)
        {
            return new ErrorException(ErrorCodes.ArgumentNullInRequest, new object[] { argumentName });
        }

        /// <summary>
        /// Name at position 0 plus the inner exception. Arguments.Length is 1 whichever overload is
        /// used.
        /// </summary>
        public static ErrorException ArgumentNullInRequest(
            string argumentName,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ArgumentNullInRequest, new object[] { argumentName }, innerException);
        }

        /// <summary>
        /// The response-side counterpart of InvalidJsonInRequest, with the same single-message
        /// layout under a different code.
        /// </summary>
        public static ErrorException InvalidJsonInResponse(
            string message)
        {
            return new ErrorException(ErrorCodes.InvalidJsonInResponse, new object[] { message });
        }

        /// <summary>
        /// Message at position 0 and the inner exception attached. As with every overload of this
        /// form, the Error itself is built only from the code and the array.
        /// </summary>
        public static ErrorException InvalidJsonInResponse(
            string message,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.InvalidJsonInResponse, new object[] { message }, innerException);
        }

        //License Errors

        public static ErrorException LicenseInvalid()
        {
            // Passes a fresh zero-length array, so Arguments.Length is 0 and Error receives no
            // values beyond the code.
            return new ErrorException(ErrorCodes.LicenseInvalid, new object[] { });
        }

        /// <summary>
        /// Still an empty argument array. Only InnerException distinguishes instances created by
        /// this overload from those of the overload above.
        /// </summary>
        public static ErrorException LicenseInvalid(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.LicenseInvalid, new object[] { }, innerException);
        }

        /// <summary>
        /// Module names arrive as one string, not a list, so any joining happens before the call.
        /// Arguments always has exactly one element here.
        /// </summary>
        public static ErrorException LicenseOverflow(
            string moduleNames)
        {
            return new ErrorException(ErrorCodes.LicenseOverflow, new object[] { moduleNames });
        }

        /// <summary>
        /// One-element layout as above, with the triggering exception kept as InnerException.
        /// </summary>
        public static ErrorException LicenseOverflow(
            string moduleNames,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.LicenseOverflow, new object[] { moduleNames }, innerException);
        }

        /// <summary>
        /// Only the feature's name is recorded, at position 0, so Arguments.Length is 1.
        /// </summary>
        public static ErrorException LicenseFeatureUnavailable(
            string featureName)
        {
            return new ErrorException(ErrorCodes.LicenseFeatureUnavailable, new object[] { featureName });
        }

        /// <summary>
        /// Same feature-name layout and the same code as the overload above. The inner exception is
        /// handed to the base constructor.
        /// </summary>
        public static ErrorException LicenseFeatureUnavailable(
            string featureName,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.LicenseFeatureUnavailable, new object[] { featureName }, innerException);
        }

        /// <summary>
        /// No values are packed, so Error is built from the code and an empty array.
        /// </summary>
        public static ErrorException LicenseRasRestriction()
        {
            return new ErrorException(ErrorCodes.LicenseRasRestriction, new object[] { });
        }

        /// <summary>
        /// Empty argument array plus the inner exception. Callers that caught a lower-level failure
        /// use this form to keep it.
        /// </summary>
        public static ErrorException LicenseRasRestriction(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.LicenseRasRestriction, new object[] { }, innerException);
        }

        /// <summary>
        /// The reason text is the sole argument. It is passed through as given, including null or
        /// an empty string.
        /// </summary>
        public static ErrorException LicenseActivationError(
            string reason)
        {
            return new ErrorException(ErrorCodes.LicenseActivationError, new object[] { reason });
        }

        /// <summary>
        /// Reason at position 0 plus the inner exception, under the same code as the overload
        /// above.
        /// </summary>
        public static ErrorException LicenseActivationError(
            string reason,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.LicenseActivationError, new object[] { reason }, innerException);
        }

        /// <summary>
        /// Same single-reason shape as LicenseActivationError but with its own code, so activation
        /// and validation failures stay distinct in Error.
        /// </summary>
        public static ErrorException LicenseValidationError(
            string reason)
        {
            return new ErrorException(ErrorCodes.LicenseValidationError, new object[] { reason });
        }

        /// <summary>
        /// Reason plus inner exception. Arguments is {reason}, one element.
        /// </summary>
        public static ErrorException LicenseValidationError(
            string reason,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.LicenseValidationError, new object[] { reason }, innerException);
        }

        ////FileManager Errors

        public static ErrorException FileNotFoundInternalError(
            string path)
        {
            // Stores the path as Arguments[0]. It differs from FileNotFoundUserError only by its
            // code, so choosing between them is the caller's decision, not something this class
            // infers from the path.
            return new ErrorException(ErrorCodes.FileNotFoundInternalError, new object[] { path });
        }

        /// <summary>
        /// Path at position 0 with the inner exception kept, under the same code as the overload
        /// above.
        /// </summary>
        public static ErrorException FileNotFoundInternalError(
            string path,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.FileNotFoundInternalError, new object[] { path }, innerException);
        }

        /// <summary>
        /// Same one-path layout as the internal variant above, under a separate code.
        /// </summary>
        public static ErrorException FileNotFoundUserError(
            string path)
        {
            return new ErrorException(ErrorCodes.FileNotFoundUserError, new object[] { path });
        }

        /// <summary>
        /// Path plus inner exception under the user-facing code. Arguments.Length is 1.
        /// </summary>
        public static ErrorException FileNotFoundUserError(
            string path,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.FileNotFoundUserError, new object[] { path }, innerException);
        }

        /// <summary>
        /// Single path argument. The inner-exception overload below is the one that keeps the read
        /// failure's original exception.
        /// </summary>
        public static ErrorException FileReadError(
            string path)
        {
            return new ErrorException(ErrorCodes.FileReadError, new object[] { path });
        }

        /// <summary>
        /// Path at position 0 and the inner exception attached. The code matches the overload
        /// above.
        /// </summary>
        public static ErrorException FileReadError(
            string path,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.FileReadError, new object[] { path }, innerException);
        }

        /// <summary>
        /// Single path argument for a failed delete. Arguments.Length is 1.
        /// </summary>
        public static ErrorException DeleteFileError(
            string path)
        {
            return new ErrorException(ErrorCodes.DeleteFileError, new object[] { path });
        }

        /// <summary>
        /// Path plus inner exception. The base Exception message stays empty, and Message is taken
        /// from Error.
        /// </summary>
        public static ErrorException DeleteFileError(
            string path,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.DeleteFileError, new object[] { path }, innerException);
        }

        /// <summary>
        /// Two paths in the order source then destination. Both are strings, so swapping them at a
        /// call site compiles, but it reverses positions 0 and 1 in Arguments.
        /// </summary>
        public static ErrorException CopyFileError(
            string source,
            string destination)
        {
            return new ErrorException(ErrorCodes.CopyFileError, new object[] { source, destination });
        }

        /// <summary>
        /// Keeps source at position 0 and destination at position 1, matching the two-path overload
        /// above, and adds the inner exception.
        /// </summary>
        public static ErrorException CopyFileError(
            string source,
            string destination,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.CopyFileError, new object[] { source, destination }, innerException);
        }

        /// <summary>
        /// Single path for a failed save.
        /// </summary>
        public static ErrorException SaveFileError(
            string path)
        {
            return new ErrorException(ErrorCodes.SaveFileError, new object[] { path });
        }

        /// <summary>
        /// Path plus inner exception under the same code as the overload above.
        /// </summary>
        public static ErrorException SaveFileError(
            string path,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.SaveFileError, new object[] { path }, innerException);
        }

        /// <summary>
        /// Single path for a directory that could not be created.
        /// </summary>
        public static ErrorException CreateDirectoryError(
            string path)
        {
            return new ErrorException(ErrorCodes.CreateDirectoryError, new object[] { path });
        }

        /// <summary>
        /// Directory path at position 0 with the inner exception attached.
        /// </summary>
        public static ErrorException CreateDirectoryError(
            string path,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.CreateDirectoryError, new object[] { path }, innerException);
        }

        /// <summary>
        /// Single path for a zip failure. The unzip counterpart below has the same layout but a
        /// separate code.
        /// </summary>
        public static ErrorException ZipFileError(
            string path)
        {
            return new ErrorException(ErrorCodes.ZipFileError, new object[] { path });
        }

        /// <summary>
        /// Path plus inner exception under the zip code.
        /// </summary>
        public static ErrorException ZipFileError(
            string path,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ZipFileError, new object[] { path }, innerException);
        }

        /// <summary>
        /// Single path for an unzip failure, under its own code.
        /// </summary>
        public static ErrorException UnzipFileError(
            string path)
        {
            return new ErrorException(ErrorCodes.UnzipFileError, new object[] { path });
        }

        /// <summary>
        /// Path plus inner exception under the unzip code.
        /// </summary>
        public static ErrorException UnzipFileError(
            string path,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.UnzipFileError, new object[] { path }, innerException);
        }

        /// <summary>
        /// A path and an int threshold. The int is boxed, so LowDiskSpaceError(p, 500) yields
        /// Arguments {p, 500} with element 1 a boxed int, not the text "500".
        /// </summary>
        public static ErrorException LowDiskSpaceError(
            string path,
            int threshold)
        {
            return new ErrorException(ErrorCodes.LowDiskSpaceError, new object[] { path, threshold });
        }

        /// <summary>
        /// Same path-then-threshold order and boxing as the overload above, with the inner
        /// exception added.
        /// </summary>
        public static ErrorException LowDiskSpaceError(
            string path,
            int threshold,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.LowDiskSpaceError, new object[] { path, threshold }, innerException);
        }

        /// <summary>
        /// Keeps the rejected file name as given at position 0.
        /// </summary>
        public static ErrorException InvalidFileName(
            string fileName)
        {
            return new ErrorException(ErrorCodes.InvalidFileName, new object[] { fileName });
        }

        /// <summary>
        /// File name plus inner exception, one argument in total.
        /// </summary>
        public static ErrorException InvalidFileName(
            string fileName,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.InvalidFileName, new object[] { fileName }, innerException);
        }

        /// <summary>
        /// URI text first and reason second, both strings, so their order matters to anything
        /// reading Arguments by position.
        /// </summary>
        public static ErrorException DownloadFailed(
            string uri,
            string reason)
        {
            return new ErrorException(ErrorCodes.DownloadFailed, new object[] { uri, reason });
        }

        /// <summary>
        /// Keeps the uri-then-reason order of the overload above and adds the inner exception.
        /// </summary>
        public static ErrorException DownloadFailed(
            string uri,
            string reason,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.DownloadFailed, new object[] { uri, reason }, innerException);
        }

        //Scheduler Errors

        public static ErrorException PriorityPrecedence(
            string operation)
        {
            // The operation description is the only argument, at position 0.
            return new ErrorException(ErrorCodes.PriorityPrecedence, new object[] { operation });
        }

        /// <summary>
        /// Operation text plus inner exception under the same code as the overload above.
        /// </summary>
        public static ErrorException PriorityPrecedence(
            string operation,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.PriorityPrecedence, new object[] { operation }, innerException);
        }

        /// <summary>
        /// Four arguments in a fixed order: schedule name, schedule id, the offending format text
        /// and the reason. The Guid is boxed at position 1, so Arguments[1] is a Guid value, not a
        /// string.
        /// </summary>
        public static ErrorException CronIncorrectFormat(
            string scheduleName,
            Guid scheduleId,
            string format,
            string reason)
        {
            return new ErrorException(ErrorCodes.CronIncorrectFormat, new object[] { scheduleName, scheduleId, format, reason });
        }

        /// <summary>
        /// Same four-element layout as the overload above, followed by the inner exception.
        /// </summary>
        public static ErrorException CronIncorrectFormat(
            string scheduleName,
            Guid scheduleId,
            string format,
            string reason,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.CronIncorrectFormat, new object[] { scheduleName, scheduleId, format, reason }, innerException);
        }

        //Unrecognized data type error

        public static ErrorException UnrecognizedDataType(
            string dataTypeName)
        {
            // Records the unrecognized type name at position 0.
            return new ErrorException(ErrorCodes.UnrecognizedDataType, new object[] { dataTypeName });
        }

        /// <summary>
        /// Type name plus inner exception.
        /// </summary>
        public static ErrorException UnrecognizedDataType(
            string dataTypeName,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.UnrecognizedDataType, new object[] { dataTypeName }, innerException);
        }

        /// <summary>
        /// Message comes first and the parameter name second, the reverse of ArgumentError, where
        /// the name is at position 0.
        /// </summary>
        public static ErrorException ConfigurationError(
            string message,
            string paramName)
        {
            return new ErrorException(ErrorCodes.ConfigurationError, new object[] { message, paramName });
        }

        /// <summary>
        /// Keeps the message-then-parameter order of the overload above and adds the inner
        /// exception.
        /// </summary>
        public static ErrorException ConfigurationError(
            string message,
            string paramName,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ConfigurationError, new object[] { message, paramName }, innerException);
        }

        /// <summary>
        /// Host then port. The int port is boxed, so for port 8080 Arguments[1] holds the int 8080.
        /// </summary>
        public static ErrorException DuplicateIpAddress(
            string host,
            int port)
        {
            return new ErrorException(ErrorCodes.DuplicateIpAddress, new object[] { host, port });
        }

        /// <summary>
        /// Same host, port order as above, plus the inner exception.
        /// </summary>
        public static ErrorException DuplicateIpAddress(
            string host,
            int port,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.DuplicateIpAddress, new object[] { host, port }, innerException);
        }

        /// <summary>
        /// The address text is kept as given, one element, with no parsing done here.
        /// </summary>
        public static ErrorException IpNotV4NorV6(
            string ipAddress)
        {
            return new ErrorException(ErrorCodes.IpNotV4NorV6, new object[] { ipAddress });
        }

        /// <summary>
        /// Address text plus inner exception.
        /// </summary>
        public static ErrorException IpNotV4NorV6(
            string ipAddress,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.IpNotV4NorV6, new object[] { ipAddress }, innerException);
        }

        /// <summary>
        /// The subnet text is kept unparsed at position 0. The IPv6 counterpart uses the same
        /// layout with its own code.
        /// </summary>
        public static ErrorException InvalidSubnetForIPv4(
            string subnet)
        {
            return new ErrorException(ErrorCodes.InvalidSubnetForIPv4, new object[] { subnet });
        }

        /// <summary>
        /// Subnet plus inner exception under the IPv4 code.
        /// </summary>
        public static ErrorException InvalidSubnetForIPv4(
            string subnet,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.InvalidSubnetForIPv4, new object[] { subnet }, innerException);
        }

        /// <summary>
        /// Same single-subnet shape as the IPv4 version, under a separate code.
        /// </summary>
        public static ErrorException InvalidSubnetForIPv6(
            string subnet)
        {
            return new ErrorException(ErrorCodes.InvalidSubnetForIPv6, new object[] { subnet });
        }

        /// <summary>
        /// Subnet plus inner exception under the IPv6 code.
        /// </summary>
        public static ErrorException InvalidSubnetForIPv6(
            string subnet,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.InvalidSubnetForIPv6, new object[] { subnet }, innerException);
        }

        /// <summary>
        /// The conflicting address is the only argument.
        /// </summary>
        public static ErrorException IpAlreadyExistsOnNetwork(
            string ipAddress)
        {
            return new ErrorException(ErrorCodes.IpAlreadyExistsOnNetwork, new object[] { ipAddress });
        }

        /// <summary>
        /// Address plus inner exception.
        /// </summary>
        public static ErrorException IpAlreadyExistsOnNetwork(
            string ipAddress,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.IpAlreadyExistsOnNetwork, new object[] { ipAddress }, innerException);
        }

        //Setup Errors

        public static ErrorException NotSupported()
        {
            // Empty argument array, so Error carries the code alone.
            return new ErrorException(ErrorCodes.NotSupported, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException NotSupported(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.NotSupported, new object[] { }, innerException);
        }

        public static ErrorException SetupFileNotFound(
            string fileName)
        {
            // Setup file name at position 0.
            return new ErrorException(ErrorCodes.SetupFileNotFound, new object[] { fileName });
        }

        /// <summary>
        /// File name plus inner exception.
        /// </summary>
        public static ErrorException SetupFileNotFound(
            string fileName,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.SetupFileNotFound, new object[] { fileName }, innerException);
        }

        public static ErrorException SetupFileNotValerusProduct(
            string fileName)
        {
            // Same single file-name layout as SetupFileNotFound but a different code, so a missing
            // file and a file that fails this product check produce different Errors.
            return new ErrorException(ErrorCodes.SetupFileNotValerusProduct, new object[] { fileName });
        }

        /// <summary>
        /// File name plus inner exception under the same code as the overload above.
        /// </summary>
        public static ErrorException SetupFileNotValerusProduct(
            string fileName,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.SetupFileNotValerusProduct, new object[] { fileName }, innerException);
        }

        public static ErrorException UpgradeNvrInProgress()
        {
            // No arguments. The in-progress, not-found and process-failed upgrade errors below
            // differ only by code.
            return new ErrorException(ErrorCodes.UpgradeNvrInProgress, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException UpgradeNvrInProgress(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.UpgradeNvrInProgress, new object[] { }, innerException);
        }

        public static ErrorException UpgradeNvrNotFound()
        {
            // Code only, empty Arguments.
            return new ErrorException(ErrorCodes.UpgradeNvrNotFound, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException UpgradeNvrNotFound(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.UpgradeNvrNotFound, new object[] { }, innerException);
        }

        public static ErrorException UpgradeProcessFailed()
        {
            // Code only. Any detail about the failed process has to travel in the inner exception
            // overload below.
            return new ErrorException(ErrorCodes.UpgradeProcessFailed, new object[] { });
        }

        /// <summary>
        /// Empty argument array, with the failure kept as InnerException.
        /// </summary>
        public static ErrorException UpgradeProcessFailed(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.UpgradeProcessFailed, new object[] { }, innerException);
        }

        /// <summary>
        /// Three arguments: name, host and a boxed int port. For port 443, Arguments is {name,
        /// host, 443}.
        /// </summary>
        public static ErrorException UpgradeRequestToNvrFailed(
            string name,
            string host,
            int port)
        {
            return new ErrorException(ErrorCodes.UpgradeRequestToNvrFailed, new object[] { name, host, port });
        }

        /// <summary>
        /// Same name, host, port order as the overload above, plus the inner exception.
        /// </summary>
        public static ErrorException UpgradeRequestToNvrFailed(
            string name,
            string host,
            int port,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.UpgradeRequestToNvrFailed, new object[] { name, host, port }, innerException);
        }

        /// <summary>
        /// Same three-value layout as the NVR upgrade request, under its own code, so the two
        /// targets stay distinguishable.
        /// </summary>
        public static ErrorException UpgradeRequestToRasAgentFailed(
            string name,
            string host,
            int port)
        {
            return new ErrorException(ErrorCodes.UpgradeRequestToRasAgentFailed, new object[] { name, host, port });
        }

        /// <summary>
        /// Name, host and port plus the inner exception.
        /// </summary>
        public static ErrorException UpgradeRequestToRasAgentFailed(
            string name,
            string host,
            int port,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.UpgradeRequestToRasAgentFailed, new object[] { name, host, port }, innerException);
        }

        /// <summary>
        /// Setup file name only. The three related codes that follow use the same one-string
        /// layout.
        /// </summary>
        public static ErrorException SetupNotContainsNewerVMS(
            string setupFileName)
        {
            return new ErrorException(ErrorCodes.SetupNotContainsNewerVMS, new object[] { setupFileName });
        }

        /// <summary>
        /// File name plus inner exception.
        /// </summary>
        public static ErrorException SetupNotContainsNewerVMS(
            string setupFileName,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.SetupNotContainsNewerVMS, new object[] { setupFileName }, innerException);
        }

        /// <summary>
        /// Same single file-name layout with its own code.
        /// </summary>
        public static ErrorException SetupNotContainsNewerNVR(
            string setupFileName)
        {
            return new ErrorException(ErrorCodes.SetupNotContainsNewerNVR, new object[] { setupFileName });
        }

        /// <summary>
        /// File name plus inner exception.
        /// </summary>
        public static ErrorException SetupNotContainsNewerNVR(
            string setupFileName,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.SetupNotContainsNewerNVR, new object[] { setupFileName }, innerException);
        }

        /// <summary>
        /// Single file-name argument.
        /// </summary>
        public static ErrorException SetupNotContainsNVR(
            string setupFileName)
        {
            return new ErrorException(ErrorCodes.SetupNotContainsNVR, new object[] { setupFileName });
        }

        /// <summary>
        /// File name plus inner exception.
        /// </summary>
        public static ErrorException SetupNotContainsNVR(
            string setupFileName,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.SetupNotContainsNVR, new object[] { setupFileName }, innerException);
        }

        /// <summary>
        /// Single file-name argument under the AS code.
        /// </summary>
        public static ErrorException SetupNotContainsAS(
            string setupFileName)
        {
            return new ErrorException(ErrorCodes.SetupNotContainsAS, new object[] { setupFileName });
        }

        /// <summary>
        /// File name plus inner exception.
        /// </summary>
        public static ErrorException SetupNotContainsAS(
            string setupFileName,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.SetupNotContainsAS, new object[] { setupFileName }, innerException);
        }

        //Database Errors

        public static ErrorException DatabaseConnectionError()
        {
            // No arguments, so Error has nothing to report beyond the code.
            return new ErrorException(ErrorCodes.DatabaseConnectionError, new object[] { });
        }

        /// <summary>
        /// Empty array. Connection details, if any, survive only in the inner exception passed
        /// here.
        /// </summary>
        public static ErrorException DatabaseConnectionError(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.DatabaseConnectionError, new object[] { }, innerException);
        }

        public static ErrorException DatabaseAlreadyInitialized(
            string databaseFile)
        {
            // The database file name is the only argument.
            return new ErrorException(ErrorCodes.DatabaseAlreadyInitialized, new object[] { databaseFile });
        }

        /// <summary>
        /// Database file plus inner exception.
        /// </summary>
        public static ErrorException DatabaseAlreadyInitialized(
            string databaseFile,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.DatabaseAlreadyInitialized, new object[] { databaseFile }, innerException);
        }

        public static ErrorException DatabaseIncorrectVersion(
            string currentVersion,
            string expectedVersion)
        {
            // Current version first and expected version second, both strings. Passing them in the
            // other order would still compile, with the positions swapped.
            return new ErrorException(ErrorCodes.DatabaseIncorrectVersion, new object[] { currentVersion, expectedVersion });
        }

        /// <summary>
        /// Keeps the current-then-expected order and adds the inner exception.
        /// </summary>
        public static ErrorException DatabaseIncorrectVersion(
            string currentVersion,
            string expectedVersion,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.DatabaseIncorrectVersion, new object[] { currentVersion, expectedVersion }, innerException);
        }

        public static ErrorException DatabaseSystemUniqueIdMismatch()
        {
            // Code only, with an empty argument array.
            return new ErrorException(ErrorCodes.DatabaseSystemUniqueIdMismatch, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException DatabaseSystemUniqueIdMismatch(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.DatabaseSystemUniqueIdMismatch, new object[] { }, innerException);
        }

        public static ErrorException DatabaseBackupFailed()
        {
            // Code only.
            return new ErrorException(ErrorCodes.DatabaseBackupFailed, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException DatabaseBackupFailed(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.DatabaseBackupFailed, new object[] { }, innerException);
        }

        public static ErrorException DatabaseRecoveryRenameFailed(
            string fromFileName,
            string toFileName)
        {
            // The from name is at position 0 and the to name at position 1.
            return new ErrorException(ErrorCodes.DatabaseRecoveryRenameFailed, new object[] { fromFileName, toFileName });
        }

        /// <summary>
        /// Same from-then-to order as above, plus the inner exception.
        /// </summary>
        public static ErrorException DatabaseRecoveryRenameFailed(
            string fromFileName,
            string toFileName,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.DatabaseRecoveryRenameFailed, new object[] { fromFileName, toFileName }, innerException);
        }

        public static ErrorException DatabaseRecoveryMultipleFilesExists()
        {
            // Code only. No file names are recorded.
            return new ErrorException(ErrorCodes.DatabaseRecoveryMultipleFilesExists, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException DatabaseRecoveryMultipleFilesExists(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.DatabaseRecoveryMultipleFilesExists, new object[] { }, innerException);
        }

        public static ErrorException DatabaseRecoveryFailed(
            string backupFileName)
        {
            // The backup file name is the only argument.
            return new ErrorException(ErrorCodes.DatabaseRecoveryFailed, new object[] { backupFileName });
        }

        /// <summary>
        /// Backup file name plus inner exception.
        /// </summary>
        public static ErrorException DatabaseRecoveryFailed(
            string backupFileName,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.DatabaseRecoveryFailed, new object[] { backupFileName }, innerException);
        }

        public static ErrorException DatabaseRecoveryNvrUpgradeNeeded(
            string recoveryDatabaseVersion,
            string systemDatabaseVersion)
        {
            // Recovery database version first and system database version second.
            return new ErrorException(ErrorCodes.DatabaseRecoveryNvrUpgradeNeeded, new object[] { recoveryDatabaseVersion, systemDatabaseVersion });
        }

        /// <summary>
        /// Same two-version order as above, with the inner exception.
        /// </summary>
        public static ErrorException DatabaseRecoveryNvrUpgradeNeeded(
            string recoveryDatabaseVersion,
            string systemDatabaseVersion,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.DatabaseRecoveryNvrUpgradeNeeded, new object[] { recoveryDatabaseVersion, systemDatabaseVersion }, innerException);
        }

        public static ErrorException DatabaseWrongResourceType(
            string resourceId,
            string expectedResourceTypeName,
            string actualResourceTypeName)
        {
            // Three strings: resource id, expected type name, actual type name. Keeping expected
            // before actual is what lets position-based readers tell them apart.
            return new ErrorException(ErrorCodes.DatabaseWrongResourceType, new object[] { resourceId, expectedResourceTypeName, actualResourceTypeName });
        }

        /// <summary>
        /// Same three-string order as the overload above, plus the inner exception.
        /// </summary>
        public static ErrorException DatabaseWrongResourceType(
            string resourceId,
            string expectedResourceTypeName,
            string actualResourceTypeName,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.DatabaseWrongResourceType, new object[] { resourceId, expectedResourceTypeName, actualResourceTypeName }, innerException);
        }

        public static ErrorException DatabaseCannotDeleteUpdateFixedResource(
            string resourceName,
            string resourceId)
        {
            // Resource name first and id second. The id is a string here, not a Guid as in
            // ResourceMismatch.
            return new ErrorException(ErrorCodes.DatabaseCannotDeleteUpdateFixedResource, new object[] { resourceName, resourceId });
        }

        /// <summary>
        /// Name, id, then the inner exception.
        /// </summary>
        public static ErrorException DatabaseCannotDeleteUpdateFixedResource(
            string resourceName,
            string resourceId,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.DatabaseCannotDeleteUpdateFixedResource, new object[] { resourceName, resourceId }, innerException);
        }

        public static ErrorException DatabaseChangesNotSaved()
        {
            // Code only.
            return new ErrorException(ErrorCodes.DatabaseChangesNotSaved, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException DatabaseChangesNotSaved(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.DatabaseChangesNotSaved, new object[] { }, innerException);
        }

        /// <summary>
        /// Five arguments: the first resource's name and id, the second resource's name and id,
        /// then the shared shortcut number. The long is boxed, so for 12 the last element is a
        /// boxed long 12, not an int.
        /// </summary>
        public static ErrorException DatabaseResourceShortcutNumberNotUnique(
            string resource1Name,
            string resource1Id,
            string resource2Name,
            string resource2Id,
            long shortcutNumber)
        {
            return new ErrorException(ErrorCodes.DatabaseResourceShortcutNumberNotUnique, new object[] { resource1Name, resource1Id, resource2Name, resource2Id, shortcutNumber });
        }

        /// <summary>
        /// Same five-element layout as the overload above, plus the inner exception.
        /// </summary>
        public static ErrorException DatabaseResourceShortcutNumberNotUnique(
            string resource1Name,
            string resource1Id,
            string resource2Name,
            string resource2Id,
            long shortcutNumber,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.DatabaseResourceShortcutNumberNotUnique, new object[] { resource1Name, resource1Id, resource2Name, resource2Id, shortcutNumber }, innerException);
        }

        //ResourceSchema Errors

        public static ErrorException ResourceMismatch(
            string resourceName,
            Guid resourceId,
            string resourceTypeName)
        {
            // Name, Guid id and type name. Only position 1 is a boxed Guid; the other two are
            // strings.
            return new ErrorException(ErrorCodes.ResourceMismatch, new object[] { resourceName, resourceId, resourceTypeName });
        }

        /// <summary>
        /// Same name, id, type order as above, with the inner exception.
        /// </summary>
        public static ErrorException ResourceMismatch(
            string resourceName,
            Guid resourceId,
            string resourceTypeName,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ResourceMismatch, new object[] { resourceName, resourceId, resourceTypeName }, innerException);
        }

        public static ErrorException ResourceExhausted(
            string resourceTypeName)
        {
            // The exhausted resource type name is the only argument.
            return new ErrorException(ErrorCodes.ResourceExhausted, new object[] { resourceTypeName });
        }

        /// <summary>
        /// Type name plus inner exception.
        /// </summary>
        public static ErrorException ResourceExhausted(
            string resourceTypeName,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ResourceExhausted, new object[] { resourceTypeName }, innerException);
        }

        /// <summary>
        /// Single boxed Guid at position 0.
        /// </summary>
        public static ErrorException ResourceDoesNotBelongToDevice(
            Guid resourceId)
        {
            return new ErrorException(ErrorCodes.ResourceDoesNotBelongToDevice, new object[] { resourceId });
        }

        /// <summary>
        /// Guid plus inner exception.
        /// </summary>
        public static ErrorException ResourceDoesNotBelongToDevice(
            Guid resourceId,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ResourceDoesNotBelongToDevice, new object[] { resourceId }, innerException);
        }

        /// <summary>
        /// Code only. The three resource tree errors here carry no values.
        /// </summary>
        public static ErrorException ResourceTreeInvalidRoot()
        {
            return new ErrorException(ErrorCodes.ResourceTreeInvalidRoot, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException ResourceTreeInvalidRoot(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ResourceTreeInvalidRoot, new object[] { }, innerException);
        }

        /// <summary>
        /// Code only. The duplicated group is not identified in Arguments.
        /// </summary>
        public static ErrorException ResourceTreeGroupAppearsTwiceInTree()
        {
            return new ErrorException(ErrorCodes.ResourceTreeGroupAppearsTwiceInTree, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException ResourceTreeGroupAppearsTwiceInTree(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ResourceTreeGroupAppearsTwiceInTree, new object[] { }, innerException);
        }

        /// <summary>
        /// Code only.
        /// </summary>
        public static ErrorException ResourceTreeChildAppearsTwiceInParent()
        {
            return new ErrorException(ErrorCodes.ResourceTreeChildAppearsTwiceInParent, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException ResourceTreeChildAppearsTwiceInParent(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ResourceTreeChildAppearsTwiceInParent, new object[] { }, innerException);
        }

        //Profile Errors

        public static ErrorException ProfileSourceNotFound(
            string profileName,
            Guid profileId,
            string sourceName,
            Guid sourceId)
        {
            // Four arguments alternating name and id: profile name, profile Guid, source name,
            // source Guid. Positions 1 and 3 are boxed Guids.
            return new ErrorException(ErrorCodes.ProfileSourceNotFound, new object[] { profileName, profileId, sourceName, sourceId });
        }

        /// <summary>
        /// Same alternating four-element layout as above, plus the inner exception.
        /// </summary>
        public static ErrorException ProfileSourceNotFound(
            string profileName,
            Guid profileId,
            string sourceName,
            Guid sourceId,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ProfileSourceNotFound, new object[] { profileName, profileId, sourceName, sourceId }, innerException);
        }

        public static ErrorException ProfileSourceMismatch(
            string profileName,
            Guid profileId,
            string sourceName,
            Guid sourceId)
        {
            // Identical layout to ProfileSourceNotFound under a separate code, so a missing source
            // and a mismatched source produce different Errors.
            return new ErrorException(ErrorCodes.ProfileSourceMismatch, new object[] { profileName, profileId, sourceName, sourceId });
        }

        /// <summary>
        /// Four values plus the inner exception.
        /// </summary>
        public static ErrorException ProfileSourceMismatch(
            string profileName,
            Guid profileId,
            string sourceName,
            Guid sourceId,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ProfileSourceMismatch, new object[] { profileName, profileId, sourceName, sourceId }, innerException);
        }

        public static ErrorException ProfileCreationFailed()
        {
            // Code only.
            return new ErrorException(ErrorCodes.ProfileCreationFailed, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException ProfileCreationFailed(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ProfileCreationFailed, new object[] { }, innerException);
        }

        public static ErrorException ExceededNumberOfProfiles(
            int maxProfiles)
        {
            // The limit is a boxed int. ExceededNumberOfProfiles(16) gives Arguments {16}.
            return new ErrorException(ErrorCodes.ExceededNumberOfProfiles, new object[] { maxProfiles });
        }

        /// <summary>
        /// Boxed limit plus inner exception.
        /// </summary>
        public static ErrorException ExceededNumberOfProfiles(
            int maxProfiles,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ExceededNumberOfProfiles, new object[] { maxProfiles }, innerException);
        }

        public static ErrorException EventFilter(
            string systemEvent)
        {
            // The system event text is the only argument.
            return new ErrorException(ErrorCodes.EventFilter, new object[] { systemEvent });
        }

        /// <summary>
        /// Event text plus inner exception.
        /// </summary>
        public static ErrorException EventFilter(
            string systemEvent,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.EventFilter, new object[] { systemEvent }, innerException);
        }

        //Notification errors

        public static ErrorException NotificationSubscriberNotFound(
            Guid subscriberId)
        {
            // The subscriber's Guid is boxed at position 0.
            return new ErrorException(ErrorCodes.NotificationSubscriberNotFound, new object[] { subscriberId });
        }

        /// <summary>
        /// Guid plus inner exception.
        /// </summary>
        public static ErrorException NotificationSubscriberNotFound(
            Guid subscriberId,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.NotificationSubscriberNotFound, new object[] { subscriberId }, innerException);
        }

        public static ErrorException NotificationSubscriptionRedundantAdd()
        {
            // Code only. The add and remove variants differ only by code.
            return new ErrorException(ErrorCodes.NotificationSubscriptionRedundantAdd, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException NotificationSubscriptionRedundantAdd(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.NotificationSubscriptionRedundantAdd, new object[] { }, innerException);
        }

        public static ErrorException NotificationSubscriptionRedundantRemove()
        {
            // Code only.
            return new ErrorException(ErrorCodes.NotificationSubscriptionRedundantRemove, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException NotificationSubscriptionRedundantRemove(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.NotificationSubscriptionRedundantRemove, new object[] { }, innerException);
        }

        //Snapshot errors

        public static ErrorException ImageSnapshotSourceNotFound(
            Guid sourceId)
        {
            // The source Guid is the single boxed argument.
            return new ErrorException(ErrorCodes.ImageSnapshotSourceNotFound, new object[] { sourceId });
        }

        /// <summary>
        /// Guid plus inner exception.
        /// </summary>
        public static ErrorException ImageSnapshotSourceNotFound(
            Guid sourceId,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ImageSnapshotSourceNotFound, new object[] { sourceId }, innerException);
        }

        //MuseumBox errors

        public static ErrorException MuseumBoxNotFound()
        {
            // Code only.
            return new ErrorException(ErrorCodes.MuseumBoxNotFound, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException MuseumBoxNotFound(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.MuseumBoxNotFound, new object[] { }, innerException);
        }

        //Relay errors

        public static ErrorException DeviceRelayNotFound(
            string deviceName,
            string host,
            int port,
            Guid relayId)
        {
            // Device name, host, boxed int port and boxed relay Guid, in that order. For port 80,
            // Arguments[2] is the int 80 and Arguments[3] the relay's Guid.
            return new ErrorException(ErrorCodes.DeviceRelayNotFound, new object[] { deviceName, host, port, relayId });
        }

        /// <summary>
        /// Same four-element order as above, plus the inner exception.
        /// </summary>
        public static ErrorException DeviceRelayNotFound(
            string deviceName,
            string host,
            int port,
            Guid relayId,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.DeviceRelayNotFound, new object[] { deviceName, host, port, relayId }, innerException);
        }

        //AuthenticationService Errors

        public static ErrorException AuthenticationServiceNotFound(
            Guid authenticationServiceId)
        {
            // The service's Guid is the only, boxed, argument.
            return new ErrorException(ErrorCodes.AuthenticationServiceNotFound, new object[] { authenticationServiceId });
        }

        /// <summary>
        /// Guid plus inner exception.
        /// </summary>
        public static ErrorException AuthenticationServiceNotFound(
            Guid authenticationServiceId,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.AuthenticationServiceNotFound, new object[] { authenticationServiceId }, innerException);
        }

        public static ErrorException AuthenticationServiceNotDatabase()
        {
            // Code only. The three service-kind mismatches below share this empty layout.
            return new ErrorException(ErrorCodes.AuthenticationServiceNotDatabase, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException AuthenticationServiceNotDatabase(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.AuthenticationServiceNotDatabase, new object[] { }, innerException);
        }

        public static ErrorException AuthenticationServiceNotActiveDirectory()
        {
            // Code only.
            return new ErrorException(ErrorCodes.AuthenticationServiceNotActiveDirectory, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException AuthenticationServiceNotActiveDirectory(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.AuthenticationServiceNotActiveDirectory, new object[] { }, innerException);
        }

        public static ErrorException AuthenticationServiceNotEmergency()
        {
            // Code only.
            return new ErrorException(ErrorCodes.AuthenticationServiceNotEmergency, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException AuthenticationServiceNotEmergency(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.AuthenticationServiceNotEmergency, new object[] { }, innerException);
        }

        public static ErrorException AuthenticationServiceCannotSwitchOffEmergency()
        {
            // Code only.
            return new ErrorException(ErrorCodes.AuthenticationServiceCannotSwitchOffEmergency, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException AuthenticationServiceCannotSwitchOffEmergency(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.AuthenticationServiceCannotSwitchOffEmergency, new object[] { }, innerException);
        }

        public static ErrorException AuthenticationUnauthorizedSwitch()
        {
            // Code only.
            return new ErrorException(ErrorCodes.AuthenticationUnauthorizedSwitch, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException AuthenticationUnauthorizedSwitch(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.AuthenticationUnauthorizedSwitch, new object[] { }, innerException);
        }

        public static ErrorException AuthenticationUnauthorizedEdit()
        {
            // Code only.
            return new ErrorException(ErrorCodes.AuthenticationUnauthorizedEdit, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException AuthenticationUnauthorizedEdit(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.AuthenticationUnauthorizedEdit, new object[] { }, innerException);
        }

        public static ErrorException AuthenticationEmergencyUpTime()
        {
            // Code only.
            return new ErrorException(ErrorCodes.AuthenticationEmergencyUpTime, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException AuthenticationEmergencyUpTime(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.AuthenticationEmergencyUpTime, new object[] { }, innerException);
        }

        public static ErrorException AuthenticationLdapUnauthorized()
        {
            // Code only. The LDAP factories that follow all carry no arguments and differ only in
            // their code.
            return new ErrorException(ErrorCodes.AuthenticationLdapUnauthorized, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException AuthenticationLdapUnauthorized(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.AuthenticationLdapUnauthorized, new object[] { }, innerException);
        }

        public static ErrorException AuthenticationLdapIncorrectUserNameOrPassword()
        {
            // Code only. No user name is recorded in Arguments.
            return new ErrorException(ErrorCodes.AuthenticationLdapIncorrectUserNameOrPassword, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException AuthenticationLdapIncorrectUserNameOrPassword(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.AuthenticationLdapIncorrectUserNameOrPassword, new object[] { }, innerException);
        }

        public static ErrorException AuthenticationLdapPasswordExpired()
        {
            // Code only.
            return new ErrorException(ErrorCodes.AuthenticationLdapPasswordExpired, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException AuthenticationLdapPasswordExpired(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.AuthenticationLdapPasswordExpired, new object[] { }, innerException);
        }

        public static ErrorException AuthenticationLdapAcountDisabled()
        {
            // Code only.
            return new ErrorException(ErrorCodes.AuthenticationLdapAcountDisabled, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException AuthenticationLdapAcountDisabled(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.AuthenticationLdapAcountDisabled, new object[] { }, innerException);
        }

        public static ErrorException AuthenticationLdapAcountExpired()
        {
            // Code only.
            return new ErrorException(ErrorCodes.AuthenticationLdapAcountExpired, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException AuthenticationLdapAcountExpired(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.AuthenticationLdapAcountExpired, new object[] { }, innerException);
        }

        public static ErrorException AuthenticationLdapMustChangePassword()
        {
            // Code only.
            return new ErrorException(ErrorCodes.AuthenticationLdapMustChangePassword, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException AuthenticationLdapMustChangePassword(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.AuthenticationLdapMustChangePassword, new object[] { }, innerException);
        }

        public static ErrorException AuthenticationLdapAcountLocked()
        {
            // Code only.
            return new ErrorException(ErrorCodes.AuthenticationLdapAcountLocked, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException AuthenticationLdapAcountLocked(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.AuthenticationLdapAcountLocked, new object[] { }, innerException);
        }

        public static ErrorException AuthenticationLdapUserNotInDomain()
        {
            // Code only.
            return new ErrorException(ErrorCodes.AuthenticationLdapUserNotInDomain, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException AuthenticationLdapUserNotInDomain(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.AuthenticationLdapUserNotInDomain, new object[] { }, innerException);
        }

        public static ErrorException AuthenticationLdapIncorrectDomainName()
        {
            // Code only.
            return new ErrorException(ErrorCodes.AuthenticationLdapIncorrectDomainName, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException AuthenticationLdapIncorrectDomainName(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.AuthenticationLdapIncorrectDomainName, new object[] { }, innerException);
        }

        public static ErrorException AuthenticationLdapServerUnavailable()
        {
            // Code only.
            return new ErrorException(ErrorCodes.AuthenticationLdapServerUnavailable, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException AuthenticationLdapServerUnavailable(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.AuthenticationLdapServerUnavailable, new object[] { }, innerException);
        }

        public static ErrorException AuthenticationFailed(
            string reason)
        {
            // The reason text is the only argument, passed through as given.
            return new ErrorException(ErrorCodes.AuthenticationFailed, new object[] { reason });
        }

        /// <summary>
        /// Reason plus inner exception.
        /// </summary>
        public static ErrorException AuthenticationFailed(
            string reason,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.AuthenticationFailed, new object[] { reason }, innerException);
        }

        public static ErrorException BasicAuthenticationError(
            string reason)
        {
            // Single reason string under its own code, separate from AuthenticationFailed.
            return new ErrorException(ErrorCodes.BasicAuthenticationError, new object[] { reason });
        }

        /// <summary>
        /// Reason plus inner exception.
        /// </summary>
        public static ErrorException BasicAuthenticationError(
            string reason,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.BasicAuthenticationError, new object[] { reason }, innerException);
        }

        public static ErrorException SessionNotFound(
            string user)
        {
            // The user name is the only argument.
            return new ErrorException(ErrorCodes.SessionNotFound, new object[] { user });
        }

        /// <summary>
        /// User name plus inner exception.
        /// </summary>
        public static ErrorException SessionNotFound(
            string user,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.SessionNotFound, new object[] { user }, innerException);
        }

        public static ErrorException UnauthorizedSessionDelete()
        {
            // Code only.
            return new ErrorException(ErrorCodes.UnauthorizedSessionDelete, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException UnauthorizedSessionDelete(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.UnauthorizedSessionDelete, new object[] { }, innerException);
        }

        public static ErrorException FailedToCreateSession(
            string user)
        {
            // User name at position 0.
            return new ErrorException(ErrorCodes.FailedToCreateSession, new object[] { user });
        }

        /// <summary>
        /// User name plus inner exception.
        /// </summary>
        public static ErrorException FailedToCreateSession(
            string user,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.FailedToCreateSession, new object[] { user }, innerException);
        }

        public static ErrorException SessionTokenMismatch()
        {
            // Code only. Neither token value is stored.
            return new ErrorException(ErrorCodes.SessionTokenMismatch, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException SessionTokenMismatch(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.SessionTokenMismatch, new object[] { }, innerException);
        }

        //Schedule Errors

        public static ErrorException ScheduleFixed(
            string name,
            Guid id)
        {
            // Schedule name first, then its boxed Guid. The in-use and periods-mix errors below
            // use the same two-value layout.
            return new ErrorException(ErrorCodes.ScheduleFixed, new object[] { name, id });
        }

        /// <summary>
        /// Name, Guid, then the inner exception.
        /// </summary>
        public static ErrorException ScheduleFixed(
            string name,
            Guid id,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ScheduleFixed, new object[] { name, id }, innerException);
        }

        public static ErrorException SchedulePeriodsMix(
            string name,
            Guid id)
        {
            // Same name-then-Guid layout under its own code.
            return new ErrorException(ErrorCodes.SchedulePeriodsMix, new object[] { name, id });
        }

        /// <summary>
        /// Name and Guid plus the inner exception.
        /// </summary>
        public static ErrorException SchedulePeriodsMix(
            string name,
            Guid id,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.SchedulePeriodsMix, new object[] { name, id }, innerException);
        }

        public static ErrorException ScheduleInUse(
            string name,
            Guid id)
        {
            // Same name-then-Guid layout under its own code.
            return new ErrorException(ErrorCodes.ScheduleInUse, new object[] { name, id });
        }

        /// <summary>
        /// Name and Guid plus the inner exception.
        /// </summary>
        public static ErrorException ScheduleInUse(
            string name,
            Guid id,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ScheduleInUse, new object[] { name, id }, innerException);
        }

        //Credentials Errors

        public static ErrorException CredentialsNotFound(
            Guid id)
        {
            // A single boxed Guid.
            return new ErrorException(ErrorCodes.CredentialsNotFound, new object[] { id });
        }

        /// <summary>
        /// Guid plus inner exception.
        /// </summary>
        public static ErrorException CredentialsNotFound(
            Guid id,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.CredentialsNotFound, new object[] { id }, innerException);
        }

        //EntityBag errors

        public static ErrorException EntityBagNotFound(
            string entityId,
            string entityType)
        {
            // Entity id and entity type as two strings. The id is a string here, unlike the Guid
            // ids used elsewhere.
            return new ErrorException(ErrorCodes.EntityBagNotFound, new object[] { entityId, entityType });
        }

        /// <summary>
        /// Id and type plus the inner exception.
        /// </summary>
        public static ErrorException EntityBagNotFound(
            string entityId,
            string entityType,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.EntityBagNotFound, new object[] { entityId, entityType }, innerException);
        }

        public static ErrorException EntityBagResourceNotFound(
            string entityId)
        {
            // Only the entity id, at position 0.
            return new ErrorException(ErrorCodes.EntityBagResourceNotFound, new object[] { entityId });
        }

        /// <summary>
        /// Id plus inner exception.
        /// </summary>
        public static ErrorException EntityBagResourceNotFound(
            string entityId,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.EntityBagResourceNotFound, new object[] { entityId }, innerException);
        }

        public static ErrorException EntityBagCannotChangeIdNorType(
            string entityId,
            string entityType)
        {
            // Id and type in the same order as EntityBagNotFound.
            return new ErrorException(ErrorCodes.EntityBagCannotChangeIdNorType, new object[] { entityId, entityType });
        }

        /// <summary>
        /// Id and type plus the inner exception.
        /// </summary>
        public static ErrorException EntityBagCannotChangeIdNorType(
            string entityId,
            string entityType,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.EntityBagCannotChangeIdNorType, new object[] { entityId, entityType }, innerException);
        }

        //Stream errors

        public static ErrorException StreamNotFound(
            Guid entityId)
        {
            // A single boxed Guid, named entityId.
            return new ErrorException(ErrorCodes.StreamNotFound, new object[] { entityId });
        }

        /// <summary>
        /// Guid plus inner exception.
        /// </summary>
        public static ErrorException StreamNotFound(
            Guid entityId,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.StreamNotFound, new object[] { entityId }, innerException);
        }

        /// <summary>
        /// Stream Guid first and resource Guid second. Both are Guids, so swapping them at a call
        /// site compiles but reverses their positions in Arguments.
        /// </summary>
        public static ErrorException StreamNotBelongsToResource(
            Guid streamId,
            Guid resourceId)
        {
            return new ErrorException(ErrorCodes.StreamNotBelongsToResource, new object[] { streamId, resourceId });
        }

        /// <summary>
        /// Same stream-then-resource order as above, plus the inner exception.
        /// </summary>
        public static ErrorException StreamNotBelongsToResource(
            Guid streamId,
            Guid resourceId,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.StreamNotBelongsToResource, new object[] { streamId, resourceId }, innerException);
        }

        //ResourceManager Errors

        public static ErrorException FeatureNotFound(
            Guid id)
        {
            // A single boxed Guid. The not-found factories that follow share this one-Guid layout
            // and differ only by code.
            return new ErrorException(ErrorCodes.FeatureNotFound, new object[] { id });
        }

        /// <summary>
        /// Guid plus inner exception.
        /// </summary>
        public static ErrorException FeatureNotFound(
            Guid id,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.FeatureNotFound, new object[] { id }, innerException);
        }

        /// <summary>
        /// Single Guid argument.
        /// </summary>
        public static ErrorException MaskNotFound(
            Guid id)
        {
            return new ErrorException(ErrorCodes.MaskNotFound, new object[] { id });
        }

        /// <summary>
        /// Guid plus inner exception.
        /// </summary>
        public static ErrorException MaskNotFound(
            Guid id,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.MaskNotFound, new object[] { id }, innerException);
        }

        /// <summary>
        /// Single Guid argument.
        /// </summary>
        public static ErrorException MapNotFound(
            Guid id)
        {
            return new ErrorException(ErrorCodes.MapNotFound, new object[] { id });
        }

        /// <summary>
        /// Guid plus inner exception.
        /// </summary>
        public static ErrorException MapNotFound(
            Guid id,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.MapNotFound, new object[] { id }, innerException);
        }

        /// <summary>
        /// Single Guid argument.
        /// </summary>
        public static ErrorException ResourceNotFound(
            Guid id)
        {
            return new ErrorException(ErrorCodes.ResourceNotFound, new object[] { id });
        }

        /// <summary>
        /// Guid plus inner exception.
        /// </summary>
        public static ErrorException ResourceNotFound(
            Guid id,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ResourceNotFound, new object[] { id }, innerException);
        }

        /// <summary>
        /// Name first, then the Guid, unlike the plain Guid-only not-found errors around it.
        /// </summary>
        public static ErrorException ResourceGroupNotFound(
            string name,
            Guid id)
        {
            return new ErrorException(ErrorCodes.ResourceGroupNotFound, new object[] { name, id });
        }

        /// <summary>
        /// Name and Guid plus the inner exception.
        /// </summary>
        public static ErrorException ResourceGroupNotFound(
            string name,
            Guid id,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ResourceGroupNotFound, new object[] { name, id }, innerException);
        }

        /// <summary>
        /// Single Guid argument.
        /// </summary>
        public static ErrorException RuleNotFound(
            Guid id)
        {
            return new ErrorException(ErrorCodes.RuleNotFound, new object[] { id });
        }

        /// <summary>
        /// Guid plus inner exception.
        /// </summary>
        public static ErrorException RuleNotFound(
            Guid id,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.RuleNotFound, new object[] { id }, innerException);
        }

        /// <summary>
        /// Single Guid argument.
        /// </summary>
        public static ErrorException ScheduleNotFound(
            Guid id)
        {
            return new ErrorException(ErrorCodes.ScheduleNotFound, new object[] { id });
        }

        /// <summary>
        /// Guid plus inner exception.
        /// </summary>
        public static ErrorException ScheduleNotFound(
            Guid id,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ScheduleNotFound, new object[] { id }, innerException);
        }

        /// <summary>
        /// Single Guid argument.
        /// </summary>
        public static ErrorException ServerNotFound(
            Guid id)
        {
            return new ErrorException(ErrorCodes.ServerNotFound, new object[] { id });
        }

        /// <summary>
        /// Guid plus inner exception.
        /// </summary>
        public static ErrorException ServerNotFound(
            Guid id,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ServerNotFound, new object[] { id }, innerException);
        }

        /// <summary>
        /// Single Guid argument.
        /// </summary>
        public static ErrorException DeviceNotFound(
            Guid id)
        {
            return new ErrorException(ErrorCodes.DeviceNotFound, new object[] { id });
        }

        /// <summary>
        /// Guid plus inner exception.
        /// </summary>
        public static ErrorException DeviceNotFound(
            Guid id,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.DeviceNotFound, new object[] { id }, innerException);
        }

        /// <summary>
        /// Single Guid argument.
        /// </summary>
        public static ErrorException ParentNvrNotFound(
            Guid id)
        {
            return new ErrorException(ErrorCodes.ParentNvrNotFound, new object[] { id });
        }

        /// <summary>
        /// Guid plus inner exception.
        /// </summary>
        public static ErrorException ParentNvrNotFound(
            Guid id,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ParentNvrNotFound, new object[] { id }, innerException);
        }

        /// <summary>
        /// Looks up by name, so the argument is a string rather than a Guid.
        /// </summary>
        public static ErrorException ServerNameNotFound(
            string name)
        {
            return new ErrorException(ErrorCodes.ServerNameNotFound, new object[] { name });
        }

        /// <summary>
        /// Name plus inner exception.
        /// </summary>
        public static ErrorException ServerNameNotFound(
            string name,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ServerNameNotFound, new object[] { name }, innerException);
        }

        //ServerSchema Errors

        public static ErrorException ServerSystemUniqueIdNotFound(
            string systemUniqueId)
        {
            // The system unique id is kept as a string at position 0.
            return new ErrorException(ErrorCodes.ServerSystemUniqueIdNotFound, new object[] { systemUniqueId });
        }

        /// <summary>
        /// Id plus inner exception.
        /// </summary>
        public static ErrorException ServerSystemUniqueIdNotFound(
            string systemUniqueId,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ServerSystemUniqueIdNotFound, new object[] { systemUniqueId }, innerException);
        }

        public static ErrorException ServersLoadingFailed(
            string serverType)
        {
            // The server type text is the only argument.
            return new ErrorException(ErrorCodes.ServersLoadingFailed, new object[] { serverType });
        }

        /// <summary>
        /// Server type plus inner exception.
        /// </summary>
        public static ErrorException ServersLoadingFailed(
            string serverType,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ServersLoadingFailed, new object[] { serverType }, innerException);
        }

        public static ErrorException ServerUpdateFailed(
            string serverType,
            string reason)
        {
            // Server type first and reason second.
            return new ErrorException(ErrorCodes.ServerUpdateFailed, new object[] { serverType, reason });
        }

        /// <summary>
        /// Type and reason plus the inner exception.
        /// </summary>
        public static ErrorException ServerUpdateFailed(
            string serverType,
            string reason,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ServerUpdateFailed, new object[] { serverType, reason }, innerException);
        }

        public static ErrorException ServerCreateFailedEmptyEndPoints()
        {
            // Code only.
            return new ErrorException(ErrorCodes.ServerCreateFailedEmptyEndPoints, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException ServerCreateFailedEmptyEndPoints(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ServerCreateFailedEmptyEndPoints, new object[] { }, innerException);
        }

        public static ErrorException ServerCreateFailedAlreadyExistsType(
            string serverType)
        {
            // The server type text is at position 0.
            return new ErrorException(ErrorCodes.ServerCreateFailedAlreadyExistsType, new object[] { serverType });
        }

        /// <summary>
        /// Server type plus inner exception.
        /// </summary>
        public static ErrorException ServerCreateFailedAlreadyExistsType(
            string serverType,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ServerCreateFailedAlreadyExistsType, new object[] { serverType }, innerException);
        }

        //UserManager Errors

        public static ErrorException UserNotFound(
            Guid id)
        {
            // A single boxed Guid. UserNameNotFound below takes the string name instead.
            return new ErrorException(ErrorCodes.UserNotFound, new object[] { id });
        }

        /// <summary>
        /// Guid plus inner exception.
        /// </summary>
        public static ErrorException UserNotFound(
            Guid id,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.UserNotFound, new object[] { id }, innerException);
        }

        public static ErrorException UserNameNotFound(
            string userName)
        {
            // The user name string is at position 0.
            return new ErrorException(ErrorCodes.UserNameNotFound, new object[] { userName });
        }

        /// <summary>
        /// User name plus inner exception.
        /// </summary>
        public static ErrorException UserNameNotFound(
            string userName,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.UserNameNotFound, new object[] { userName }, innerException);
        }

        public static ErrorException UserNameIsUnique(
            string userName)
        {
            // The conflicting user name is the only argument.
            return new ErrorException(ErrorCodes.UserNameIsUnique, new object[] { userName });
        }

        /// <summary>
        /// User name plus inner exception.
        /// </summary>
        public static ErrorException UserNameIsUnique(
            string userName,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.UserNameIsUnique, new object[] { userName }, innerException);
        }

        public static ErrorException UserCannotBeDeleted(
            string userName)
        {
            // The user name is the only argument.
            return new ErrorException(ErrorCodes.UserCannotBeDeleted, new object[] { userName });
        }

        /// <summary>
        /// User name plus inner exception.
        /// </summary>
        public static ErrorException UserCannotBeDeleted(
            string userName,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.UserCannotBeDeleted, new object[] { userName }, innerException);
        }

        public static ErrorException UserNameOrPasswordWrong()
        {
            // Code only. Neither the name nor the password is recorded in Arguments.
            return new ErrorException(ErrorCodes.UserNameOrPasswordWrong, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException UserNameOrPasswordWrong(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.UserNameOrPasswordWrong, new object[] { }, innerException);
        }

        public static ErrorException UserPasswordStayTheSame()
        {
            // Code only.
            return new ErrorException(ErrorCodes.UserPasswordStayTheSame, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException UserPasswordStayTheSame(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.UserPasswordStayTheSame, new object[] { }, innerException);
        }

        public static ErrorException UserContactMismatch(
            string contactDescription,
            Guid contactId,
            string userName)
        {
            // Contact description, contact Guid, then user name. Only position 1 is a Guid.
            return new ErrorException(ErrorCodes.UserContactMismatch, new object[] { contactDescription, contactId, userName });
        }

        /// <summary>
        /// Same three-value order as above, plus the inner exception.
        /// </summary>
        public static ErrorException UserContactMismatch(
            string contactDescription,
            Guid contactId,
            string userName,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.UserContactMismatch, new object[] { contactDescription, contactId, userName }, innerException);
        }

        public static ErrorException UserFixedCannotUpdateThisProperty(
            string userName,
            string property)
        {
            // User name first and property name second.
            return new ErrorException(ErrorCodes.UserFixedCannotUpdateThisProperty, new object[] { userName, property });
        }

        /// <summary>
        /// Name and property plus the inner exception.
        /// </summary>
        public static ErrorException UserFixedCannotUpdateThisProperty(
            string userName,
            string property,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.UserFixedCannotUpdateThisProperty, new object[] { userName, property }, innerException);
        }

        //UserGroupManager Errors

        public static ErrorException UserGroupNotFound(
            Guid id)
        {
            // A single boxed Guid.
            return new ErrorException(ErrorCodes.UserGroupNotFound, new object[] { id });
        }

        /// <summary>
        /// Guid plus inner exception.
        /// </summary>
        public static ErrorException UserGroupNotFound(
            Guid id,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.UserGroupNotFound, new object[] { id }, innerException);
        }

        public static ErrorException UserGroupsListHasDuplication(
            string id)
        {
            // Takes the duplicated id as a string, not a Guid.
            return new ErrorException(ErrorCodes.UserGroupsListHasDuplication, new object[] { id });
        }

        /// <summary>
        /// Id string plus inner exception.
        /// </summary>
        public static ErrorException UserGroupsListHasDuplication(
            string id,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.UserGroupsListHasDuplication, new object[] { id }, innerException);
        }

        public static ErrorException UserGroupNameIsUnique(
            string userGroupName)
        {
            // The group name is at position 0.
            return new ErrorException(ErrorCodes.UserGroupNameIsUnique, new object[] { userGroupName });
        }

        /// <summary>
        /// Group name plus inner exception.
        /// </summary>
        public static ErrorException UserGroupNameIsUnique(
            string userGroupName,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.UserGroupNameIsUnique, new object[] { userGroupName }, innerException);
        }

        public static ErrorException UserGroupForServiceNotFound(
            string userGroupName,
            string authenticationService)
        {
            // Group name first and authentication service text second.
            return new ErrorException(ErrorCodes.UserGroupForServiceNotFound, new object[] { userGroupName, authenticationService });
        }

        /// <summary>
        /// Name and service plus the inner exception.
        /// </summary>
        public static ErrorException UserGroupForServiceNotFound(
            string userGroupName,
            string authenticationService,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.UserGroupForServiceNotFound, new object[] { userGroupName, authenticationService }, innerException);
        }

        public static ErrorException UserGroupCannotBeDelete(
            Guid id)
        {
            // A single boxed Guid.
            return new ErrorException(ErrorCodes.UserGroupCannotBeDelete, new object[] { id });
        }

        /// <summary>
        /// Guid plus inner exception.
        /// </summary>
        public static ErrorException UserGroupCannotBeDelete(
            Guid id,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.UserGroupCannotBeDelete, new object[] { id }, innerException);
        }

        public static ErrorException UserGroupFixedCannotUpdateThisProperty(
            string userName,
            string property)
        {
            // The parameter called userName comes first and the property second, the same order as
            // the user-level counterpart.
            return new ErrorException(ErrorCodes.UserGroupFixedCannotUpdateThisProperty, new object[] { userName, property });
        }

        /// <summary>
        /// Same two-string order plus the inner exception.
        /// </summary>
        public static ErrorException UserGroupFixedCannotUpdateThisProperty(
            string userName,
            string property,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.UserGroupFixedCannotUpdateThisProperty, new object[] { userName, property }, innerException);
        }

        public static ErrorException UserGroupAdministratorsCannotRemoveAdmin()
        {
            // Code only.
            return new ErrorException(ErrorCodes.UserGroupAdministratorsCannotRemoveAdmin, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException UserGroupAdministratorsCannotRemoveAdmin(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.UserGroupAdministratorsCannotRemoveAdmin, new object[] { }, innerException);
        }

        //ViewManager Errors

        public static ErrorException LayoutItemNotFound(
            Guid id)
        {
            // A single boxed Guid.
            return new ErrorException(ErrorCodes.LayoutItemNotFound, new object[] { id });
        }

        /// <summary>
        /// Guid plus inner exception.
        /// </summary>
        public static ErrorException LayoutItemNotFound(
            Guid id,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.LayoutItemNotFound, new object[] { id }, innerException);
        }

        public static ErrorException LayoutItemMismatch(
            Guid viewId)
        {
            // The view's Guid is the only argument.
            return new ErrorException(ErrorCodes.LayoutItemMismatch, new object[] { viewId });
        }

        /// <summary>
        /// Guid plus inner exception.
        /// </summary>
        public static ErrorException LayoutItemMismatch(
            Guid viewId,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.LayoutItemMismatch, new object[] { viewId }, innerException);
        }

        //AccountManager Errors

        public static ErrorException NoPendingCodeToResetAdminPassword()
        {
            // Code only.
            return new ErrorException(ErrorCodes.NoPendingCodeToResetAdminPassword, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException NoPendingCodeToResetAdminPassword(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.NoPendingCodeToResetAdminPassword, new object[] { }, innerException);
        }

        //DeviceManager Errors

        public static ErrorException CopyResourceSettingsDeviceMismatch()
        {
            // Code only.
            return new ErrorException(ErrorCodes.CopyResourceSettingsDeviceMismatch, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException CopyResourceSettingsDeviceMismatch(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.CopyResourceSettingsDeviceMismatch, new object[] { }, innerException);
        }

        public static ErrorException VideoReourceNotMarkedAs360Camera(
            Guid id)
        {
            // A single boxed Guid for the resource.
            return new ErrorException(ErrorCodes.VideoReourceNotMarkedAs360Camera, new object[] { id });
        }

        /// <summary>
        /// Guid plus inner exception.
        /// </summary>
        public static ErrorException VideoReourceNotMarkedAs360Camera(
            Guid id,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.VideoReourceNotMarkedAs360Camera, new object[] { id }, innerException);
        }

        public static ErrorException CantGetPrestestsForVideoResource(
            Guid id)
        {
            // A single boxed Guid for the resource.
            return new ErrorException(ErrorCodes.CantGetPrestestsForVideoResource, new object[] { id });
        }

        /// <summary>
        /// Guid plus inner exception.
        /// </summary>
        public static ErrorException CantGetPrestestsForVideoResource(
            Guid id,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.CantGetPrestestsForVideoResource, new object[] { id }, innerException);
        }

        //AuthorizationManager Errors

        public static ErrorException OptionIdNotFound(Guid id)
        {
            // A single boxed Guid; this overload's parameters sit on the same line as its name.
            return new ErrorException(ErrorCodes.OptionIdNotFound, new object[] { id });
        }

        /// <summary>
        /// Guid plus inner exception.
        /// </summary>
        public static ErrorException OptionIdNotFound(
            Guid id,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.OptionIdNotFound, new object[] { id }, innerException);
        }

        //AuthorizationRoleManager Errors

        public static ErrorException AuthorizationRoleNotFound()
        {
            // Code only. No role id or name is recorded.
            return new ErrorException(ErrorCodes.AuthorizationRoleNotFound, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException AuthorizationRoleNotFound(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.AuthorizationRoleNotFound, new object[] { }, innerException);
        }

        public static ErrorException AuthorizationRoleAlreadyExists(
            string authorizationRoleName)
        {
            // The existing role name is at position 0.
            return new ErrorException(ErrorCodes.AuthorizationRoleAlreadyExists, new object[] { authorizationRoleName });
        }

        /// <summary>
        /// Role name plus inner exception.
        /// </summary>
        public static ErrorException AuthorizationRoleAlreadyExists(
            string authorizationRoleName,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.AuthorizationRoleAlreadyExists, new object[] { authorizationRoleName }, innerException);
        }

        public static ErrorException DeleteAuthorizationRoleFailed()
        {
            // Code only.
            return new ErrorException(ErrorCodes.DeleteAuthorizationRoleFailed, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException DeleteAuthorizationRoleFailed(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.DeleteAuthorizationRoleFailed, new object[] { }, innerException);
        }

        public static ErrorException AuthorizationRoleUpdateIsNotAllowed()
        {
            // Code only.
            return new ErrorException(ErrorCodes.AuthorizationRoleUpdateIsNotAllowed, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException AuthorizationRoleUpdateIsNotAllowed(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.AuthorizationRoleUpdateIsNotAllowed, new object[] { }, innerException);
        }

        //NotificationManager
        public static ErrorException MailServerUnknownError()
        {
            // Code only.
            return new ErrorException(ErrorCodes.MailServerUnknownError, new object[] { });
        }

        /// <summary>
        /// Empty array; the underlying mail failure survives only as InnerException.
        /// </summary>
        public static ErrorException MailServerUnknownError(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.MailServerUnknownError, new object[] { }, innerException);
        }

        public static ErrorException InvalidUrl(
            string url)
        {
            // The rejected URL text is kept as given.
            return new ErrorException(ErrorCodes.InvalidUrl, new object[] { url });
        }

        /// <summary>
        /// URL plus inner exception.
        /// </summary>
        public static ErrorException InvalidUrl(
            string url,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.InvalidUrl, new object[] { url }, innerException);
        }

        //NetworkManager Errors

        public static ErrorException ASMultipleNetworkInterfaces()
        {
            // Code only.
            return new ErrorException(ErrorCodes.ASMultipleNetworkInterfaces, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException ASMultipleNetworkInterfaces(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ASMultipleNetworkInterfaces, new object[] { }, innerException);
        }

        public static ErrorException InvalidIPSettings(
            string settings)
        {
            // The settings arrive as one string at position 0.
            return new ErrorException(ErrorCodes.InvalidIPSettings, new object[] { settings });
        }

        /// <summary>
        /// Settings text plus inner exception.
        /// </summary>
        public static ErrorException InvalidIPSettings(
            string settings,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.InvalidIPSettings, new object[] { settings }, innerException);
        }

        //ExportManager Errors

        public static ErrorException ExportMediaError(
            string reason)
        {
            // The reason text is the only argument.
            return new ErrorException(ErrorCodes.ExportMediaError, new object[] { reason });
        }

        /// <summary>
        /// Reason plus inner exception.
        /// </summary>
        public static ErrorException ExportMediaError(
            string reason,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ExportMediaError, new object[] { reason }, innerException);
        }

        public static ErrorException ExportMediaRequestNoItems()
        {
            // Code only.
            return new ErrorException(ErrorCodes.ExportMediaRequestNoItems, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException ExportMediaRequestNoItems(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ExportMediaRequestNoItems, new object[] { }, innerException);
        }

        public static ErrorException ExportMediaInvalidDateRange(
            string startTime,
            string endTime)
        {
            // Start then end, both already strings, so no date formatting happens here.
            return new ErrorException(ErrorCodes.ExportMediaInvalidDateRange, new object[] { startTime, endTime });
        }

        /// <summary>
        /// Same start-then-end order plus the inner exception.
        /// </summary>
        public static ErrorException ExportMediaInvalidDateRange(
            string startTime,
            string endTime,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ExportMediaInvalidDateRange, new object[] { startTime, endTime }, innerException);
        }

        public static ErrorException ExportMediaInvalidTimeSpan(
            int maxDays)
        {
            // The day limit is a boxed int. ExportMediaInvalidTimeSpan(7) yields Arguments {7}.
            return new ErrorException(ErrorCodes.ExportMediaInvalidTimeSpan, new object[] { maxDays });
        }

        /// <summary>
        /// Boxed limit plus inner exception.
        /// </summary>
        public static ErrorException ExportMediaInvalidTimeSpan(
            int maxDays,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ExportMediaInvalidTimeSpan, new object[] { maxDays }, innerException);
        }

        public static ErrorException ExportMediaNoRecordings(
            string name,
            Guid id)
        {
            // Name first, then the boxed Guid.
            return new ErrorException(ErrorCodes.ExportMediaNoRecordings, new object[] { name, id });
        }

        /// <summary>
        /// Name and Guid plus the inner exception.
        /// </summary>
        public static ErrorException ExportMediaNoRecordings(
            string name,
            Guid id,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ExportMediaNoRecordings, new object[] { name, id }, innerException);
        }

        public static ErrorException ExportMediaNoRecordingsForDateRange(
            string startTime,
            string endTime,
            string name,
            Guid id)
        {
            // Start, end, name, Guid. The two time strings come first here, whereas
            // ExportMediaNoRecordings puts the name first.
            return new ErrorException(ErrorCodes.ExportMediaNoRecordingsForDateRange, new object[] { startTime, endTime, name, id });
        }

        /// <summary>
        /// Same four-element order as above, plus the inner exception.
        /// </summary>
        public static ErrorException ExportMediaNoRecordingsForDateRange(
            string startTime,
            string endTime,
            string name,
            Guid id,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ExportMediaNoRecordingsForDateRange, new object[] { startTime, endTime, name, id }, innerException);
        }

        public static ErrorException ExportMediaNotFound(
            Guid id)
        {
            // A single boxed Guid.
            return new ErrorException(ErrorCodes.ExportMediaNotFound, new object[] { id });
        }

        /// <summary>
        /// Guid plus inner exception.
        /// </summary>
        public static ErrorException ExportMediaNotFound(
            Guid id,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ExportMediaNotFound, new object[] { id }, innerException);
        }

        public static ErrorException ExportMediaAborted()
        {
            // Code only. The server-side abort below has its own code and a reason.
            return new ErrorException(ErrorCodes.ExportMediaAborted, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException ExportMediaAborted(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ExportMediaAborted, new object[] { }, innerException);
        }

        public static ErrorException ExportMediaAbortedByServer(
            string reason)
        {
            // The reason text is the only argument.
            return new ErrorException(ErrorCodes.ExportMediaAbortedByServer, new object[] { reason });
        }

        /// <summary>
        /// Reason plus inner exception.
        /// </summary>
        public static ErrorException ExportMediaAbortedByServer(
            string reason,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ExportMediaAbortedByServer, new object[] { reason }, innerException);
        }

        public static ErrorException ExportMediaPipeConnectionFaulted(
            string endpoint)
        {
            // The endpoint text is at position 0.
            return new ErrorException(ErrorCodes.ExportMediaPipeConnectionFaulted, new object[] { endpoint });
        }

        /// <summary>
        /// Endpoint plus inner exception.
        /// </summary>
        public static ErrorException ExportMediaPipeConnectionFaulted(
            string endpoint,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ExportMediaPipeConnectionFaulted, new object[] { endpoint }, innerException);
        }

        public static ErrorException ExportMediaPartialSuccess()
        {
            // Code only. A partial outcome is reported through this exception type like any
            // failure.
            return new ErrorException(ErrorCodes.ExportMediaPartialSuccess, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException ExportMediaPartialSuccess(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ExportMediaPartialSuccess, new object[] { }, innerException);
        }

        public static ErrorException ExportMediaSourcePartiallyExported()
        {
            // Code only.
            return new ErrorException(ErrorCodes.ExportMediaSourcePartiallyExported, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException ExportMediaSourcePartiallyExported(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ExportMediaSourcePartiallyExported, new object[] { }, innerException);
        }

        public static ErrorException ExportMediaIncludePlayerFail(
            string path)
        {
            // The path is the only argument.
            return new ErrorException(ErrorCodes.ExportMediaIncludePlayerFail, new object[] { path });
        }

        /// <summary>
        /// Path plus inner exception.
        /// </summary>
        public static ErrorException ExportMediaIncludePlayerFail(
            string path,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ExportMediaIncludePlayerFail, new object[] { path }, innerException);
        }

        //HdDeviceDriver Errors

        public static ErrorException ErrorSetProtocol()
        {
            // Code only.
            return new ErrorException(ErrorCodes.ErrorSetProtocol, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException ErrorSetProtocol(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ErrorSetProtocol, new object[] { }, innerException);
        }

        public static ErrorException DeviceMismatch(
            string host,
            int port,
            string modelName)
        {
            // Host, boxed int port, then model name.
            return new ErrorException(ErrorCodes.DeviceMismatch, new object[] { host, port, modelName });
        }

        /// <summary>
        /// Same three-value order plus the inner exception.
        /// </summary>
        public static ErrorException DeviceMismatch(
            string host,
            int port,
            string modelName,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.DeviceMismatch, new object[] { host, port, modelName }, innerException);
        }

        //IStorage Errors

        public static ErrorException ErrorCopyStream()
        {
            // Code only. The three copy errors here differ only by code.
            return new ErrorException(ErrorCodes.ErrorCopyStream, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException ErrorCopyStream(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ErrorCopyStream, new object[] { }, innerException);
        }

        public static ErrorException ErrorCopyRedcording()
        {
            // Code only.
            return new ErrorException(ErrorCodes.ErrorCopyRedcording, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException ErrorCopyRedcording(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ErrorCopyRedcording, new object[] { }, innerException);
        }

        public static ErrorException ErrorCopyImaging()
        {
            // Code only.
            return new ErrorException(ErrorCodes.ErrorCopyImaging, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException ErrorCopyImaging(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ErrorCopyImaging, new object[] { }, innerException);
        }

        //SearchManager Errors

        public static ErrorException SearchSessionNotFound(
                string id)
        {
            // The id is a string, not a Guid.
            return new ErrorException(ErrorCodes.SearchSessionNotFound, new object[] { id });
        }

        /// <summary>
        /// Id plus inner exception.
        /// </summary>
        public static ErrorException SearchSessionNotFound(
                string id,
                Exception innerException)
        {
            return new ErrorException(ErrorCodes.SearchSessionNotFound, new object[] { id }, innerException);
        }

        public static ErrorException NVRNotFound(
                string id)
        {
            // The id is kept as a string at position 0.
            return new ErrorException(ErrorCodes.NVRNotFound, new object[] { id });
        }

        /// <summary>
        /// Id plus inner exception.
        /// </summary>
        public static ErrorException NVRNotFound(
                string id,
                Exception innerException)
        {
            return new ErrorException(ErrorCodes.NVRNotFound, new object[] { id }, innerException);
        }

        public static ErrorException SearchFailed(
                string id)
        {
            // Single id string.
            return new ErrorException(ErrorCodes.SearchFailed, new object[] { id });
        }

        /// <summary>
        /// Id plus inner exception.
        /// </summary>
        public static ErrorException SearchFailed(
                string id,
                Exception innerException)
        {
            return new ErrorException(ErrorCodes.SearchFailed, new object[] { id }, innerException);
        }

        public static ErrorException SearchWasAborted(
                string id)
        {
            // Single id string under the aborted code.
            return new ErrorException(ErrorCodes.SearchWasAborted, new object[] { id });
        }

        /// <summary>
        /// Id plus inner exception.
        /// </summary>
        public static ErrorException SearchWasAborted(
                string id,
                Exception innerException)
        {
            return new ErrorException(ErrorCodes.SearchWasAborted, new object[] { id }, innerException);
        }

        //JpegCompressor Errors

        public static ErrorException ImageNotFound()
        {
            // Code only.
            return new ErrorException(ErrorCodes.ImageNotFound, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException ImageNotFound(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ImageNotFound, new object[] { }, innerException);
        }

        //JpegRequestStream Errors

        public static ErrorException DownloadPlaybackImageError()
        {
            // Code only.
            return new ErrorException(ErrorCodes.DownloadPlaybackImageError, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException DownloadPlaybackImageError(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.DownloadPlaybackImageError, new object[] { }, innerException);
        }

        //NvrManager Errors

        public static ErrorException NVRLoadingFailed()
        {
            // Code only.
            return new ErrorException(ErrorCodes.NVRLoadingFailed, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException NVRLoadingFailed(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.NVRLoadingFailed, new object[] { }, innerException);
        }

        public static ErrorException NVREmptyEndPoints(
            string name)
        {
            // The NVR name is the only argument.
            return new ErrorException(ErrorCodes.NVREmptyEndPoints, new object[] { name });
        }

        /// <summary>
        /// Name plus inner exception.
        /// </summary>
        public static ErrorException NVREmptyEndPoints(
            string name,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.NVREmptyEndPoints, new object[] { name }, innerException);
        }

        public static ErrorException NVRAlreadyInAddProcess(
            string host,
            int port)
        {
            // Host, then the boxed int port.
            return new ErrorException(ErrorCodes.NVRAlreadyInAddProcess, new object[] { host, port });
        }

        /// <summary>
        /// Host and port plus the inner exception.
        /// </summary>
        public static ErrorException NVRAlreadyInAddProcess(
            string host,
            int port,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.NVRAlreadyInAddProcess, new object[] { host, port }, innerException);
        }

        public static ErrorException NVRMismatch(
            string host,
            int port,
            string expectedSystemUniqueId)
        {
            // Host, boxed port and the expected unique id, in that order.
            return new ErrorException(ErrorCodes.NVRMismatch, new object[] { host, port, expectedSystemUniqueId });
        }

        /// <summary>
        /// Same three-value order plus the inner exception.
        /// </summary>
        public static ErrorException NVRMismatch(
            string host,
            int port,
            string expectedSystemUniqueId,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.NVRMismatch, new object[] { host, port, expectedSystemUniqueId }, innerException);
        }

        public static ErrorException DeviceDatabaseMismatch()
        {
            // Code only.
            return new ErrorException(ErrorCodes.DeviceDatabaseMismatch, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException DeviceDatabaseMismatch(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.DeviceDatabaseMismatch, new object[] { }, innerException);
        }

        /// <summary>
        /// Five values: this host, its port, the shared unique id, then the other host and its
        /// port. Both ports are boxed ints, so for 80 and 81 Arguments is {host, 80, id, otherHost,
        /// 81}.
        /// </summary>
        public static ErrorException NVRUniqueIdAlreadyExist(
            string host,
            int port,
            string systemUniqueId,
            string anotherHost,
            int anotherPort)
        {
            return new ErrorException(ErrorCodes.NVRUniqueIdAlreadyExist, new object[] { host, port, systemUniqueId, anotherHost, anotherPort });
        }

        /// <summary>
        /// Same five-element order as above, plus the inner exception.
        /// </summary>
        public static ErrorException NVRUniqueIdAlreadyExist(
            string host,
            int port,
            string systemUniqueId,
            string anotherHost,
            int anotherPort,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.NVRUniqueIdAlreadyExist, new object[] { host, port, systemUniqueId, anotherHost, anotherPort }, innerException);
        }

        public static ErrorException NVRModelNameMismatch(
            string host,
            int port,
            string modelName)
        {
            // Host, boxed port, then model name, the same layout as DeviceMismatch.
            return new ErrorException(ErrorCodes.NVRModelNameMismatch, new object[] { host, port, modelName });
        }

        /// <summary>
        /// Three values plus the inner exception.
        /// </summary>
        public static ErrorException NVRModelNameMismatch(
            string host,
            int port,
            string modelName,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.NVRModelNameMismatch, new object[] { host, port, modelName }, innerException);
        }

        public static ErrorException NVROperationNotAllowedByItsState(
            string name,
            string address,
            string state)
        {
            // Name, address and state, all strings, so the caller's order is all that separates
            // them.
            return new ErrorException(ErrorCodes.NVROperationNotAllowedByItsState, new object[] { name, address, state });
        }

        /// <summary>
        /// Same order plus the inner exception.
        /// </summary>
        public static ErrorException NVROperationNotAllowedByItsState(
            string name,
            string address,
            string state,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.NVROperationNotAllowedByItsState, new object[] { name, address, state }, innerException);
        }

        public static ErrorException SetRecordingScheduleFailed()
        {
            // Code only.
            return new ErrorException(ErrorCodes.SetRecordingScheduleFailed, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException SetRecordingScheduleFailed(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.SetRecordingScheduleFailed, new object[] { }, innerException);
        }

        public static ErrorException OnlyStaticModeSupported()
        {
            // Code only.
            return new ErrorException(ErrorCodes.OnlyStaticModeSupported, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException OnlyStaticModeSupported(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.OnlyStaticModeSupported, new object[] { }, innerException);
        }

        public static ErrorException NoStorage()
        {
            // Code only.
            return new ErrorException(ErrorCodes.NoStorage, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException NoStorage(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.NoStorage, new object[] { }, innerException);
        }

        public static ErrorException RestartRequestToNvrFailed(
            string nvrHost,
            int nvrPort)
        {
            // Host, then the boxed int port.
            return new ErrorException(ErrorCodes.RestartRequestToNvrFailed, new object[] { nvrHost, nvrPort });
        }

        /// <summary>
        /// Host and port plus the inner exception.
        /// </summary>
        public static ErrorException RestartRequestToNvrFailed(
            string nvrHost,
            int nvrPort,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.RestartRequestToNvrFailed, new object[] { nvrHost, nvrPort }, innerException);
        }

        public static ErrorException NVRIdAlreadyExist(
            string nvrId,
            string host,
            int port)
        {
            // The id string first, then host and boxed port.
            return new ErrorException(ErrorCodes.NVRIdAlreadyExist, new object[] { nvrId, host, port });
        }

        /// <summary>
        /// Same three-value order plus the inner exception.
        /// </summary>
        public static ErrorException NVRIdAlreadyExist(
            string nvrId,
            string host,
            int port,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.NVRIdAlreadyExist, new object[] { nvrId, host, port }, innerException);
        }

        //PtzLocker Errors

        public static ErrorException PTZLowPriority(
            string fullName,
            string userName)
        {
            // Full name first, then the user name.
            return new ErrorException(ErrorCodes.PTZLowPriority, new object[] { fullName, userName });
        }

        /// <summary>
        /// Both names plus the inner exception.
        /// </summary>
        public static ErrorException PTZLowPriority(
            string fullName,
            string userName,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.PTZLowPriority, new object[] { fullName, userName }, innerException);
        }

        // DeviceDriver Add Device Errors

        public static ErrorException AddDeviceFailed()
        {
            // Code only.
            return new ErrorException(ErrorCodes.AddDeviceFailed, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException AddDeviceFailed(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.AddDeviceFailed, new object[] { }, innerException);
        }

        public static ErrorException MinNumberOfStreamsIsMandatory()
        {
            // Code only. No stream count is recorded.
            return new ErrorException(ErrorCodes.MinNumberOfStreamsIsMandatory, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException MinNumberOfStreamsIsMandatory(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.MinNumberOfStreamsIsMandatory, new object[] { }, innerException);
        }

        // Sychronization Errors...

        public static ErrorException EncoderConfigurationIsIncompatibleOrInUse(
            Guid id)
        {
            // A single boxed Guid.
            return new ErrorException(ErrorCodes.EncoderConfigurationIsIncompatibleOrInUse, new object[] { id });
        }

        /// <summary>
        /// Guid plus inner exception.
        /// </summary>
        public static ErrorException EncoderConfigurationIsIncompatibleOrInUse(
            Guid id,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.EncoderConfigurationIsIncompatibleOrInUse, new object[] { id }, innerException);
        }

        public static ErrorException SyncDeviceFailed()
        {
            // Code only.
            return new ErrorException(ErrorCodes.SyncDeviceFailed, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException SyncDeviceFailed(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.SyncDeviceFailed, new object[] { }, innerException);
        }

        // Internal Backup Errors

        public static ErrorException BackupLocations(
            string locations)
        {
            // Locations arrive as one string, so any joining of several locations happens before
            // the call.
            return new ErrorException(ErrorCodes.BackupLocations, new object[] { locations });
        }

        /// <summary>
        /// Locations text plus inner exception.
        /// </summary>
        public static ErrorException BackupLocations(
            string locations,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.BackupLocations, new object[] { locations }, innerException);
        }

        // Backup Errors

        public static ErrorException BackupLocationSettings(
            string location)
        {
            // The single location text is at position 0.
            return new ErrorException(ErrorCodes.BackupLocationSettings, new object[] { location });
        }

        /// <summary>
        /// Location plus inner exception.
        /// </summary>
        public static ErrorException BackupLocationSettings(
            string location,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.BackupLocationSettings, new object[] { location }, innerException);
        }

        public static ErrorException BackupCopyLocation(
            string location)
        {
            // Single location argument under its own code.
            return new ErrorException(ErrorCodes.BackupCopyLocation, new object[] { location });
        }

        /// <summary>
        /// Location plus inner exception.
        /// </summary>
        public static ErrorException BackupCopyLocation(
            string location,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.BackupCopyLocation, new object[] { location }, innerException);
        }

        public static ErrorException BackupRestoreNvrFailed(
            string backupId,
            string SystemUniqueId)
        {
            // Backup id first, then the unique id, both strings.
            return new ErrorException(ErrorCodes.BackupRestoreNvrFailed, new object[] { backupId, SystemUniqueId });
        }

        /// <summary>
        /// Same two-string order plus the inner exception.
        /// </summary>
        public static ErrorException BackupRestoreNvrFailed(
            string backupId,
            string SystemUniqueId,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.BackupRestoreNvrFailed, new object[] { backupId, SystemUniqueId }, innerException);
        }

        public static ErrorException BackupRestoreNotAllowed(
            string backupId,
            string SystemUniqueId)
        {
            // Same backup-id-then-unique-id layout as the restore failure, under a different code.
            return new ErrorException(ErrorCodes.BackupRestoreNotAllowed, new object[] { backupId, SystemUniqueId });
        }

        /// <summary>
        /// Two ids plus the inner exception.
        /// </summary>
        public static ErrorException BackupRestoreNotAllowed(
            string backupId,
            string SystemUniqueId,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.BackupRestoreNotAllowed, new object[] { backupId, SystemUniqueId }, innerException);
        }

        public static ErrorException BackupRestoreFromLocationFailed(
            string restoreLocation)
        {
            // The restore location is the only argument.
            return new ErrorException(ErrorCodes.BackupRestoreFromLocationFailed, new object[] { restoreLocation });
        }

        /// <summary>
        /// Location plus inner exception.
        /// </summary>
        public static ErrorException BackupRestoreFromLocationFailed(
            string restoreLocation,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.BackupRestoreFromLocationFailed, new object[] { restoreLocation }, innerException);
        }

        public static ErrorException BackupFailed(
            string location)
        {
            // Single location argument.
            return new ErrorException(ErrorCodes.BackupFailed, new object[] { location });
        }

        /// <summary>
        /// Location plus inner exception.
        /// </summary>
        public static ErrorException BackupFailed(
            string location,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.BackupFailed, new object[] { location }, innerException);
        }

        public static ErrorException BackupAppServerFailed(
            string location)
        {
            // Single location argument under the app server code.
            return new ErrorException(ErrorCodes.BackupAppServerFailed, new object[] { location });
        }

        /// <summary>
        /// Location plus inner exception.
        /// </summary>
        public static ErrorException BackupAppServerFailed(
            string location,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.BackupAppServerFailed, new object[] { location }, innerException);
        }

        public static ErrorException BackupNVRFailed(
            string location)
        {
            // Single location argument under the NVR code.
            return new ErrorException(ErrorCodes.BackupNVRFailed, new object[] { location });
        }

        /// <summary>
        /// Location plus inner exception.
        /// </summary>
        public static ErrorException BackupNVRFailed(
            string location,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.BackupNVRFailed, new object[] { location }, innerException);
        }

        public static ErrorException BackupNvrDatabaseDownload(
            string nvrName,
            string nvrHost,
            int nvrPort)
        {
            // Name, host and boxed int port. The next two factories use the same three-value
            // layout under different codes.
            return new ErrorException(ErrorCodes.BackupNvrDatabaseDownload, new object[] { nvrName, nvrHost, nvrPort });
        }

        /// <summary>
        /// Three values plus the inner exception.
        /// </summary>
        public static ErrorException BackupNvrDatabaseDownload(
            string nvrName,
            string nvrHost,
            int nvrPort,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.BackupNvrDatabaseDownload, new object[] { nvrName, nvrHost, nvrPort }, innerException);
        }

        public static ErrorException NvrDatabaseDownload(
            string nvrName,
            string nvrHost,
            int nvrPort)
        {
            // Same name, host, port layout as the backup download error.
            return new ErrorException(ErrorCodes.NvrDatabaseDownload, new object[] { nvrName, nvrHost, nvrPort });
        }

        /// <summary>
        /// Three values plus the inner exception.
        /// </summary>
        public static ErrorException NvrDatabaseDownload(
            string nvrName,
            string nvrHost,
            int nvrPort,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.NvrDatabaseDownload, new object[] { nvrName, nvrHost, nvrPort }, innerException);
        }

        public static ErrorException BackupNvrDatabase(
            string nvrName,
            string nvrHost,
            int nvrPort)
        {
            // Same three-value layout under its own code.
            return new ErrorException(ErrorCodes.BackupNvrDatabase, new object[] { nvrName, nvrHost, nvrPort });
        }

        /// <summary>
        /// Three values plus the inner exception.
        /// </summary>
        public static ErrorException BackupNvrDatabase(
            string nvrName,
            string nvrHost,
            int nvrPort,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.BackupNvrDatabase, new object[] { nvrName, nvrHost, nvrPort }, innerException);
        }

        public static ErrorException BackupFileFormat(
            string backupFileName)
        {
            // The backup file name is at position 0.
            return new ErrorException(ErrorCodes.BackupFileFormat, new object[] { backupFileName });
        }

        /// <summary>
        /// File name plus inner exception.
        /// </summary>
        public static ErrorException BackupFileFormat(
            string backupFileName,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.BackupFileFormat, new object[] { backupFileName }, innerException);
        }

        public static ErrorException BackupRestoreUploadToNvrFailed(
            string backupFileName,
            string nvrName,
            string nvrHost,
            int nvrPort)
        {
            // File name, NVR name, host, then the boxed port.
            return new ErrorException(ErrorCodes.BackupRestoreUploadToNvrFailed, new object[] { backupFileName, nvrName, nvrHost, nvrPort });
        }

        /// <summary>
        /// Same four-value order plus the inner exception.
        /// </summary>
        public static ErrorException BackupRestoreUploadToNvrFailed(
            string backupFileName,
            string nvrName,
            string nvrHost,
            int nvrPort,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.BackupRestoreUploadToNvrFailed, new object[] { backupFileName, nvrName, nvrHost, nvrPort }, innerException);
        }

        /// <summary>
        /// Eight arguments in three groups: the NVR's name, host and port; the target host and
        /// port; and the other NVR's name, host and port. The three ports are boxed ints at
        /// positions 2, 4 and 7.
        /// </summary>
        public static ErrorException BackupRestoreTargetHostExists(
            string nvrName,
            string nvrHost,
            int nvrPort,
            string targetHost,
            int targetPort,
            string otherNvrName,
            string otherNvrHost,
            int otherNvrPort)
        {
            return new ErrorException(ErrorCodes.BackupRestoreTargetHostExists, new object[] { nvrName, nvrHost, nvrPort, targetHost, targetPort, otherNvrName, otherNvrHost, otherNvrPort });
        }

        /// <summary>
        /// Same eight-element layout as above, followed by the inner exception.
        /// </summary>
        public static ErrorException BackupRestoreTargetHostExists(
            string nvrName,
            string nvrHost,
            int nvrPort,
            string targetHost,
            int targetPort,
            string otherNvrName,
            string otherNvrHost,
            int otherNvrPort,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.BackupRestoreTargetHostExists, new object[] { nvrName, nvrHost, nvrPort, targetHost, targetPort, otherNvrName, otherNvrHost, otherNvrPort }, innerException);
        }

        public static ErrorException BackupNotFound(
            string backupId)
        {
            // The backup id string is the only argument.
            return new ErrorException(ErrorCodes.BackupNotFound, new object[] { backupId });
        }

        /// <summary>
        /// Id plus inner exception.
        /// </summary>
        public static ErrorException BackupNotFound(
            string backupId,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.BackupNotFound, new object[] { backupId }, innerException);
        }

        public static ErrorException BackupRestoreFileNotFound(
            string backupId,
            string systemUniqueId)
        {
            // Backup id, then the unique id.
            return new ErrorException(ErrorCodes.BackupRestoreFileNotFound, new object[] { backupId, systemUniqueId });
        }

        /// <summary>
        /// Both ids plus the inner exception.
        /// </summary>
        public static ErrorException BackupRestoreFileNotFound(
            string backupId,
            string systemUniqueId,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.BackupRestoreFileNotFound, new object[] { backupId, systemUniqueId }, innerException);
        }

        public static ErrorException BackupRestoreLocationsNotExists()
        {
            // Code only.
            return new ErrorException(ErrorCodes.BackupRestoreLocationsNotExists, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException BackupRestoreLocationsNotExists(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.BackupRestoreLocationsNotExists, new object[] { }, innerException);
        }

        public static ErrorException BackupRestoreLicenseFailed()
        {
            // Code only.
            return new ErrorException(ErrorCodes.BackupRestoreLicenseFailed, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException BackupRestoreLicenseFailed(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.BackupRestoreLicenseFailed, new object[] { }, innerException);
        }

        public static ErrorException UploadBackupFileFailed(
            string backupFileName)
        {
            // The backup file name is at position 0.
            return new ErrorException(ErrorCodes.UploadBackupFileFailed, new object[] { backupFileName });
        }

        /// <summary>
        /// File name plus inner exception.
        /// </summary>
        public static ErrorException UploadBackupFileFailed(
            string backupFileName,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.UploadBackupFileFailed, new object[] { backupFileName }, innerException);
        }

        public static ErrorException UploadBackupFileFailedToReceive()
        {
            // Code only.
            return new ErrorException(ErrorCodes.UploadBackupFileFailedToReceive, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException UploadBackupFileFailedToReceive(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.UploadBackupFileFailedToReceive, new object[] { }, innerException);
        }

        public static ErrorException UploadedBackupFileNotFound()
        {
            // Code only.
            return new ErrorException(ErrorCodes.UploadedBackupFileNotFound, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException UploadedBackupFileNotFound(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.UploadedBackupFileNotFound, new object[] { }, innerException);
        }

        public static ErrorException UploadedBackupFileError()
        {
            // Code only.
            return new ErrorException(ErrorCodes.UploadedBackupFileError, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException UploadedBackupFileError(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.UploadedBackupFileError, new object[] { }, innerException);
        }

        public static ErrorException PasswordRecoveryFetchFailed()
        {
            // Code only. The password recovery errors carry no values.
            return new ErrorException(ErrorCodes.PasswordRecoveryFetchFailed, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException PasswordRecoveryFetchFailed(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.PasswordRecoveryFetchFailed, new object[] { }, innerException);
        }

        public static ErrorException PasswordRecoveryGenerateFailed()
        {
            // Code only.
            return new ErrorException(ErrorCodes.PasswordRecoveryGenerateFailed, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException PasswordRecoveryGenerateFailed(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.PasswordRecoveryGenerateFailed, new object[] { }, innerException);
        }

        public static ErrorException PasswordResetForAdminFailed()
        {
            // Code only.
            return new ErrorException(ErrorCodes.PasswordResetForAdminFailed, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException PasswordResetForAdminFailed(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.PasswordResetForAdminFailed, new object[] { }, innerException);
        }

        // Cryptography

        public static ErrorException CertificateBindingFailed(
            string issuedTo,
            string result)
        {
            // Subject text first and the result text second.
            return new ErrorException(ErrorCodes.CertificateBindingFailed, new object[] { issuedTo, result });
        }

        /// <summary>
        /// Same two-string order plus the inner exception.
        /// </summary>
        public static ErrorException CertificateBindingFailed(
            string issuedTo,
            string result,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.CertificateBindingFailed, new object[] { issuedTo, result }, innerException);
        }

        public static ErrorException CertificateStoreError(
            string issuedTo,
            string result)
        {
            // Same issued-to, result layout as the binding error, under a separate code.
            return new ErrorException(ErrorCodes.CertificateStoreError, new object[] { issuedTo, result });
        }

        /// <summary>
        /// Two strings plus the inner exception.
        /// </summary>
        public static ErrorException CertificateStoreError(
            string issuedTo,
            string result,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.CertificateStoreError, new object[] { issuedTo, result }, innerException);
        }

        public static ErrorException CertificateNotFound(
            string issuedTo)
        {
            // Only the issued-to text is recorded.
            return new ErrorException(ErrorCodes.CertificateNotFound, new object[] { issuedTo });
        }

        /// <summary>
        /// Issued-to text plus inner exception.
        /// </summary>
        public static ErrorException CertificateNotFound(
            string issuedTo,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.CertificateNotFound, new object[] { issuedTo }, innerException);
        }

        // Token

        public static ErrorException AuthorizationHeaderIncorrect()
        {
            // Code only. The header value itself is not stored.
            return new ErrorException(ErrorCodes.AuthorizationHeaderIncorrect, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException AuthorizationHeaderIncorrect(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.AuthorizationHeaderIncorrect, new object[] { }, innerException);
        }

        public static ErrorException TokenIncorrectFormat()
        {
            // Code only. The token text is never placed in Arguments by these token factories.
            return new ErrorException(ErrorCodes.TokenIncorrectFormat, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException TokenIncorrectFormat(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.TokenIncorrectFormat, new object[] { }, innerException);
        }

        public static ErrorException TokenExpired()
        {
            // Code only.
            return new ErrorException(ErrorCodes.TokenExpired, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException TokenExpired(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.TokenExpired, new object[] { }, innerException);
        }

        public static ErrorException TokenSignatureVerificationFailed()
        {
            // Code only.
            return new ErrorException(ErrorCodes.TokenSignatureVerificationFailed, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException TokenSignatureVerificationFailed(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.TokenSignatureVerificationFailed, new object[] { }, innerException);
        }

        public static ErrorException TokenMissingProperty(
            string propertyName)
        {
            // The missing property's name is at position 0.
            return new ErrorException(ErrorCodes.TokenMissingProperty, new object[] { propertyName });
        }

        /// <summary>
        /// Property name plus inner exception.
        /// </summary>
        public static ErrorException TokenMissingProperty(
            string propertyName,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.TokenMissingProperty, new object[] { propertyName }, innerException);
        }

        public static ErrorException TokenUserWithoutRoles()
        {
            // Code only.
            return new ErrorException(ErrorCodes.TokenUserWithoutRoles, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException TokenUserWithoutRoles(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.TokenUserWithoutRoles, new object[] { }, innerException);
        }

        public static ErrorException RsaEncryptionFailed()
        {
            // Code only.
            return new ErrorException(ErrorCodes.RsaEncryptionFailed, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException RsaEncryptionFailed(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.RsaEncryptionFailed, new object[] { }, innerException);
        }

        public static ErrorException UserHasInsufficientPremissions()
        {
            // Code only.
            return new ErrorException(ErrorCodes.UserHasInsufficientPremissions, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException UserHasInsufficientPremissions(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.UserHasInsufficientPremissions, new object[] { }, innerException);
        }

        public static ErrorException CommunicationFailure()
        {
            // Code only. The server and device status factories that follow also take no values.
            return new ErrorException(ErrorCodes.CommunicationFailure, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException CommunicationFailure(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.CommunicationFailure, new object[] { }, innerException);
        }

        public static ErrorException ServerBadRequest()
        {
            // Code only.
            return new ErrorException(ErrorCodes.ServerBadRequest, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException ServerBadRequest(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ServerBadRequest, new object[] { }, innerException);
        }

        public static ErrorException ServerUnauthorized()
        {
            // Code only.
            return new ErrorException(ErrorCodes.ServerUnauthorized, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException ServerUnauthorized(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ServerUnauthorized, new object[] { }, innerException);
        }

        public static ErrorException ServerNotResponding()
        {
            // Code only.
            return new ErrorException(ErrorCodes.ServerNotResponding, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException ServerNotResponding(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ServerNotResponding, new object[] { }, innerException);
        }

        public static ErrorException DeviceUnauthorized()
        {
            // Code only.
            return new ErrorException(ErrorCodes.DeviceUnauthorized, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException DeviceUnauthorized(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.DeviceUnauthorized, new object[] { }, innerException);
        }

        public static ErrorException DeviceNotResponding()
        {
            // Code only.
            return new ErrorException(ErrorCodes.DeviceNotResponding, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException DeviceNotResponding(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.DeviceNotResponding, new object[] { }, innerException);
        }

        public static ErrorException DeviceBadRequest()
        {
            // Code only.
            return new ErrorException(ErrorCodes.DeviceBadRequest, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException DeviceBadRequest(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.DeviceBadRequest, new object[] { }, innerException);
        }

        public static ErrorException ServerTimeOut()
        {
            // Code only.
            return new ErrorException(ErrorCodes.ServerTimeOut, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException ServerTimeOut(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ServerTimeOut, new object[] { }, innerException);
        }

        public static ErrorException InternalServerError()
        {
            // Code only.
            return new ErrorException(ErrorCodes.InternalServerError, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException InternalServerError(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.InternalServerError, new object[] { }, innerException);
        }

        public static ErrorException NotImplemented()
        {
            // Code only.
            return new ErrorException(ErrorCodes.NotImplemented, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException NotImplemented(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.NotImplemented, new object[] { }, innerException);
        }

        public static ErrorException ServiceUnavailable()
        {
            // Code only.
            return new ErrorException(ErrorCodes.ServiceUnavailable, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException ServiceUnavailable(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ServiceUnavailable, new object[] { }, innerException);
        }

        public static ErrorException DeviceError(string message)
        {
            // The device's message text is the only argument.
            return new ErrorException(ErrorCodes.DeviceError, new object[] { message });
        }

        /// <summary>
        /// Message plus inner exception.
        /// </summary>
        public static ErrorException DeviceError(
            string message,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.DeviceError, new object[] { message }, innerException);
        }

        public static ErrorException PTZNotSupported(
            string host,
            int port)
        {
            // Host, then the boxed int port.
            return new ErrorException(ErrorCodes.PTZNotSupported, new object[] { host, port });
        }

        /// <summary>
        /// Host and port plus the inner exception.
        /// </summary>
        public static ErrorException PTZNotSupported(
            string host,
            int port,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.PTZNotSupported, new object[] { host, port }, innerException);
        }

        public static ErrorException DeviceIsActuallyNVR(
            string host,
            int port)
        {
            // Same host, port layout under its own code.
            return new ErrorException(ErrorCodes.DeviceIsActuallyNVR, new object[] { host, port });
        }

        /// <summary>
        /// Host and port plus the inner exception.
        /// </summary>
        public static ErrorException DeviceIsActuallyNVR(
            string host,
            int port,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.DeviceIsActuallyNVR, new object[] { host, port }, innerException);
        }

        public static ErrorException MacChanged()
        {
            // Code only. Neither the old nor the new MAC is stored.
            return new ErrorException(ErrorCodes.MacChanged, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException MacChanged(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.MacChanged, new object[] { }, innerException);
        }

        public static ErrorException DeviceDisabled()
        {
            // Code only.
            return new ErrorException(ErrorCodes.DeviceDisabled, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException DeviceDisabled(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.DeviceDisabled, new object[] { }, innerException);
        }

        public static ErrorException NotEnoughFreeIPs()
        {
            // Code only.
            return new ErrorException(ErrorCodes.NotEnoughFreeIPs, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException NotEnoughFreeIPs(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.NotEnoughFreeIPs, new object[] { }, innerException);
        }

        public static ErrorException DeviceAlreadyExists(
            string macAddress,
            string newHost,
            int newPort,
            string existHost,
            int existPort)
        {
            // MAC text, the new host and port, then the existing host and port. Both ports are
            // boxed ints, at positions 2 and 4.
            return new ErrorException(ErrorCodes.DeviceAlreadyExists, new object[] { macAddress, newHost, newPort, existHost, existPort });
        }

        /// <summary>
        /// Same five-element order as above, plus the inner exception.
        /// </summary>
        public static ErrorException DeviceAlreadyExists(
            string macAddress,
            string newHost,
            int newPort,
            string existHost,
            int existPort,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.DeviceAlreadyExists, new object[] { macAddress, newHost, newPort, existHost, existPort }, innerException);
        }

        public static ErrorException DevicesDeleteError()
        {
            // Code only.
            return new ErrorException(ErrorCodes.DevicesDeleteError, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException DevicesDeleteError(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.DevicesDeleteError, new object[] { }, innerException);
        }

        public static ErrorException MoveDeviceError()
        {
            // Code only.
            return new ErrorException(ErrorCodes.MoveDeviceError, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException MoveDeviceError(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.MoveDeviceError, new object[] { }, innerException);
        }

        public static ErrorException DeviceInAddProcess(
            Guid id,
            string host,
            int port)
        {
            // Boxed Guid first, then host and boxed port.
            return new ErrorException(ErrorCodes.DeviceInAddProcess, new object[] { id, host, port });
        }

        /// <summary>
        /// Same three-value order plus the inner exception.
        /// </summary>
        public static ErrorException DeviceInAddProcess(
            Guid id,
            string host,
            int port,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.DeviceInAddProcess, new object[] { id, host, port }, innerException);
        }

        public static ErrorException SnapshotImageError()
        {
            // Code only.
            return new ErrorException(ErrorCodes.SnapshotImageError, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException SnapshotImageError(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.SnapshotImageError, new object[] { }, innerException);
        }

        public static ErrorException GenericDevicePortError(
            Guid deviceId,
            int streamPort,
            int devicePort)
        {
            // Device Guid, then the stream port and the device port, both boxed ints. For 554 and
            // 80 the array is {id, 554, 80}.
            return new ErrorException(ErrorCodes.GenericDevicePortError, new object[] { deviceId, streamPort, devicePort });
        }

        /// <summary>
        /// Same three-value order plus the inner exception.
        /// </summary>
        public static ErrorException GenericDevicePortError(
            Guid deviceId,
            int streamPort,
            int devicePort,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.GenericDevicePortError, new object[] { deviceId, streamPort, devicePort }, innerException);
        }

        public static ErrorException GenericDeviceHostError(
            Guid deviceId,
            string streamHost,
            string deviceHost)
        {
            // Device Guid, then the stream host and the device host, in the same order as the port
            // variant above.
            return new ErrorException(ErrorCodes.GenericDeviceHostError, new object[] { deviceId, streamHost, deviceHost });
        }

        /// <summary>
        /// Three values plus the inner exception.
        /// </summary>
        public static ErrorException GenericDeviceHostError(
            Guid deviceId,
            string streamHost,
            string deviceHost,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.GenericDeviceHostError, new object[] { deviceId, streamHost, deviceHost }, innerException);
        }

        public static ErrorException GenericDeviceProtocolError(
            Guid deviceId,
            string streamUri,
            string streamProtocol)
        {
            // Device Guid, then the stream URI and protocol texts.
            return new ErrorException(ErrorCodes.GenericDeviceProtocolError, new object[] { deviceId, streamUri, streamProtocol });
        }

        /// <summary>
        /// Three values plus the inner exception.
        /// </summary>
        public static ErrorException GenericDeviceProtocolError(
            Guid deviceId,
            string streamUri,
            string streamProtocol,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.GenericDeviceProtocolError, new object[] { deviceId, streamUri, streamProtocol }, innerException);
        }

        public static ErrorException IQeyeFactoryDefaultError(
            string host,
            int port)
        {
            // Host, then the boxed int port.
            return new ErrorException(ErrorCodes.IQeyeFactoryDefaultError, new object[] { host, port });
        }

        /// <summary>
        /// Host and port plus the inner exception.
        /// </summary>
        public static ErrorException IQeyeFactoryDefaultError(
            string host,
            int port,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.IQeyeFactoryDefaultError, new object[] { host, port }, innerException);
        }

        public static ErrorException DeviceNotReady()
        {
            // Code only.
            return new ErrorException(ErrorCodes.DeviceNotReady, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException DeviceNotReady(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.DeviceNotReady, new object[] { }, innerException);
        }

        public static ErrorException ValnebexNetGroupNotExist(
            string host,
            int post,
            string group)
        {
            // Host, the boxed int parameter named post, then the group text, in that order.
            return new ErrorException(ErrorCodes.ValnebexNetGroupNotExist, new object[] { host, post, group });
        }

        /// <summary>
        /// Same three-value order plus the inner exception.
        /// </summary>
        public static ErrorException ValnebexNetGroupNotExist(
            string host,
            int post,
            string group,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ValnebexNetGroupNotExist, new object[] { host, post, group }, innerException);
        }

        public static ErrorException ValnebexNetDeviceNotSupported()
        {
            // Code only.
            return new ErrorException(ErrorCodes.ValnebexNetDeviceNotSupported, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException ValnebexNetDeviceNotSupported(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ValnebexNetDeviceNotSupported, new object[] { }, innerException);
        }

        public static ErrorException ValnebexNetNotInstalled()
        {
            // Code only.
            return new ErrorException(ErrorCodes.ValnebexNetNotInstalled, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException ValnebexNetNotInstalled(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ValnebexNetNotInstalled, new object[] { }, innerException);
        }

        public static ErrorException DeviceHasH265Encoding(
            Guid deviceId)
        {
            // A single boxed Guid for the device.
            return new ErrorException(ErrorCodes.DeviceHasH265Encoding, new object[] { deviceId });
        }

        /// <summary>
        /// Guid plus inner exception.
        /// </summary>
        public static ErrorException DeviceHasH265Encoding(
            Guid deviceId,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.DeviceHasH265Encoding, new object[] { deviceId }, innerException);
        }

        public static ErrorException SyncAlreadyRunning()
        {
            // Code only.
            return new ErrorException(ErrorCodes.SyncAlreadyRunning, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException SyncAlreadyRunning(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.SyncAlreadyRunning, new object[] { }, innerException);
        }

        public static ErrorException PreviousMoveDeviceRequestAlreadyRunning(
            Guid id)
        {
            // A single boxed Guid.
            return new ErrorException(ErrorCodes.PreviousMoveDeviceRequestAlreadyRunning, new object[] { id });
        }

        /// <summary>
        /// Guid plus inner exception.
        /// </summary>
        public static ErrorException PreviousMoveDeviceRequestAlreadyRunning(
            Guid id,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.PreviousMoveDeviceRequestAlreadyRunning, new object[] { id }, innerException);
        }

        public static ErrorException DeviceHasNoPassword()
        {
            // Code only.
            return new ErrorException(ErrorCodes.DeviceHasNoPassword, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException DeviceHasNoPassword(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.DeviceHasNoPassword, new object[] { }, innerException);
        }

        //RuleSchema Errors

        public static ErrorException WellFormed()
        {
            // Code only. The schema errors in this group carry no values, except InvalidArgVal,
            // which takes a parameter name.
            return new ErrorException(ErrorCodes.WellFormed, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException WellFormed(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.WellFormed, new object[] { }, innerException);
        }

        public static ErrorException TagMismatch()
        {
            // Code only.
            return new ErrorException(ErrorCodes.TagMismatch, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException TagMismatch(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.TagMismatch, new object[] { }, innerException);
        }

        public static ErrorException Tag()
        {
            // Code only.
            return new ErrorException(ErrorCodes.Tag, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException Tag(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.Tag, new object[] { }, innerException);
        }

        public static ErrorException Namespace()
        {
            // Code only.
            return new ErrorException(ErrorCodes.Namespace, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException Namespace(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.Namespace, new object[] { }, innerException);
        }

        public static ErrorException MissingAttr()
        {
            // Code only.
            return new ErrorException(ErrorCodes.MissingAttr, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException MissingAttr(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.MissingAttr, new object[] { }, innerException);
        }

        public static ErrorException ProhibAttr()
        {
            // Code only.
            return new ErrorException(ErrorCodes.ProhibAttr, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException ProhibAttr(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ProhibAttr, new object[] { }, innerException);
        }

        public static ErrorException InvalidArgs()
        {
            // Code only. InvalidArgVal below is the variant that names the parameter.
            return new ErrorException(ErrorCodes.InvalidArgs, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException InvalidArgs(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.InvalidArgs, new object[] { }, innerException);
        }

        public static ErrorException InvalidArgVal(
            string paramName)
        {
            // The parameter name is the only argument.
            return new ErrorException(ErrorCodes.InvalidArgVal, new object[] { paramName });
        }

        /// <summary>
        /// Parameter name plus inner exception.
        /// </summary>
        public static ErrorException InvalidArgVal(
            string paramName,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.InvalidArgVal, new object[] { paramName }, innerException);
        }

        public static ErrorException UnknownAction()
        {
            // Code only.
            return new ErrorException(ErrorCodes.UnknownAction, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException UnknownAction(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.UnknownAction, new object[] { }, innerException);
        }

        public static ErrorException OperationProhibited()
        {
            // Code only.
            return new ErrorException(ErrorCodes.OperationProhibited, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException OperationProhibited(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.OperationProhibited, new object[] { }, innerException);
        }

        public static ErrorException NotAuthorized()
        {
            // Code only.
            return new ErrorException(ErrorCodes.NotAuthorized, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException NotAuthorized(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.NotAuthorized, new object[] { }, innerException);
        }

        public static ErrorException ActionNotSupported()
        {
            // Code only.
            return new ErrorException(ErrorCodes.ActionNotSupported, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException ActionNotSupported(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ActionNotSupported, new object[] { }, innerException);
        }

        public static ErrorException Action()
        {
            // Code only.
            return new ErrorException(ErrorCodes.Action, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException Action(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.Action, new object[] { }, innerException);
        }

        public static ErrorException OutofMemory()
        {
            // Code only. Building it still allocates an empty array and a new Error.
            return new ErrorException(ErrorCodes.OutofMemory, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException OutofMemory(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.OutofMemory, new object[] { }, innerException);
        }

        public static ErrorException CriticalError()
        {
            // Code only.
            return new ErrorException(ErrorCodes.CriticalError, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException CriticalError(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.CriticalError, new object[] { }, innerException);
        }

        //HdDeviceManagerV1 Errors

        public static ErrorException ProfileEmptyToken(
            string host,
            int port)
        {
            // Host, then the boxed int port.
            return new ErrorException(ErrorCodes.ProfileEmptyToken, new object[] { host, port });
        }

        /// <summary>
        /// Host and port plus the inner exception.
        /// </summary>
        public static ErrorException ProfileEmptyToken(
            string host,
            int port,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ProfileEmptyToken, new object[] { host, port }, innerException);
        }

        //RuleSchema Errors

        public static ErrorException RuleEmptyCondition(
            string ruleName)
        {
            // The rule name is the only argument. The next two condition errors share this layout.
            return new ErrorException(ErrorCodes.RuleEmptyCondition, new object[] { ruleName });
        }

        /// <summary>
        /// Rule name plus inner exception.
        /// </summary>
        public static ErrorException RuleEmptyCondition(
            string ruleName,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.RuleEmptyCondition, new object[] { ruleName }, innerException);
        }

        public static ErrorException RuleInvalidCondition(
            string ruleName)
        {
            // Single rule name argument.
            return new ErrorException(ErrorCodes.RuleInvalidCondition, new object[] { ruleName });
        }

        /// <summary>
        /// Rule name plus inner exception.
        /// </summary>
        public static ErrorException RuleInvalidCondition(
            string ruleName,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.RuleInvalidCondition, new object[] { ruleName }, innerException);
        }

        public static ErrorException RuleIncompleteCondition(
            string ruleName)
        {
            // Single rule name argument.
            return new ErrorException(ErrorCodes.RuleIncompleteCondition, new object[] { ruleName });
        }

        /// <summary>
        /// Rule name plus inner exception.
        /// </summary>
        public static ErrorException RuleIncompleteCondition(
            string ruleName,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.RuleIncompleteCondition, new object[] { ruleName }, innerException);
        }

        public static ErrorException RuleConditionWithTooManyParameters(
            string ruleName,
            string paramName)
        {
            // Rule name first, then the parameter name.
            return new ErrorException(ErrorCodes.RuleConditionWithTooManyParameters, new object[] { ruleName, paramName });
        }

        /// <summary>
        /// Same two-string order plus the inner exception.
        /// </summary>
        public static ErrorException RuleConditionWithTooManyParameters(
            string ruleName,
            string paramName,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.RuleConditionWithTooManyParameters, new object[] { ruleName, paramName }, innerException);
        }

        public static ErrorException RuleConditionInvalidParameterValue(
            string ruleName,
            string invalidValue,
            string paramName)
        {
            // Rule name, the invalid value, then the parameter name. The value comes before the
            // parameter, the reverse of their order in the parameter list of some other factories.
            return new ErrorException(ErrorCodes.RuleConditionInvalidParameterValue, new object[] { ruleName, invalidValue, paramName });
        }

        /// <summary>
        /// Same three-string order plus the inner exception.
        /// </summary>
        public static ErrorException RuleConditionInvalidParameterValue(
            string ruleName,
            string invalidValue,
            string paramName,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.RuleConditionInvalidParameterValue, new object[] { ruleName, invalidValue, paramName }, innerException);
        }

        public static ErrorException RuleConditionInvalidOperatorForEventState(
            string ruleName,
            string invalidValue)
        {
            // Rule name first, then the invalid operator text.
            return new ErrorException(ErrorCodes.RuleConditionInvalidOperatorForEventState, new object[] { ruleName, invalidValue });
        }

        /// <summary>
        /// Two strings plus the inner exception.
        /// </summary>
        public static ErrorException RuleConditionInvalidOperatorForEventState(
            string ruleName,
            string invalidValue,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.RuleConditionInvalidOperatorForEventState, new object[] { ruleName, invalidValue }, innerException);
        }

        public static ErrorException RuleEmptyActions(
            string ruleName)
        {
            // The rule name is the only argument.
            return new ErrorException(ErrorCodes.RuleEmptyActions, new object[] { ruleName });
        }

        /// <summary>
        /// Rule name plus inner exception.
        /// </summary>
        public static ErrorException RuleEmptyActions(
            string ruleName,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.RuleEmptyActions, new object[] { ruleName }, innerException);
        }

        public static ErrorException RuleInvalidAction(
            string actionName,
            string ruleName)
        {
            // The action name comes first and the rule name second, unlike the rule errors above,
            // which lead with the rule name.
            return new ErrorException(ErrorCodes.RuleInvalidAction, new object[] { actionName, ruleName });
        }

        /// <summary>
        /// Same action-then-rule order plus the inner exception.
        /// </summary>
        public static ErrorException RuleInvalidAction(
            string actionName,
            string ruleName,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.RuleInvalidAction, new object[] { actionName, ruleName }, innerException);
        }

        public static ErrorException RuleInvalidRootScope(
            string ruleName)
        {
            // The rule name is the only argument.
            return new ErrorException(ErrorCodes.RuleInvalidRootScope, new object[] { ruleName });
        }

        /// <summary>
        /// Rule name plus inner exception.
        /// </summary>
        public static ErrorException RuleInvalidRootScope(
            string ruleName,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.RuleInvalidRootScope, new object[] { ruleName }, innerException);
        }

        //HdDeviceDriverV2 Errors

        public static ErrorException CreateRoutingRuleFailed()
        {
            // Code only.
            return new ErrorException(ErrorCodes.CreateRoutingRuleFailed, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException CreateRoutingRuleFailed(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.CreateRoutingRuleFailed, new object[] { }, innerException);
        }

        /// <summary>
        /// The port is boxed. For 80, Arguments is {80}.
        /// </summary>
        public static ErrorException InternetGatewayHttpPortAlreayInUse(int port)
        {
            return new ErrorException(ErrorCodes.InternetGatewayHttpPortAlreayInUse, new object[] { port });
        }

        /// <summary>
        /// Boxed port plus inner exception, with both parameters on one line.
        /// </summary>
        public static ErrorException InternetGatewayHttpPortAlreayInUse(int port, Exception innerException)
        {
            return new ErrorException(ErrorCodes.InternetGatewayHttpPortAlreayInUse, new object[] { port }, innerException);
        }

        /// <summary>
        /// Same single boxed-port layout as the HTTP variant, under its own code.
        /// </summary>
        public static ErrorException InternetGatewayStreamingPortAlreayInUse(int port)
        {
            return new ErrorException(ErrorCodes.InternetGatewayStreamingPortAlreayInUse, new object[] { port });
        }

        /// <summary>
        /// Boxed port plus inner exception.
        /// </summary>
        public static ErrorException InternetGatewayStreamingPortAlreayInUse(int port, Exception innerException)
        {
            return new ErrorException(ErrorCodes.InternetGatewayStreamingPortAlreayInUse, new object[] { port }, innerException);
        }

        //RedundancyManager Errors

        public static ErrorException RedundancyAgentConnectionFailure()
        {
            // Code only. The redundancy errors in this group carry no values, except those that
            // name a MAC, host or id.
            return new ErrorException(ErrorCodes.RedundancyAgentConnectionFailure, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException RedundancyAgentConnectionFailure(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.RedundancyAgentConnectionFailure, new object[] { }, innerException);
        }

        public static ErrorException RedundancyAgentMismatch()
        {
            // Code only.
            return new ErrorException(ErrorCodes.RedundancyAgentMismatch, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException RedundancyAgentMismatch(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.RedundancyAgentMismatch, new object[] { }, innerException);
        }

        public static ErrorException PassiveFailedToConnectToNotifications()
        {
            // Code only.
            return new ErrorException(ErrorCodes.PassiveFailedToConnectToNotifications, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException PassiveFailedToConnectToNotifications(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.PassiveFailedToConnectToNotifications, new object[] { }, innerException);
        }

        public static ErrorException ReplicationError()
        {
            // Code only.
            return new ErrorException(ErrorCodes.ReplicationError, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException ReplicationError(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ReplicationError, new object[] { }, innerException);
        }

        public static ErrorException ReplicationExtractError()
        {
            // Code only.
            return new ErrorException(ErrorCodes.ReplicationExtractError, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException ReplicationExtractError(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ReplicationExtractError, new object[] { }, innerException);
        }

        public static ErrorException ReplicationDoesNotExist()
        {
            // Code only.
            return new ErrorException(ErrorCodes.ReplicationDoesNotExist, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException ReplicationDoesNotExist(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ReplicationDoesNotExist, new object[] { }, innerException);
        }

        public static ErrorException NetworkAdapterNotFound(
            string macAddress,
            string host)
        {
            // MAC text first, then host.
            return new ErrorException(ErrorCodes.NetworkAdapterNotFound, new object[] { macAddress, host });
        }

        /// <summary>
        /// MAC and host plus the inner exception.
        /// </summary>
        public static ErrorException NetworkAdapterNotFound(
            string macAddress,
            string host,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.NetworkAdapterNotFound, new object[] { macAddress, host }, innerException);
        }

        public static ErrorException NodeUnknown()
        {
            // Code only.
            return new ErrorException(ErrorCodes.NodeUnknown, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException NodeUnknown(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.NodeUnknown, new object[] { }, innerException);
        }

        public static ErrorException NodesArrayMustContainTwo()
        {
            // Code only. The expected count of two is not placed in Arguments.
            return new ErrorException(ErrorCodes.NodesArrayMustContainTwo, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException NodesArrayMustContainTwo(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.NodesArrayMustContainTwo, new object[] { }, innerException);
        }

        public static ErrorException NodesArrayMustContainAppServerHost()
        {
            // Code only.
            return new ErrorException(ErrorCodes.NodesArrayMustContainAppServerHost, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException NodesArrayMustContainAppServerHost(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.NodesArrayMustContainAppServerHost, new object[] { }, innerException);
        }

        public static ErrorException NodesArrayRemoteHostBelongsToLocal()
        {
            // Code only.
            return new ErrorException(ErrorCodes.NodesArrayRemoteHostBelongsToLocal, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException NodesArrayRemoteHostBelongsToLocal(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.NodesArrayRemoteHostBelongsToLocal, new object[] { }, innerException);
        }

        public static ErrorException NodesArrayDoesNotContainMachine(
            string systemUniqueId)
        {
            // The unique id string is at position 0.
            return new ErrorException(ErrorCodes.NodesArrayDoesNotContainMachine, new object[] { systemUniqueId });
        }

        /// <summary>
        /// Id plus inner exception.
        /// </summary>
        public static ErrorException NodesArrayDoesNotContainMachine(
            string systemUniqueId,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.NodesArrayDoesNotContainMachine, new object[] { systemUniqueId }, innerException);
        }

        public static ErrorException NodesArrayCurrentMachineHost(
            string host)
        {
            // The host text is the only argument.
            return new ErrorException(ErrorCodes.NodesArrayCurrentMachineHost, new object[] { host });
        }

        /// <summary>
        /// Host plus inner exception.
        /// </summary>
        public static ErrorException NodesArrayCurrentMachineHost(
            string host,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.NodesArrayCurrentMachineHost, new object[] { host }, innerException);
        }

        public static ErrorException NodesArrayMissingId()
        {
            // Code only.
            return new ErrorException(ErrorCodes.NodesArrayMissingId, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException NodesArrayMissingId(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.NodesArrayMissingId, new object[] { }, innerException);
        }

        public static ErrorException NodesArrayMacAddressDoesNotExists(
            string macAddress)
        {
            // The MAC text is the only argument.
            return new ErrorException(ErrorCodes.NodesArrayMacAddressDoesNotExists, new object[] { macAddress });
        }

        /// <summary>
        /// MAC plus inner exception.
        /// </summary>
        public static ErrorException NodesArrayMacAddressDoesNotExists(
            string macAddress,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.NodesArrayMacAddressDoesNotExists, new object[] { macAddress }, innerException);
        }

        public static ErrorException NodesArrayMustNotBeDHCP(
            string macAddress)
        {
            // Same single-MAC layout under its own code.
            return new ErrorException(ErrorCodes.NodesArrayMustNotBeDHCP, new object[] { macAddress });
        }

        /// <summary>
        /// MAC plus inner exception.
        /// </summary>
        public static ErrorException NodesArrayMustNotBeDHCP(
            string macAddress,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.NodesArrayMustNotBeDHCP, new object[] { macAddress }, innerException);
        }

        public static ErrorException RedundancyAgentSyncFailed()
        {
            // Code only.
            return new ErrorException(ErrorCodes.RedundancyAgentSyncFailed, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException RedundancyAgentSyncFailed(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.RedundancyAgentSyncFailed, new object[] { }, innerException);
        }

        public static ErrorException RedundancyNotSet()
        {
            // Code only.
            return new ErrorException(ErrorCodes.RedundancyNotSet, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException RedundancyNotSet(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.RedundancyNotSet, new object[] { }, innerException);
        }

        public static ErrorException RedundancyFailedToUpdateDatabse()
        {
            // Code only.
            return new ErrorException(ErrorCodes.RedundancyFailedToUpdateDatabse, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException RedundancyFailedToUpdateDatabse(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.RedundancyFailedToUpdateDatabse, new object[] { }, innerException);
        }

        public static ErrorException RedundancySystemUniqueIdsError()
        {
            // Code only.
            return new ErrorException(ErrorCodes.RedundancySystemUniqueIdsError, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException RedundancySystemUniqueIdsError(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.RedundancySystemUniqueIdsError, new object[] { }, innerException);
        }

        //RedundancyController Errors

        public static ErrorException UpgradeRasInProgress()
        {
            // Code only.
            return new ErrorException(ErrorCodes.UpgradeRasInProgress, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException UpgradeRasInProgress(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.UpgradeRasInProgress, new object[] { }, innerException);
        }

        public static ErrorException RasOperationNotAllowedByItsState(
            string name,
            string address,
            string state)
        {
            // Name, address and state, the same layout as NVROperationNotAllowedByItsState, under
            // a separate code.
            return new ErrorException(ErrorCodes.RasOperationNotAllowedByItsState, new object[] { name, address, state });
        }

        /// <summary>
        /// Three strings plus the inner exception.
        /// </summary>
        public static ErrorException RasOperationNotAllowedByItsState(
            string name,
            string address,
            string state,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.RasOperationNotAllowedByItsState, new object[] { name, address, state }, innerException);
        }

        // ClusterManager Error

        public static ErrorException NoFreeRNVRs(
            string nvrId)
        {
            // The id string is the only argument.
            return new ErrorException(ErrorCodes.NoFreeRNVRs, new object[] { nvrId });
        }

        /// <summary>
        /// Id plus inner exception.
        /// </summary>
        public static ErrorException NoFreeRNVRs(
            string nvrId,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.NoFreeRNVRs, new object[] { nvrId }, innerException);
        }

        public static ErrorException ClusterRecordNotFound(
            string clusterId,
            string childId)
        {
            // Cluster id first, then child id, both strings.
            return new ErrorException(ErrorCodes.ClusterRecordNotFound, new object[] { clusterId, childId });
        }

        /// <summary>
        /// Two ids plus the inner exception.
        /// </summary>
        public static ErrorException ClusterRecordNotFound(
            string clusterId,
            string childId,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ClusterRecordNotFound, new object[] { clusterId, childId }, innerException);
        }

        public static ErrorException ServerIsNotNVR(
            string host,
            int port,
            string id)
        {
            // Host, boxed port, then id. The RNVR variant below uses the same layout.
            return new ErrorException(ErrorCodes.ServerIsNotNVR, new object[] { host, port, id });
        }

        /// <summary>
        /// Three values plus the inner exception.
        /// </summary>
        public static ErrorException ServerIsNotNVR(
            string host,
            int port,
            string id,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ServerIsNotNVR, new object[] { host, port, id }, innerException);
        }

        public static ErrorException ServerIsNotRNVR(
            string host,
            int port,
            string id)
        {
            // Same host, port, id layout under its own code.
            return new ErrorException(ErrorCodes.ServerIsNotRNVR, new object[] { host, port, id });
        }

        /// <summary>
        /// Three values plus the inner exception.
        /// </summary>
        public static ErrorException ServerIsNotRNVR(
            string host,
            int port,
            string id,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ServerIsNotRNVR, new object[] { host, port, id }, innerException);
        }

        public static ErrorException RedundantTypeAlreadySet(
            string host,
            int port,
            string redundantType)
        {
            // Host, boxed port, then the type text.
            return new ErrorException(ErrorCodes.RedundantTypeAlreadySet, new object[] { host, port, redundantType });
        }

        /// <summary>
        /// Three values plus the inner exception.
        /// </summary>
        public static ErrorException RedundantTypeAlreadySet(
            string host,
            int port,
            string redundantType,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.RedundantTypeAlreadySet, new object[] { host, port, redundantType }, innerException);
        }

        //ClusterManager Error

        public static ErrorException NVRAssociatedToCluster(
            string nvrId)
        {
            // The id string is the only argument.
            return new ErrorException(ErrorCodes.NVRAssociatedToCluster, new object[] { nvrId });
        }

        /// <summary>
        /// Id plus inner exception.
        /// </summary>
        public static ErrorException NVRAssociatedToCluster(
            string nvrId,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.NVRAssociatedToCluster, new object[] { nvrId }, innerException);
        }

        //ClusterController Errors

        public static ErrorException ClusterAlreadyExist(
            string host,
            int port)
        {
            // Host, then the boxed int port.
            return new ErrorException(ErrorCodes.ClusterAlreadyExist, new object[] { host, port });
        }

        /// <summary>
        /// Host and port plus the inner exception.
        /// </summary>
        public static ErrorException ClusterAlreadyExist(
            string host,
            int port,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ClusterAlreadyExist, new object[] { host, port }, innerException);
        }

        public static ErrorException ClusterNotFound(
            Guid id)
        {
            // A single boxed Guid.
            return new ErrorException(ErrorCodes.ClusterNotFound, new object[] { id });
        }

        /// <summary>
        /// Guid plus inner exception.
        /// </summary>
        public static ErrorException ClusterNotFound(
            Guid id,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.ClusterNotFound, new object[] { id }, innerException);
        }

        //DatabaseManager Error

        public static ErrorException WrongClusterId(
            Guid id)
        {
            // A single boxed Guid.
            return new ErrorException(ErrorCodes.WrongClusterId, new object[] { id });
        }

        /// <summary>
        /// Guid plus inner exception.
        /// </summary>
        public static ErrorException WrongClusterId(
            Guid id,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.WrongClusterId, new object[] { id }, innerException);
        }

        public static ErrorException NotBelongsToAnyCluster()
        {
            // Code only.
            return new ErrorException(ErrorCodes.NotBelongsToAnyCluster, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException NotBelongsToAnyCluster(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.NotBelongsToAnyCluster, new object[] { }, innerException);
        }

        public static ErrorException CantDeleteClustersNvr(
            Guid RnvrId,
            string Host,
            Guid ClusterId)
        {
            // First Guid, host text, then second Guid. Positions 0 and 2 are both Guids, so their
            // order is the only thing that tells them apart.
            return new ErrorException(ErrorCodes.CantDeleteClustersNvr, new object[] { RnvrId, Host, ClusterId });
        }

        /// <summary>
        /// Same three-value order plus the inner exception.
        /// </summary>
        public static ErrorException CantDeleteClustersNvr(
            Guid RnvrId,
            string Host,
            Guid ClusterId,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.CantDeleteClustersNvr, new object[] { RnvrId, Host, ClusterId }, innerException);
        }

        public static ErrorException CantDeletePrimaryRNVR()
        {
            // Code only.
            return new ErrorException(ErrorCodes.CantDeletePrimaryRNVR, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException CantDeletePrimaryRNVR(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.CantDeletePrimaryRNVR, new object[] { }, innerException);
        }

        public static ErrorException InvalidClusterData(
            string ErrorMessage)
        {
            // The message text is the only argument.
            return new ErrorException(ErrorCodes.InvalidClusterData, new object[] { ErrorMessage });
        }

        /// <summary>
        /// Message plus inner exception.
        /// </summary>
        public static ErrorException InvalidClusterData(
            string ErrorMessage,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.InvalidClusterData, new object[] { ErrorMessage }, innerException);
        }

        public static ErrorException LoadExternalDbFailed()
        {
            // Code only.
            return new ErrorException(ErrorCodes.LoadExternalDbFailed, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException LoadExternalDbFailed(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.LoadExternalDbFailed, new object[] { }, innerException);
        }

        public static ErrorException FailedToCreateRecordingSchedulesWhileLoadingExternalDB()
        {
            // Code only.
            return new ErrorException(ErrorCodes.FailedToCreateRecordingSchedulesWhileLoadingExternalDB, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException FailedToCreateRecordingSchedulesWhileLoadingExternalDB(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.FailedToCreateRecordingSchedulesWhileLoadingExternalDB, new object[] { }, innerException);
        }

        public static ErrorException FailedToSaveExternalDb(
            Guid NvrId)
        {
            // A single boxed Guid.
            return new ErrorException(ErrorCodes.FailedToSaveExternalDb, new object[] { NvrId });
        }

        /// <summary>
        /// Guid plus inner exception.
        /// </summary>
        public static ErrorException FailedToSaveExternalDb(
            Guid NvrId,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.FailedToSaveExternalDb, new object[] { NvrId }, innerException);
        }

        public static ErrorException FailedToDeleteExternalDb(
            Guid NvrId)
        {
            // Same single-Guid layout as the save failure, under a separate code.
            return new ErrorException(ErrorCodes.FailedToDeleteExternalDb, new object[] { NvrId });
        }

        /// <summary>
        /// Guid plus inner exception.
        /// </summary>
        public static ErrorException FailedToDeleteExternalDb(
            Guid NvrId,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.FailedToDeleteExternalDb, new object[] { NvrId }, innerException);
        }

        public static ErrorException FailedToExtractTheDbFromTheUploadedZip(
            string filepath)
        {
            // The file path is the only argument.
            return new ErrorException(ErrorCodes.FailedToExtractTheDbFromTheUploadedZip, new object[] { filepath });
        }

        /// <summary>
        /// Path plus inner exception.
        /// </summary>
        public static ErrorException FailedToExtractTheDbFromTheUploadedZip(
            string filepath,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.FailedToExtractTheDbFromTheUploadedZip, new object[] { filepath }, innerException);
        }

        /// <summary>
        /// The name is the only argument. Parameters here sit on the declaration line.
        /// </summary>
        public static ErrorException ListenerNameNotUnique(string Name)
        {
            return new ErrorException(ErrorCodes.ListenerNameNotUnique, new object[] { Name });
        }

        /// <summary>
        /// Name plus inner exception.
        /// </summary>
        public static ErrorException ListenerNameNotUnique(string Name, Exception innerException)
        {
            return new ErrorException(ErrorCodes.ListenerNameNotUnique, new object[] { Name }, innerException);
        }

        /// <summary>
        /// A single boxed Guid.
        /// </summary>
        public static ErrorException ListenerNameIsMandatory(Guid Id)
        {
            return new ErrorException(ErrorCodes.ListenerNameIsMandatory, new object[] { Id });
        }

        /// <summary>
        /// Guid plus inner exception.
        /// </summary>
        public static ErrorException ListenerNameIsMandatory(Guid Id, Exception innerException)
        {
            return new ErrorException(ErrorCodes.ListenerNameIsMandatory, new object[] { Id }, innerException);
        }

        /// <summary>
        /// A single boxed Guid.
        /// </summary>
        public static ErrorException ListenerHttpUrlExtensionIsMandatory(Guid Id)
        {
            return new ErrorException(ErrorCodes.ListenerHttpUrlExtensionIsMandatory, new object[] { Id });
        }

        /// <summary>
        /// Guid plus inner exception.
        /// </summary>
        public static ErrorException ListenerHttpUrlExtensionIsMandatory(Guid Id, Exception innerException)
        {
            return new ErrorException(ErrorCodes.ListenerHttpUrlExtensionIsMandatory, new object[] { Id }, innerException);
        }

        /// <summary>
        /// A single boxed Guid.
        /// </summary>
        public static ErrorException ListenerHttpPortIsNotDefault(Guid Id)
        {
            return new ErrorException(ErrorCodes.ListenerHttpPortIsNotDefault, new object[] { Id });
        }

        /// <summary>
        /// Guid plus inner exception.
        /// </summary>
        public static ErrorException ListenerHttpPortIsNotDefault(Guid Id, Exception innerException)
        {
            return new ErrorException(ErrorCodes.ListenerHttpPortIsNotDefault, new object[] { Id }, innerException);
        }

        /// <summary>
        /// Takes one string that may hold either an id or a name, kept as given.
        /// </summary>
        public static ErrorException ListenerNotFound(string idOrName)
        {
            return new ErrorException(ErrorCodes.ListenerNotFound, new object[] { idOrName });
        }

        /// <summary>
        /// Text plus inner exception.
        /// </summary>
        public static ErrorException ListenerNotFound(string idOrName, Exception innerException)
        {
            return new ErrorException(ErrorCodes.ListenerNotFound, new object[] { idOrName }, innerException);
        }

        /// <summary>
        /// Code only.
        /// </summary>
        public static ErrorException AddListenerFailed()
        {
            return new ErrorException(ErrorCodes.AddListenerFailed, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException AddListenerFailed(Exception innerException)
        {
            return new ErrorException(ErrorCodes.AddListenerFailed, new object[] { }, innerException);
        }

        /// <summary>
        /// A single boxed Guid.
        /// </summary>
        public static ErrorException RemoveListenerFailed(Guid Id)
        {
            return new ErrorException(ErrorCodes.RemoveListenerFailed, new object[] { Id });
        }

        /// <summary>
        /// Guid plus inner exception.
        /// </summary>
        public static ErrorException RemoveListenerFailed(Guid Id, Exception innerException)
        {
            return new ErrorException(ErrorCodes.RemoveListenerFailed, new object[] { Id }, innerException);
        }

        /// <summary>
        /// A single boxed Guid.
        /// </summary>
        public static ErrorException ListenerExternalSourceIdNotUnique(Guid Id)
        {
            return new ErrorException(ErrorCodes.ListenerExternalSourceIdNotUnique, new object[] { Id });
        }

        /// <summary>
        /// Guid plus inner exception.
        /// </summary>
        public static ErrorException ListenerExternalSourceIdNotUnique(Guid Id, Exception innerException)
        {
            return new ErrorException(ErrorCodes.ListenerExternalSourceIdNotUnique, new object[] { Id }, innerException);
        }

        /// <summary>
        /// The port is boxed. For 8080, Arguments is {8080}.
        /// </summary>
        public static ErrorException ListenerPortIsNotAvailable(int Port)
        {
            return new ErrorException(ErrorCodes.ListenerPortIsNotAvailable, new object[] { Port });
        }

        /// <summary>
        /// Boxed port plus inner exception.
        /// </summary>
        public static ErrorException ListenerPortIsNotAvailable(int Port, Exception innerException)
        {
            return new ErrorException(ErrorCodes.ListenerPortIsNotAvailable, new object[] { Port }, innerException);
        }

        /// <summary>
        /// Same single boxed-port layout as the availability check, under its own code. No valid
        /// range is stored.
        /// </summary>
        public static ErrorException ListenerPortIsOutOfRange(int Port)
        {
            return new ErrorException(ErrorCodes.ListenerPortIsOutOfRange, new object[] { Port });
        }

        /// <summary>
        /// Boxed port plus inner exception.
        /// </summary>
        public static ErrorException ListenerPortIsOutOfRange(int Port, Exception innerException)
        {
            return new ErrorException(ErrorCodes.ListenerPortIsOutOfRange, new object[] { Port }, innerException);
        }

        /// <summary>
        /// Code only.
        /// </summary>
        public static ErrorException ListenerExternalSourceIdIsMandatory()
        {
            return new ErrorException(ErrorCodes.ListenerExternalSourceIdIsMandatory, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException ListenerExternalSourceIdIsMandatory(Exception innerException)
        {
            return new ErrorException(ErrorCodes.ListenerExternalSourceIdIsMandatory, new object[] { }, innerException);
        }

        /// <summary>
        /// A single boxed Guid.
        /// </summary>
        public static ErrorException UpdateListenerFailed(Guid Id)
        {
            return new ErrorException(ErrorCodes.UpdateListenerFailed, new object[] { Id });
        }

        /// <summary>
        /// Guid plus inner exception.
        /// </summary>
        public static ErrorException UpdateListenerFailed(Guid Id, Exception innerException)
        {
            return new ErrorException(ErrorCodes.UpdateListenerFailed, new object[] { Id }, innerException);
        }

        /// <summary>
        /// A single boxed Guid.
        /// </summary>
        public static ErrorException ListenerIsCurrentlyBeingUpdated(Guid Id)
        {
            return new ErrorException(ErrorCodes.ListenerIsCurrentlyBeingUpdated, new object[] { Id });
        }

        /// <summary>
        /// Guid plus inner exception.
        /// </summary>
        public static ErrorException ListenerIsCurrentlyBeingUpdated(Guid Id, Exception innerException)
        {
            return new ErrorException(ErrorCodes.ListenerIsCurrentlyBeingUpdated, new object[] { Id }, innerException);
        }

        /// <summary>
        /// The map file name is at position 0.
        /// </summary>
        public static ErrorException UploadMapFileFailed(
            string mapFileName)
        {
            // The one-element array holds just mapFileName, so Arguments.Length is 1.
            return new ErrorException(ErrorCodes.UploadMapFileFailed, new object[] { mapFileName });
        }

        /// <summary>
        /// File name plus inner exception.
        /// </summary>
        public static ErrorException UploadMapFileFailed(
            string mapFileName,
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.UploadMapFileFailed, new object[] { mapFileName }, innerException);
        }

        /// <summary>
        /// Code only.
        /// </summary>
        public static ErrorException UploadMapFileFailedToReceive()
        {
            return new ErrorException(ErrorCodes.UploadMapFileFailedToReceive, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException UploadMapFileFailedToReceive(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.UploadMapFileFailedToReceive, new object[] { }, innerException);
        }

        /// <summary>
        /// Code only.
        /// </summary>
        public static ErrorException UploadMapFileNotFound()
        {
            return new ErrorException(ErrorCodes.UploadMapFileNotFound, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException UploadMapFileNotFound(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.UploadMapFileNotFound, new object[] { }, innerException);
        }

        /// <summary>
        /// Code only.
        /// </summary>
        public static ErrorException UploadMapFileError()
        {
            return new ErrorException(ErrorCodes.UploadMapFileError, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException UploadMapFileError(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.UploadMapFileError, new object[] { }, innerException);
        }

        /// <summary>
        /// Code only.
        /// </summary>
        public static ErrorException UploadImageFileFailedToReceive()
        {
            return new ErrorException(ErrorCodes.UploadImageFileFailedToReceive, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception.
        /// </summary>
        public static ErrorException UploadImageFileFailedToReceive(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.UploadImageFileFailedToReceive, new object[] { }, innerException);
        }


        /// <summary>
        /// Code only, the last factory pair in the class.
        /// </summary>
        public static ErrorException NetworkServerDataSyncError()
        {
            return new ErrorException(ErrorCodes.NetworkServerDataSyncError, new object[] { });
        }

        /// <summary>
        /// Empty array plus inner exception. Like every factory here, it returns a new instance
        /// rather than throwing, so the caller decides whether to throw it.
        /// </summary>
        public static ErrorException NetworkServerDataSyncError(
            Exception innerException)
        {
            return new ErrorException(ErrorCodes.NetworkServerDataSyncError, new object[] { }, innerException);
        }
    }
}
