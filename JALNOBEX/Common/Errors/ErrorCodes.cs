namespace JALNOBEX.Common.Errors
{
    /// <summary>
    /// Error Codes.
    /// IMPORTANT: NEVER change the numerical value of an enum item once in production.
    /// </summary>
    public enum ErrorCodes
    {
        /// <summary>
        /// Everything went well. No error occurred.
        /// </summary>
        NoError = 0,

        #region Errors 0 - 999

        /// <summary>
        /// Error Code: 1
        /// Unknown Error.
        /// 
        /// Arguments:
        /// additionalInfo - the additional information.
        /// </summary>
        [Message("Unknown error. {0}")]
        [MessageArgument(1, "additionalInfo", "string")]
        [ErrorType(ErrorType.Internal)]
        UnknownError = 1,

        /// <summary>
        /// Error Code 10: Argument null error.
        /// 
        /// Arguments:
        /// argumentName
        /// </summary>
        [Message("Argument is null. Argument name: {0}")]
        [MessageArgument(1, "argumentName", "string")]
        [ErrorType(ErrorType.User)]
        ArgumentNull = 10,

        /// <summary>
        /// Error Code 11: Argument error.
        /// 
        /// Arguments:
        /// argumentName
        /// message
        /// </summary>
        [Message("Argument error. Argument name: {0}. {1}")]
        [MessageArgument(1, "argumentName", "string")]
        [MessageArgument(2, "message", "string")]
        [ErrorType(ErrorType.User)]
        ArgumentError = 11,

        /// <summary>
        /// Error Code: 12
        /// Invalid json in the request. The json is malformed.
        ///
        /// Arguments:
        /// message - additional message, 
        /// </summary>
        [Message("Invalid JSON in the request. {0}")]
        [MessageArgument(1, "message", "string")]
        [ErrorType(ErrorType.User)]
        InvalidJsonInRequest = 12,

        /// <summary>
        /// Error Code: 13
        /// An argument is null in the request.
        /// 
        /// Arguments:
        /// argumentName
        /// </summary>
        [Message("Argument is null in the request. Argument name '{0}'.")]
        [MessageArgument(1, "argumentName", "string")]
        [ErrorType(ErrorType.User)]
        ArgumentNullInRequest = 13,

        /// <summary>
        /// Error Code: 14
        /// Invalid Json in Response. The Json is malformed.
        /// 
        /// Arguments:
        /// message - additional message.
        /// </summary>
        [Message("Invalid JSON in the response. {0}")]
        [MessageArgument(1, "message", "string")]
        [ErrorType(ErrorType.User)]
        InvalidJsonInResponse = 14,

        #endregion Errors 0 - 999

        #region License Errors: 200 - 499

        /// <summary>
        /// Error Code: 200
        /// License error. License is invalid.
        /// </summary>
        [Message("Operation blocked by license. License is invalid.")]
        [ErrorType(ErrorType.Forbidden)]
        LicenseInvalid = 200,

        /// <summary>
        /// Error Code: 201
        /// License error. License module(s) limit reached. 
        /// 
        /// Arguments:
        /// moduleNames - comma seperated names of requested module
        /// </summary>
        [Message("Operation blocked by license. License module(s) {0} is not licensed or limit was reached.")]
        [MessageArgument(1, "moduleNames", "string")]
        [ErrorType(ErrorType.Forbidden)]
        LicenseOverflow = 201,

        /// <summary>
        /// Error Code: 202
        /// Requested Feature is unavalible.
        /// 
        /// Arguments:
        /// featureName.
        /// </summary>
        [Message("Operation blocked by license. Feature {0} is unavailable.")]
        [MessageArgument(1, "featureName", "string")]
        [ErrorType(ErrorType.Forbidden)]
        LicenseFeatureUnavailable = 202,

        /// <summary>
        /// Error Code: 203
        /// Redundant application server restriction by license.
        /// </summary>
        [Message("Operation blocked by license. Redundant Application Server restriction.")]
        [ErrorType(ErrorType.Forbidden)]
        LicenseRasRestriction = 203,

        /// <summary>
        /// Error Code: 205
        /// Erroe while licence activation
        /// </summary>
        [Message("License activation error. {0} ")]
        [MessageArgument(1, "reason", "string")]
        [ErrorType(ErrorType.User)]
        LicenseActivationError = 205,

        /// <summary>
        /// Error Code: 206
        /// License validation error. 
        /// </summary>
        [Message("License validation error. {0} ")]
        [MessageArgument(1, "reason", "string")]
        [ErrorType(ErrorType.User)]
        LicenseValidationError = 206,

        #endregion License Errors: 200 - 499

        #region File System Error: 500 - 599: 

        /// <summary>
        /// Error Code: 500
        /// File not found internal error.
        /// 
        /// Arguments:
        /// path - path to the missing file.
        /// </summary>
        [Message("File not found. '{0}'")]
        [MessageArgument(1, "path", "string")]
        [ErrorType(ErrorType.Internal)]
        FileNotFoundInternalError = 500,

        /// <summary>
        /// Error Code: 501
        /// File not found, user error: 
        /// An endpoint was called with a wrong argument such as file id.
        /// The Web Interface (WI), UI cannot report a with a file that does not exists it its list.
        /// 
        /// Arguments:
        /// path  - path to the missing file.
        /// </summary>
        [Message("File not found. '{0}'")]
        [MessageArgument(1, "path", "string")]
        [ErrorType(ErrorType.User)]
        FileNotFoundUserError = 501,

        /// <summary>
        /// Error Code: 502
        /// File Read Error: 
        /// A file exists but cannot be read.
        /// Does not matter why - in use by another process, access denied, disc is corrupted or disconnected.
        /// 
        /// Arguments: 
        /// path - the file path.
        /// </summary>
        [Message("File Read Error. '{0}'")]
        [MessageArgument(1, "path", "string")]
        [ErrorType(ErrorType.Internal)]
        FileReadError = 502,

        /// <summary>
        /// Error Code: 505
        /// Delete File Error: 
        /// A file failed to delete.
        /// Does not matter why - in use by another process, access denied, disc is corrupted or disconnected.
        /// 
        /// Arguments: 
        /// path - the file path.
        /// </summary>
        [Message("Cannot delete file. '{0}'")]
        [MessageArgument(1, "path", "string")]
        [ErrorType(ErrorType.Internal)]
        DeleteFileError = 505,

        /// <summary>
        /// Error Code: 510
        /// Copy file error, file could not be copied from one destination to another
        /// 
        /// Arguments: 
        /// source - Source path
        /// destination - destination path
        /// </summary>
        [Message("Cannot copy file '{0}' to destination '{1}'")]
        [MessageArgument(1, "source", "string")]
        [MessageArgument(2, "destination", "string")]
        [ErrorType(ErrorType.Internal)]
        CopyFileError = 510,

        /// <summary>
        /// Error Code: 511
        /// Save File error.
        /// 
        /// Arguments: 
        /// path - the file path.
        /// </summary>
        [Message("Cannot save file. '{0}'")]
        [MessageArgument(1, "path", "string")]
        [ErrorType(ErrorType.Internal)]
        SaveFileError = 511,

        /// <summary>
        /// Create directory error
        /// 
        /// Error Code: 515
        /// Create directory error: 
        /// A directory failed to be created.
        /// Does not matter why - in use by another process, access denied, disc is corrupted or disconnected.
        /// 
        /// Arguments: 
        /// path - directory path.
        /// </summary>
        [Message("Cannot create directory: '{0}'")]
        [MessageArgument(1, "path", "string")]
        [ErrorType(ErrorType.Internal)]
        CreateDirectoryError = 515,

        /// <summary>
        /// Zip Directory Error
        /// 
        /// Error Code: 520
        /// Failed to ZIP a directory.
        /// 
        /// Arguments:
        /// path - directory path
        /// </summary>
        [Message("Cannot create zip file: '{0}'")]
        [MessageArgument(1, "path", "string")]
        [ErrorType(ErrorType.Internal)]
        ZipFileError = 520,

        //     Error Code: 521
        //     Extract zip file error.
        //     
        //     Arguments:
        //     path - path to the files to extract.
        [Message("Unzip file error. '{0}'")]
        [MessageArgument(1, "path", "string")]
        [ErrorType(ErrorType.Internal)]
        UnzipFileError = 521,

        /// <summary>
        /// One or more drives has a low disk space (usually less than 3GB remain).
        /// 
        /// Error Code 525.
        /// Low Disk Space.
        /// </summary>
        [Message("Low disk space in drive: '{0}'. Less than {1} GB remain.")]
        [MessageArgument(1, "path", "string")]
        [MessageArgument(2, "threshold", "int")]
        [ErrorType(ErrorType.User)]
        LowDiskSpaceError = 525,

        /// <summary>
        /// File name has invalid characters. 
        /// 
        /// Error Code 530.
        /// Invalid file name characters.
        /// 
        /// Arguments:
        /// fileName - the name of the invalid file.
        /// </summary>
        [Message("Invalid file-name characters. '{0}'")]
        [MessageArgument(1, "fileName", "string")]
        [ErrorType(ErrorType.User)]
        InvalidFileName = 530,

        #endregion File System Error: 500 - 599

        #region Download Errors

        /// <summary>
        /// Failed to download a file or url.
        /// 
        /// Error Code 1000.
        /// Download failed.
        /// 
        /// Arguments:
        /// uri - the location it tried to download from.
        /// reason - error message with details as to why the download failed.
        /// </summary>
        [Message("Failed to download: '{0}'. {1}")]
        [MessageArgument(1, "uri", "string")]
        [MessageArgument(2, "reason", "string")]
        [ErrorType(ErrorType.User)]
        DownloadFailed = 1000,

        #endregion Download Errors

        #region Operation Errors: 1010 - 1019

        /// <summary>
        /// Error Code: 1010
        /// Precedence occured. Higher priority operation is already being executed.
        /// 
        /// Arguments:
        /// operation string
        /// </summary>
        [Message("Operation '{0}' failed. Operation with a higher priority is taking place.")]
        [MessageArgument(1, "operation", "string")]
        [ErrorType(ErrorType.User)]
        PriorityPrecedence = 1010,

        #endregion Operation Errors:1010 - 1019

        #region Schedule Errors: 1020 – 1029

        /// <summary>
        /// Error Code: 1020
        /// The Cron format of the schedule is incorrect or empty.
        /// 
        /// Arguments:
        /// scheduleName - name of schedule
        /// scheduleId - id of schedule
        /// format - what the incorrect format actually is that the schedule contains.
        /// reason - specific error message explaining why the format is incorrect.
        /// </summary>
        [Message("Schedule '{0}' (id: '{1}') has an incorrect Cron format: '{2}'. {3}")]
        [MessageArgument(1, "scheduleName", "string")]
        [MessageArgument(2, "scheduleId", "Guid")]
        [MessageArgument(3, "format", "string")]
        [MessageArgument(4, "reason", "string")]
        [ErrorType(ErrorType.User)]
        CronIncorrectFormat = 1020,

        #endregion Schedule Errors: 1020 - 1029

        #region Data Type Errors: 1030 - 1039

        /// <summary>
        /// Error Code: 1030
        /// Data Type Load Error. Failed to load device data type because the type is unrecognized.
        /// 
        /// Arguments:
        /// dataTypeName - the name of the data type that is unknown.
        /// </summary>
        [Message("Data type '{0}' is unrecognized.")]
        [MessageArgument(1, "dataTypeName", "string")]
        [ErrorType(ErrorType.User)]
        UnrecognizedDataType = 1030,

        #endregion Data Type Errors: 1030 - 1039

        #region Configuration Errors: 1040 - 1049

        /// <summary>
        /// Error Code: 1040
        /// Configuration Error.
        /// The configuration value could not be loaded because it is of the wrong type.
        /// 
        /// Arguments:
        /// message - additional error message.
        /// paramName - the name of the parameter that is incorrect.
        /// </summary>
        [Message("Configuration error - {0} ({1}).")]
        [MessageArgument(1, "message", "string")]
        [MessageArgument(2, "paramName", "string")]
        [ErrorType(ErrorType.User)]
        ConfigurationError = 1040,

        /// <summary>
        /// Error Code: 1050
        /// Duplicate IP Address error. The IP Address and port specified in the database already exist.
        /// 
        /// Arguments:
        /// host - IP Address.
        /// port - the port
        /// </summary>
        [Message("IP Address {0}:{1} already exists in the system.")]
        [MessageArgument(1, "host", "string")]
        [MessageArgument(2, "port", "int")]
        [ErrorType(ErrorType.User)]
        DuplicateIpAddress = 1050,

        /// <summary>
        /// Error Code: 1060
        /// IP address is not IPv4 nor IPv6.
        /// 
        /// Arguments:
        /// ipAddress - IPv4 or IPv6 string.
        /// </summary>
        [Message("IP ({0}) isn't valid IPv4 nor IPv6.")]
        [MessageArgument(1, "ipAddress", "string")]
        [ErrorType(ErrorType.User)]
        IpNotV4NorV6 = 1060,

        /// <summary>
        /// Error Code: 1070
        /// Subnet is not valid for IPv4.
        /// 
        /// Arguments:
        /// subnet - IPv4 subnet.
        /// </summary>
        [Message("Invalid subnet ({0}) for IPv4.")]
        [MessageArgument(1, "subnet", "string")]
        [ErrorType(ErrorType.User)]
        InvalidSubnetForIPv4 = 1070,

        /// <summary>
        /// Error Code: 1080
        /// Subnet is not valid for IPv6.
        /// 
        /// Arguments:
        /// subnet - IPv6 subnet.
        /// </summary>
        [Message("Invalid subnet ({0}) for IPv6.")]
        [MessageArgument(1, "subnet", "string")]
        [ErrorType(ErrorType.User)]
        InvalidSubnetForIPv6 = 1080,

        /// <summary>
        /// Error Code: 1090
        /// IP Address already exists on the network.
        /// 
        /// Arguments
        /// ipAddress - already exists.
        /// </summary>
        [Message("IP address ({0}) already exist on the network.")]
        [MessageArgument(1, "ipAddress", "string")]
        [ErrorType(ErrorType.User)]
        IpAlreadyExistsOnNetwork = 1090,

        /// <summary>
        /// Error Code 1100:
        /// Not-supported feature.
        /// Should be repleaced by a more specific exptected behaviour.
        /// </summary>
        [Message("NotSupported")]
        [ErrorType(ErrorType.User)]
        NotSupported = 1100,

        #endregion Configuration Errors: 1040 - 1099

        #region Upgrade Errors: 1900 - 1999

        /// <summary>
        /// Error Code: 1900
        /// Setup file was not found.
        /// 
        /// Arguments
        /// fileName - file name that was not found.
        /// </summary>
        [Message("Setup file '{0}' was not found.")]
        [MessageArgument(1, "fileName", "string")]
        [ErrorType(ErrorType.User)]
        SetupFileNotFound = 1900,

        /// <summary>
        /// Error Code: 1912
        /// Inner error in setup, error getting product code from setup bundle
        /// </summary>
        [Message("Setup file is not a Valerus product.")]
        [MessageArgument(1, "fileName", "string")]
        [ErrorType(ErrorType.User)]
        SetupFileNotValerusProduct = 1912,

        /// <summary>
        /// Error Code: 1920
        /// NVR is currently in the process of upgrading.
        /// </summary>
        [Message("NVR is currently upgrading.")]
        [ErrorType(ErrorType.User)]
        UpgradeNvrInProgress = 1920,

        /// <summary>
        /// Error Code: 1930
        /// NVR that has been requested to Upgrade could not be found.
        /// </summary>
        [Message("Requested NVR to upgrade could not be found.")]
        [ErrorType(ErrorType.User)]
        UpgradeNvrNotFound = 1930,

        /// <summary>
        /// Error Code: 1940
        /// Upgrade process failed for NVR upgrade.
        /// </summary>
        [Message("Upgrade process failed.")]
        [ErrorType(ErrorType.Internal)]
        UpgradeProcessFailed = 1940,

        /// <summary>
        /// Error Code: 1950
        /// NVR didn't return a response to the request.
        /// 
        /// Arguments:
        /// name - NVR name
        /// host - NVR host
        /// port - NVR port.
        /// </summary>
        [Message("Upgrade request was sent to NVR '{0}' ({1}:{2}) but the request was not received.")]
        [MessageArgument(1, "name", "string")]
        [MessageArgument(2, "host", "string")]
        [MessageArgument(3, "port", "int")]
        [ErrorType(ErrorType.Internal)]
        UpgradeRequestToNvrFailed = 1950,

        /// <summary>
        /// Error Code: 1951
        /// The resilience agent didn't return a response to the upgrade request.
        /// 
        /// Arguments:
        /// name - name.
        /// host - host.
        /// port - port.
        /// </summary>
        [Message("Upgrade request was sent to RasAgent '{0}' ({1}:{2}) but the request was not received.")]
        [MessageArgument(1, "name", "string")]
        [MessageArgument(2, "host", "string")]
        [MessageArgument(3, "port", "int")]
        [ErrorType(ErrorType.Internal)]
        UpgradeRequestToRasAgentFailed = 1951,

        /// <summary>
        /// Error Code: 1960
        /// The SetupFile does not contain a VMS setup with a higher version than the current VMS installation.
        /// 
        /// Arguments:
        /// setupFileName - the file name.
        /// </summary>
        [Message("Setup file does not contain a newer version of the VMS. File: '{0}'")]
        [ErrorType(ErrorType.Internal)]
        [MessageArgument(1, "setupFileName", "string")]
        SetupNotContainsNewerVMS = 1960,

        /// <summary>
        /// Error Code: 1961
        /// The SetupFile does not contain a NVR setup with a higher version than the current NVR installation.
        /// 
        /// Arguments:
        /// setupFileName - the file name.
        /// </summary>
        [Message("Setup file does not contain a newer version of the NVR. File: '{0}'")]
        [ErrorType(ErrorType.Internal)]
        [MessageArgument(1, "setupFileName", "string")]
        SetupNotContainsNewerNVR = 1961,

        /// <summary>
        /// Error Code: 1962
        /// The SetupFile does not contain a NVR setup.
        /// 
        /// Arguments:
        /// setupFileName - the file name.
        /// </summary>
        [Message("Setup file does not contain the NVR. File: '{0}'")]
        [ErrorType(ErrorType.Internal)]
        [MessageArgument(1, "setupFileName", "string")]
        SetupNotContainsNVR = 1962,

        /// <summary>
        /// Error Code: 1963
        /// The SetupFile does not contain a Application Server setup
        /// 
        /// Arguments:
        /// setupFileName - the file name.
        /// </summary>
        [Message("Setup file does not contain the Application Server. File: '{0}'")]
        [ErrorType(ErrorType.Internal)]
        [MessageArgument(1, "setupFileName", "string")]
        SetupNotContainsAS = 1963,

        #endregion Upgrade Errors: 1900 - 1999

        #region Database Errors: 2000 - 2999

        /// <summary>
        /// Error Code: 2000
        /// Could not connect to the database
        /// </summary>
        [Message("Could not connect to database.")]
        [ErrorType(ErrorType.Internal)]
        DatabaseConnectionError = 2000,

        /// <summary>
        /// Error Code : 2010 - Database Has Already Been Initialized.
        /// 
        /// Argument: databaseFile
        /// </summary>
        [Message("Database has already been initialized. Database file: '{0}'.")]
        [MessageArgument(1, "databaseFile", "string")]
        [ErrorType(ErrorType.Internal)]
        DatabaseAlreadyInitialized = 2010,

        /// <summary>
        /// Error Code: 2020
        /// Database version does not match the version expected by the server.
        /// 
        /// Arguments:
        /// currentVersion - the version in the DB.
        /// expectedVersion - the version that is expected by the server.
        /// </summary>
        [Message("Database version is incorrect. Current version is {0}, expected version is {1}.")]
        [MessageArgument(1, "currentVersion", "string")]
        [MessageArgument(2, "expectedVersion", "string")]
        [ErrorType(ErrorType.Internal)]
        DatabaseIncorrectVersion = 2020,

        /// <summary>
        /// Error Code: 2030
        /// Database error - Database and system-info.xml file are at a mismatch.
        /// 
        /// Arguments:
        /// There is no Application Server record in the database (Server table) with a system unique ID that matches the one in the system-info.xml file.
        /// 
        /// Solution:
        /// A. Delete the database and start over
        /// B. Edit the Application Server record in Server table.
        /// </summary>
        [Message("Database and system-info.xml file are at a mismatch. There is no Application Server record in the database (Server table) with a system unique ID that matches the one in the system-info.xml file. Solution: A. Delete the database and start over, B. Edit the Application Server record in Server table.")]
        [ErrorType(ErrorType.Internal)]
        DatabaseSystemUniqueIdMismatch = 2030,

        /// <summary>
        /// Error Code: 2100
        /// Failed to backup the database.
        /// </summary>
        [Message("Could not backup database file.")]
        [ErrorType(ErrorType.User)]
        DatabaseBackupFailed = 2100,

        /// <summary>
        /// Error Code: 2200
        /// Database Recovery - rename failed.
        /// 
        /// Arguments:
        /// fromFileName - the original name.
        /// toFileName - the new name.
        /// </summary>
        [Message("Could not rename database file from '{0}' to '{1}'.")]
        [MessageArgument(1, "fromFileName", "string")]
        [MessageArgument(2, "toFileName", "string")]
        [ErrorType(ErrorType.Internal)]
        DatabaseRecoveryRenameFailed = 2200,

        /// <summary>
        /// Error Code: 2210
        /// Database recovery has multiple files and cannot determine which is the most updated one.
        /// </summary>
        [Message("Database recovery folder has more than one file. Cannot recover from multiple files. Make sure there is no more than one file (if recovery is needed).")]
        [ErrorType(ErrorType.Internal)]
        DatabaseRecoveryMultipleFilesExists = 2210,

        /// <summary>
        /// Error Code: 2220
        /// Failed to complete database recovery.
        /// 
        /// Arguments:
        /// backupFileName - the database file.
        /// </summary>
        [Message("Failed to recover application server from backup file: '{0}'.")]
        [MessageArgument(1, "backupFileName", "string")]
        [ErrorType(ErrorType.Internal)]
        DatabaseRecoveryFailed = 2220,

        /// <summary>
        /// Error Code: 2230
        /// Database recovery was failed because the recovery database is in a higher version than the system NVR supports.
        /// 
        /// Arguments:
        /// recoveryDatabaseVersion - the recovery db version.
        /// systemDatabaseVersion - the current VMS db version.
        /// </summary>
        [Message("Database recovery failed. The recovery database is in a higher version ('{0}') than supported by the NVR ('{1}'). Consider upgrading the NVR.")]
        [MessageArgument(1, "recoveryDatabaseVersion", "string")]
        [MessageArgument(2, "systemDatabaseVersion", "string")]
        [ErrorType(ErrorType.User)]
        DatabaseRecoveryNvrUpgradeNeeded = 2230,

        /// <summary>
        /// Error Code: 2300
        /// Database encountered a resource with a type it is not supposed to have.
        /// 
        /// Arguments:
        /// resourceId 
        /// expectedResourceTypeName 
        /// actualResourceTypeName
        /// </summary>
        [Message("Database encountered a wrong resource type. Resource (id = '{0}') was expected to be of type '{1}', but it's type is actual '{2}'.")]
        [MessageArgument(1, "resourceId", "string")]
        [MessageArgument(2, "expectedResourceTypeName", "string")]
        [MessageArgument(3, "actualResourceTypeName", "string")]
        [ErrorType(ErrorType.Internal)]
        DatabaseWrongResourceType = 2300,

        /// <summary>
        /// Error Code: 2310
        /// Database cannot delete, nor update fixed resource.
        /// 
        /// Arguments:
        /// resourceId
        /// resourceName 
        /// </summary>
        [Message("Cannot delete nor update resource '{0}' (id = '{1}'), it is a fixed resource.")]
        [MessageArgument(1, "resourceName", "string")]
        [MessageArgument(2, "resourceId", "string")]
        [ErrorType(ErrorType.User)]
        DatabaseCannotDeleteUpdateFixedResource = 2310,

        /// <summary>
        /// Error Code: 2320
        /// Database failed to save changes.
        /// </summary>
        [Message("Changes were not saved in database.")]
        [ErrorType(ErrorType.User)]
        DatabaseChangesNotSaved = 2320,

        /// <summary>
        /// Error Code: 2330
        /// Error updating 'shortcut-number'. More than one resource can not have the same 'shortcut-number-px'.
        /// 
        /// Arguments:
        /// resource1Name - resource that already has 'shortcut-number-px'.
        /// resource1Id - resource that already has 'shortcut-number-px'.
        /// resource2Id - resource that wanted to get the same 'shortcut-number-px'.
        /// resource2Name - resource that wanted to get the same 'shortcut-number-px'.
        /// shortcutNumber - the shortcut number they are both trying to assign themselves.
        /// </summary>
        [Message("Updating 'Shortcut Number' failed. Unique constraint violation. Resources '{0}' (id = '{1}') and '{2}' (id = '{3}') would have the same value of '{4}' for their shortcut number.")]
        [MessageArgument(1, "resource1Name", "string")]
        [MessageArgument(2, "resource1Id", "string")]
        [MessageArgument(3, "resource2Name", "string")]
        [MessageArgument(4, "resource2Id", "string")]
        [MessageArgument(5, "shortcutNumber", "long")]
        [ErrorType(ErrorType.User)]
        DatabaseResourceShortcutNumberNotUnique = 2330,

        #endregion Database Errors: 2000 - 2999

        #region Resource Error: 3000 – 3099

        /// <summary>
        /// Error Code: 3000
        /// Mismatch of resource and resource type.
        /// 
        /// Arguments:
        /// resourceId 
        /// resourceName 
        /// resourceTypeName 
        /// </summary>
        [Message("Resource '{0}' (id: '{1}') was expected to be of type '{2}', but it is not of that type.")]
        [MessageArgument(1, "resourceName", "string")]
        [MessageArgument(2, "resourceId", "Guid")]
        [MessageArgument(3, "resourceTypeName", "string")]
        [ErrorType(ErrorType.Internal)]
        ResourceMismatch = 3000,

        /// <summary>
        /// Error Code: 3010
        /// The server has no more resources of the requested type.
        /// 
        /// Arguments:
        /// resourceTypeName - the resource type name.
        /// </summary>
        [Message("More resources of type '{0}' are not available.")]
        [MessageArgument(1, "resourceTypeName", "string")]
        [ErrorType(ErrorType.User)]
        ResourceExhausted = 3010,

        /// <summary>
        /// Error Code: 3022
        /// This resource does not belong to any device.
        /// </summary>
        [Message("Resource with id = '{0}' does not belong to any device.")]
        [MessageArgument(1, "resourceId", "Guid")]
        [ErrorType(ErrorType.User)]
        ResourceDoesNotBelongToDevice = 3022,

        /// <summary>
        /// Error Code: 3030
        /// Can only update the tree by updating the root.
        /// </summary>
        [Message("Updating the resources tree must be done by updating the 'System Tree Root'.")]
        [ErrorType(ErrorType.User)]
        ResourceTreeInvalidRoot = 3030,

        /// <summary>
        /// Error Code: 3040
        /// Resource Group cannot appear in the tree twice.
        /// </summary>
        [Message("In the resource tree, a resource group cannot appear twice.")]
        [ErrorType(ErrorType.User)]
        ResourceTreeGroupAppearsTwiceInTree = 3040,

        /// <summary>
        /// Error Code: 3050
        /// Resource cannot appear under the same parent twice.
        /// </summary>
        [Message("In the resource tree, a resource cannot appear twice in the same parent.")]
        [ErrorType(ErrorType.User)]
        ResourceTreeChildAppearsTwiceInParent = 3050,

        #endregion Resource Error: 3000 – 3099

        #region Profile Error: 3100 – 3199

        /// <summary>
        /// Error Code: 3100
        /// The source for the requested profile was not found.
        /// 
        /// Example:
        /// Profile id X was requested from source id Y, but no source with id Y could be found.
        /// 
        /// Arguments:
        /// profileID 
        /// profileName 
        /// sourceId 
        /// sourceName 
        /// </summary>
        [Message("Profile '{0}' (id: '{1}') was expected to belong to source '{2}' (id: '{3}'), but the source could not be found.")]
        [MessageArgument(1, "profileName", "string")]
        [MessageArgument(2, "profileId", "Guid")]
        [MessageArgument(3, "sourceName", "string")]
        [MessageArgument(4, "sourceId", "Guid")]
        [ErrorType(ErrorType.User)]
        ProfileSourceNotFound = 3100,

        /// <summary>
        /// Error Code: 3110
        /// The requested profile does not belong to the requested source.
        /// 
        /// Example:
        /// Profile id X was requested from source id Y, but the profile belongs to another source.
        /// 
        /// Arguments:
        /// profileID 
        /// profileName 
        /// sourceId 
        /// sourceName 
        /// </summary>
        [Message("Profile '{0}' (id: '{1}') was expected to belong to source '{2}' (id: '{3}'), but it actually belongs to another.")]
        [MessageArgument(1, "profileName", "string")]
        [MessageArgument(2, "profileId", "Guid")]
        [MessageArgument(3, "sourceName", "string")]
        [MessageArgument(4, "sourceId", "Guid")]
        [ErrorType(ErrorType.User)]
        ProfileSourceMismatch = 3110,

        /// <summary>
        /// Error Code 3120: Profile creation failed.
        /// </summary>
        [Message("Profile creation failed.")]
        [ErrorType(ErrorType.User)]
        ProfileCreationFailed = 3120,

        /// <summary>
        /// Error Code: 3130
        /// Max amount of profiles exceeded
        ///
        /// Argumnets:
        /// maxProfiles - maximum amount of profiles available.
        /// </summary>
        [Message("Cannot add profile you have reached to max num of profiles: {0}.")]
        [MessageArgument(1, "maxProfiles", "int")]
        [ErrorType(ErrorType.User)]
        ExceededNumberOfProfiles = 3130,

        #endregion Profile Error: 3100 – 3199

        #region Event, Notification, Snapshot Error: 3200 – 3399

        /// <summary>
        /// Error Code 3200: Failed to evaluate an event filter. 
        /// 
        /// Arguments:
        /// systemEvent - the systemEvent that failed to evaluate.
        /// </summary>
        [Message("Failed to evaluate an event filter. Event: {0}")]
        [MessageArgument(1, "systemEvent", "string")]
        [ErrorType(ErrorType.Internal)]
        EventFilter = 3200,

        /// <summary>
        /// Error Code: 3210
        /// Notification subscriber not found for removal.
        /// 
        /// Arguments:
        /// subscriberId
        /// </summary>
        [Message("Notification subscriber with id '{0}' was not found.")]
        [MessageArgument(1, "subscriberId", "Guid")]
        [ErrorType(ErrorType.User)]
        NotificationSubscriberNotFound = 3210,

        /// <summary>
        /// Error Code: 3211
        /// When subscribed to 'All', adding a specific event subscription is considered redundant.
        /// To override 'All', remove it first, then you may add the other subscriptions.
        /// </summary>
        [Message("Addition to notifications subscriptions is redundant when already subscribed to 'All'.")]
        [ErrorType(ErrorType.User)]
        NotificationSubscriptionRedundantAdd = 3211,

        /// <summary>
        /// Error Code: 3212
        /// Removing specific subscriptions when already subscribed to 'All' is not allowed at this time.
        /// Remove the 'All' subscription, then add the list of specific subscriptions you want.
        /// </summary>
        [Message("Removal of specific notifications subscriptions when already subscribed to 'All' is not allowed. Call to remove 'All' and then add specific subscriptions.")]
        [ErrorType(ErrorType.User)]
        NotificationSubscriptionRedundantRemove = 3212,

        /// <summary>
        /// Error Code: 3300
        /// Snapshot source not found.
        /// 
        /// Arguments:
        /// sourceId
        /// </summary>
        [Message("Failed to save snapshot. Snapshot source (id: '{0}') was not found.")]
        [MessageArgument(1, "sourceId", "Guid")]
        [ErrorType(ErrorType.User)]
        ImageSnapshotSourceNotFound = 3300,

        /// <summary>
        /// Museum data not found.
        /// 
        /// Error Code 3305
        /// </summary>
        [Message("Museum data was not found.")]
        [ErrorType(ErrorType.User)]
        MuseumBoxNotFound = 3305,

        #endregion Event, Notification, Snapshot Error: 3200 – 3399

        #region Device Error: 3310 - 3499

        /// <summary>
        /// Error Code: 3310
        /// A device relay (presumably by ONVIF) was not found at the actual device and does not exist in our DB. nor in the one from onvif service.
        /// Is is an internal error because the UI or WI can only query relays based on those found by ONVIF and are in our DB.
        /// This is a bad scenario - should never happen unless the UI or WI don't show the actual relays.
        /// 
        /// Arguments:
        /// deviceName
        /// host
        /// port
        /// relayId (asId)
        /// </summary>
        [Message("Could not find relay on device '{0}' at {1}:{2}. Relay id: '{3}'.")]
        [MessageArgument(1, "deviceName", "string")]
        [MessageArgument(2, "host", "string")]
        [MessageArgument(3, "port", "int")]
        [MessageArgument(4, "relayId", "Guid")]
        [ErrorType(ErrorType.User)]
        DeviceRelayNotFound = 3310,

        #endregion Device Error: 3310 - 3499

        #region Authentication Service and Login Errors: 3500 - 3699

        /// <summary>
        /// Error Code: 3500
        /// Authentication service not found.
        /// 
        /// Arguments:
        /// authenticationServiceId
        /// </summary>
        [Message("AuthenticationService (id: '{0}') was not found.")]
        [MessageArgument(1, "authenticationServiceId", "Guid")]
        [ErrorType(ErrorType.User)]
        AuthenticationServiceNotFound = 3500,

        /// <summary>
        /// Error Code 3510
        /// The authentication service was expected to be of type 'Database'.
        /// </summary>
        [Message("Not in 'Database' authentication. Make sure to switch authentication service before proceeding.")]
        [ErrorType(ErrorType.User)]
        AuthenticationServiceNotDatabase = 3510,

        /// <summary>
        /// Error Code 3520
        /// The authentication service was expected to be of type 'Active directory'.
        /// </summary>
        [Message("Not in 'Active Directory' authentication. Make sure to switch authentication service before proceeding.")]
        [ErrorType(ErrorType.User)]
        AuthenticationServiceNotActiveDirectory = 3520,

        /// <summary>
        /// Error Code 3530
        /// The authentication service was expected to be of type 'Emergency'.
        /// </summary>
        [Message("Not in 'Emergency' authentication. Make sure to switch authentication service before proceeding.")]
        [ErrorType(ErrorType.User)]
        AuthenticationServiceNotEmergency = 3530,

        /// <summary>
        /// Error Code 3540
        /// The authentication service was expected to be of type 'Emergency'.
        /// </summary>
        [Message("Cannot switch off 'Emergency' authentication. You are not in 'Emergency' at the moment.")]
        [ErrorType(ErrorType.User)]
        AuthenticationServiceCannotSwitchOffEmergency = 3540,

        /// <summary>
        /// Error Code: 3570
        /// Unauthorized attempt to switch authentication service (only 'ADMIN' user is allowed to switch).
        /// </summary>
        [Message("Only user 'ADMIN' can switch to Authentication Service.")]
        [ErrorType(ErrorType.Unauthorized)]
        AuthenticationUnauthorizedSwitch = 3570,

        /// <summary>
        /// Error Code: 3580
        /// Unauthorized attempt to edit authentication service (only 'ADMIN' user is allowed to switch).
        /// </summary>
        [Message("Only user 'ADMIN' can modify authentication settings.")]
        [ErrorType(ErrorType.Unauthorized)]
        AuthenticationUnauthorizedEdit = 3580,

        /// <summary>
        /// Error Code: 3610
        /// The minimum allowed up-time is 1 minute, max allowed up-time is 1440 minutes (24:00).
        /// </summary>
        [Message("'Emergency.To' up time cannot be less than 1 minute or exceed 24 hours.")]
        [ErrorType(ErrorType.User)]
        AuthenticationEmergencyUpTime = 3610,

        /// <summary>
        /// Error Code 3620.
        /// User unable to login over LDAP. Incorrect password, locked out. etc..
        /// </summary>
        [Message("Unauthorized (Active Directory).")]
        [ErrorType(ErrorType.User)]
        AuthenticationLdapUnauthorized = 3620,

        /// <summary>
        /// Error Code 3630.
        /// User unable to login over LDAP. Incorrect user name or password.
        /// </summary>
        [Message("Incorrect user name or password (Active Directory).")]
        [ErrorType(ErrorType.User)]
        AuthenticationLdapIncorrectUserNameOrPassword = 3630,

        /// <summary>
        /// Error Code 3640.
        /// User unable to login over LDAP. Password expired.
        /// </summary>
        [Message("Password expired (Active Directory).")]
        [ErrorType(ErrorType.User)]
        AuthenticationLdapPasswordExpired = 3640,

        /// <summary>
        /// Error Code 3650.
        /// User unable to login over LDAP. Acount disabled
        /// </summary>
        [Message("Acount disabled (Active Directory).")]
        [ErrorType(ErrorType.User)]
        AuthenticationLdapAcountDisabled = 3650,

        /// <summary>
        /// Error Code 3660.
        /// User unable to login over LDAP. Acount expired.
        /// </summary>
        [Message("Acount expired (Active Directory).")]
        [ErrorType(ErrorType.User)]
        AuthenticationLdapAcountExpired = 3660,

        /// <summary>
        /// Error Code 3670.
        /// User unable to login over LDAP. User must change password.
        /// </summary>
        [Message("User must change password (Active Directory).")]
        [ErrorType(ErrorType.User)]
        AuthenticationLdapMustChangePassword = 3670,

        /// <summary>
        /// Error Code 3680.
        /// User unable to login over LDAP. Acount locked.
        /// </summary>
        [Message("Acount locked (Active Directory).")]
        [ErrorType(ErrorType.User)]
        AuthenticationLdapAcountLocked = 3680,

        /// <summary>
        /// Error Code 3681.
        /// User unable to login over LDAP. User did not belong to domain.
        /// </summary>
        [Message("User does not belong to 'Domain Users' group, hence does not belong to the domain.")]
        [ErrorType(ErrorType.User)]
        AuthenticationLdapUserNotInDomain = 3681,

        /// <summary>
        /// Error Code 3690.
        /// User unable to login over LDAP. Incorrect domain name.
        /// </summary>
        [Message("Incorrect domain name (Active Directory).")]
        [ErrorType(ErrorType.User)]
        AuthenticationLdapIncorrectDomainName = 3690,

        /// <summary>
        /// Error Code 3695.
        /// Server unvaliable.
        /// </summary>
        [Message("Server unavailable (Active Directory).")]
        [ErrorType(ErrorType.User)]
        AuthenticationLdapServerUnavailable = 3695,

        /// <summary>
        /// Error Code: 3700
        /// Authentication failed.
        /// </summary>
        [Message("Authentication failed. Reason: {0}.")]
        [MessageArgument(1, "reason", "string")]
        [ErrorType(ErrorType.User)]
        AuthenticationFailed = 3700,

        /// <summary>
        /// Error Code 3710
        /// Web basic authentication issue.
        /// </summary>
        [Message("Basic authentication error. Reason: {0}")]
        [MessageArgument(1, "reason", "string")]
        [ErrorType(ErrorType.User)]
        BasicAuthenticationError = 3710,

        #endregion Authentication Service and Login Errors: 3500 - 3699

        #region Session Errors: 4000 - 4004

        /// <summary>
        /// Error Code: 4000
        /// Webv2.0 session was not found.
        /// 
        /// Arguments:
        /// user
        /// </summary>
        [Message("Session for user '{0}' was not found.")]
        [MessageArgument(1, "user", "string")]
        [ErrorType(ErrorType.User)]
        SessionNotFound = 4000,

        /// <summary>
        /// Error Code: 4005;
        /// Only 'ADMIN' user may remove another user's session.
        /// </summary>
        [Message("Only 'ADMIN' user can remove a user's session.")]
        [ErrorType(ErrorType.Unauthorized)]
        UnauthorizedSessionDelete = 4005,

        /// <summary>
        /// Error Code: 4007
        /// Failed to create user session. 
        /// 
        /// Arguments:
        /// user
        /// </summary>
        [Message("Failed to create a session for user '{0}'.")]
        [MessageArgument(1, "user", "string")]
        [ErrorType(ErrorType.Internal)]
        FailedToCreateSession = 4007,

        /// <summary>
        /// Error Code: 4010
        /// Session token doesn't match the active session. Session may have been taken over by another user.
        /// </summary>
        [Message("There is a mismatch between the user's session and the token.")]
        [ErrorType(ErrorType.User)]
        SessionTokenMismatch = 4010,

        #endregion Session Errors: 4000 - 4004

        #region Schedule Errors: 4100 - 4199

        /// <summary>
        /// Error Code: 4100
        /// A fixed schedule cannot be updated.
        /// 
        /// Arguments:
        /// name - name of the schedule.
        /// id - id of the schedule.
        /// </summary>
        [Message("Schedule '{0}' (id: '{1}') is fixed and cannot be updated.")]
        [MessageArgument(1, "name", "string")]
        [MessageArgument(2, "id", "Guid")]
        [ErrorType(ErrorType.User)]
        ScheduleFixed = 4100,

        /// <summary>
        /// Error Code: 4101
        ///  Periods mix illegal, cannot have 2 periods one with zero duration and other with grater.
        /// 
        /// Arguments:
        /// name - name of the schedule.
        /// id - id of the schedule.
        /// </summary>
        [Message("Schedule '{0}' (id: '{1}') cannot have 2 periods one with zero duration and other with grater.")]
        [MessageArgument(1, "name", "string")]
        [MessageArgument(2, "id", "Guid")]
        [ErrorType(ErrorType.User)]
        SchedulePeriodsMix = 4101,

        /// <summary>
        /// Error Code: 4102
        /// Schedule is in use and cannot be deleted.
        /// 
        /// Arguments:
        /// name - name of the schedule.
        /// id - id of the schedule.
        /// </summary>
        [Message("Schedule '{0}' (id: '{1}') is in use and cannot be deleted.")]
        [MessageArgument(1, "name", "string")]
        [MessageArgument(2, "id", "Guid")]
        [ErrorType(ErrorType.User)]
        ScheduleInUse = 4102,

        #endregion Schedule Errors: 4100 - 4199

        #region Entity Errors: 4500 - 4799

        /// <summary>
        /// Error Code: 4500
        /// Credentials not found.
        /// 
        /// Arguments:
        /// id
        /// </summary>
        [Message("Credentials (id: '{0}') were not found.")]
        [MessageArgument(1, "id", "Guid")]
        [ErrorType(ErrorType.User)]
        CredentialsNotFound = 4500,

        /// <summary>
        /// Error Code: 4510
        /// An entity bag was not found.
        /// 
        /// Arguments:
        /// entityId - the entity id.
        /// entityType - the entity type.
        /// </summary>
        [Message("Entity bag of type '{1}' and id: '{0}' was not found.")]
        [MessageArgument(1, "entityId", "string")]
        [MessageArgument(2, "entityType", "string")]
        [ErrorType(ErrorType.User)]
        EntityBagNotFound = 4510,

        /// <summary>
        /// Error Code: 4511
        /// A resource that the client is trying to add a bag to, was not found.
        /// Arguments:
        /// entityId - the new entity id.
        /// </summary>
        [Message("Cannot change entity bag's type nor entity id when updating.")]
        [MessageArgument(1, "entityId", "string")]
        [ErrorType(ErrorType.User)]
        EntityBagResourceNotFound = 4511,

        /// <summary>
        /// Error Code: 4512
        /// Cannot change the entity id nor entity type of an existing entity bag.
        /// 
        /// Arguments:
        /// entityId - the new entity id.
        /// entityType - the new entity type.
        /// </summary>
        [Message("Cannot change entity bag's type nor entity id when updating.")]
        [MessageArgument(1, "entityId", "string")]
        [MessageArgument(2, "entityType", "string")]
        [ErrorType(ErrorType.User)]
        EntityBagCannotChangeIdNorType = 4512,

        /// <summary>
        /// Error Code: 4515
        /// Stream not found by Id
        /// 
        /// Arguments:
        /// entityId - the stream id.
        /// </summary>
        [Message("Stream (id: '{0}') was not found.")]
        [MessageArgument(1, "entityId", "Guid")]
        [ErrorType(ErrorType.User)]
        StreamNotFound = 4515,

        /// <summary>
        /// Error Code: 4517
        /// Stream isnt associated with resource
        /// Arguments:
        /// streamId - requested stream id.
        /// resourceId - requested resource id.
        /// </summary>
        [Message("Stream (id: '{0}') does not belongs to resource id:{1}.")]
        [MessageArgument(1, "streamId", "Guid")]
        [MessageArgument(2, "resourceId", "Guid")]
        [ErrorType(ErrorType.User)]
        StreamNotBelongsToResource = 4517,

        /// <summary>
        /// Error Code: 4520
        /// Feature not found.
        /// 
        /// Arguments:
        /// id
        /// </summary>
        [Message("Feature (id: '{0}') was not found.")]
        [MessageArgument(1, "id", "Guid")]
        [ErrorType(ErrorType.User)]
        FeatureNotFound = 4520,

        /// <summary>
        /// Error Code: 4530
        /// Mask not found
        /// 
        /// Arguments:
        /// id
        /// </summary>
        [Message("Mask (id: '{0}') was not found.")]
        [MessageArgument(1, "id", "Guid")]
        [ErrorType(ErrorType.User)]
        MaskNotFound = 4530,

        /// <summary>
        /// Error Code: 4540
        /// The requested map was not found.
        /// 
        /// Arguments:
        /// id.
        /// </summary>
        [Message("Map (id: '{0}') was not found.")]
        [MessageArgument(1, "id", "Guid")]
        [ErrorType(ErrorType.User)]
        MapNotFound = 4540,

        /// <summary>
        /// Error Code: 4550
        /// Resource not found.
        /// 
        /// Arguments:
        /// id
        /// </summary>
        [Message("Resource (id: '{0}') was not found.")]
        [MessageArgument(1, "id", "Guid")]
        [ErrorType(ErrorType.User)]
        ResourceNotFound = 4550,

        /// <summary>
        /// Error Code: 4551
        /// ResourceGroup not found.
        /// 
        /// Arguments:
        /// name
        /// id
        /// </summary>
        [Message("Resource '{0}' (id: '{1}') was not found.")]
        [MessageArgument(1, "name", "string")]
        [MessageArgument(2, "id", "Guid")]
        [ErrorType(ErrorType.User)]
        ResourceGroupNotFound = 4551,

        /// <summary>
        /// Error Code: 4560
        /// Rule not found
        /// 
        /// Arguments:
        /// id
        /// </summary>
        [Message("Rule (id: '{0}') was not found.")]
        [MessageArgument(1, "id", "Guid")]
        [ErrorType(ErrorType.User)]
        RuleNotFound = 4560,

        /// <summary>
        /// Error Code: 4570
        /// Schedule not found
        /// 
        /// Arguments:
        /// id
        /// </summary>
        [Message("Schedule (id: '{0}') was not found.")]
        [MessageArgument(1, "id", "Guid")]
        [ErrorType(ErrorType.User)]
        ScheduleNotFound = 4570,

        /// <summary>
        /// Error Code: 4580
        /// Server not found. 
        /// 
        /// Arguments:
        /// id
        /// </summary>
        [Message("Server (id: '{0}') was not found.")]
        [MessageArgument(1, "id", "Guid")]
        [ErrorType(ErrorType.User)]
        ServerNotFound = 4580,

        /// <summary>
        /// Error Code: 4581
        /// Device not found. 
        /// 
        /// Arguments:
        /// id
        /// </summary>
        [Message("Device (id: '{0}') was not found.")]
        [MessageArgument(1, "id", "Guid")]
        [ErrorType(ErrorType.User)]
        DeviceNotFound = 4581,

        /// <summary>
        /// Error Code: 4583
        /// Parent NVR for device not found. 
        /// 
        /// Arguments:
        /// id
        /// </summary>
        [Message("Parent NVR for device (id: '{0}') was not found.")]
        [MessageArgument(1, "id", "Guid")]
        [ErrorType(ErrorType.Internal)]
        ParentNvrNotFound = 4583,

        /// <summary>
        /// Error Code: 4590
        /// Server not found by name.
        ///
        /// Argumnets:
        /// name
        /// </summary>
        [Message("Server (name: '{0}') was not found.")]
        [MessageArgument(1, "name", "string")]
        [ErrorType(ErrorType.User)]
        ServerNameNotFound = 4590,

        /// <summary>
        /// Error Code: 4600
        /// Server not found by system unique id.
        /// 
        /// Argumnets:
        /// systemUniqueId
        /// </summary>
        [Message("Server (system unique id: '{0}') was not found.")]
        [MessageArgument(1, "systemUniqueId", "string")]
        [ErrorType(ErrorType.User)]
        ServerSystemUniqueIdNotFound = 4600,

        /// <summary>
        /// Error Code 4601
        /// Failed to load servers.
        /// 
        /// Arguments:
        /// Server type.
        /// </summary>
        [Message("Servers (type: {0}) loading failed.")]
        [MessageArgument(1, "serverType", "string")]
        [ErrorType(ErrorType.Internal)]
        ServersLoadingFailed = 4601,

        /// <summary>
        /// Error Code: 4602
        /// Failed to update a server.
        /// 
        /// Argumnets:
        /// serverType
        /// reason
        /// </summary>
        [Message("Server (type: {0}) update failed. Reason: {1}")]
        [MessageArgument(1, "serverType", "string")]
        [MessageArgument(2, "reason", "string")]
        [ErrorType(ErrorType.Internal)]
        ServerUpdateFailed = 4602,

        /// <summary>
        /// Error Code: 4603
        /// Failed to create a server. No endpoints are defined. 
        /// </summary>
        [Message("Cannot create Server. EndPoints are empty.")]
        [ErrorType(ErrorType.User)]
        ServerCreateFailedEmptyEndPoints = 4603,

        /// <summary>
        /// Error Code: 4604
        /// Failed to create a server as a server of same type exists in the system.
        /// 
        /// Arguments:
        /// serverType.
        /// </summary>
        [Message("Cannot create Server. Server of type {0} already exists.")]
        [MessageArgument(1, "serverType", "string")]
        [ErrorType(ErrorType.User)]
        ServerCreateFailedAlreadyExistsType = 4604,

        /// <summary>
        /// Error Code: 4610
        /// The requested user was not found (by id).
        /// </summary>
        [Message("User (id: '{0}') was not found.")]
        [MessageArgument(1, "id", "Guid")]
        [ErrorType(ErrorType.User)]
        UserNotFound = 4610,

        /// <summary>
        /// Error Code: 4620
        /// User not found
        /// 
        /// Arguments:
        /// userName
        /// </summary>
        [Message("User '{0}' was not found.")]
        [MessageArgument(1, "userName", "string")]
        [ErrorType(ErrorType.User)]
        UserNameNotFound = 4620,

        /// <summary>
        /// Error code: 4625
        /// All user names must be unique throughout system, including resource groups (users and resource groups are in the same namespace)
        /// 
        /// Arguments:
        /// userName
        /// </summary>
        [Message("User name '{0}' already exists.")]
        [MessageArgument(1, "userName", "string")]
        [ErrorType(ErrorType.User)]
        UserNameIsUnique = 4625,

        /// <summary>
        /// Error code: 4630
        /// Cannot delete user
        /// 
        /// Arguments:
        /// userName
        /// </summary>
        [Message("User '{0}' cannot be deleted.")]
        [MessageArgument(1, "userName", "string")]
        [ErrorType(ErrorType.User)]
        UserCannotBeDeleted = 4630,

        /// <summary>
        /// Error code: 4640
        /// Wrong credentials encountered when changing a user's password
        /// </summary>
        [Message("Wrong user name or password.")]
        [ErrorType(ErrorType.User)]
        UserNameOrPasswordWrong = 4640,

        /// <summary>
        /// Error code: 4650
        /// Current password can't be the same as the new one when changing password.
        /// </summary>
        [Message("User cannot change password with the same one.")]
        [ErrorType(ErrorType.User)]
        UserPasswordStayTheSame = 4650,

        /// <summary>
        /// Error Code: 4660
        /// Trying to update a user with a contact id that does not belong to it.
        /// 
        /// Arguments:
        /// userName
        /// contactId
        /// contactDescription
        /// </summary>
        [Message("Contact '{0}' (id: '{1}') does not belong to user '{2}'.")]
        [MessageArgument(1, "contactDescription", "string")]
        [MessageArgument(2, "contactId", "Guid")]
        [MessageArgument(3, "userName", "string")]
        [ErrorType(ErrorType.User)]
        UserContactMismatch = 4660,

        /// <summary>
        /// Error Code: 4670
        /// Update of fixed user for specific properties is not allowed.
        /// 
        /// Arguments:
        /// userName
        /// property
        /// </summary>
        [Message("User '{0}' is fixed in the system. Update of it's '{1}' property is not allowed.")]
        [MessageArgument(1, "userName", "string")]
        [MessageArgument(2, "property", "string")]
        [ErrorType(ErrorType.User)]
        UserFixedCannotUpdateThisProperty = 4670,

        /// <summary>
        /// Error Code: 4700
        /// User group not found. 
        /// 
        /// Arguments:
        /// id
        /// </summary>
        [Message("User group (id: '{0}') was not found.")]
        [MessageArgument(1, "id", "Guid")]
        [ErrorType(ErrorType.User)]
        UserGroupNotFound = 4700,

        /// <summary>
        /// Error Code: 4701
        /// User group has duplicates and in the requested operation user group id must be unique.
        /// 
        /// Arguments:
        /// id
        /// </summary>
        [Message("The given user groups ids contains duplicate id: '{0}'")]
        [MessageArgument(1, "id", "string")]
        [ErrorType(ErrorType.User)]
        UserGroupsListHasDuplication = 4701,

        /// <summary>
        /// Error code: 4705
        /// All User group names must be unique throughout system, including users (users and resource groups are in the same namespace)
        /// 
        /// Arguments:
        /// userGroupName
        /// </summary>
        [Message("User group name '{0}' already exists.")]
        [MessageArgument(1, "userGroupName", "string")]
        [ErrorType(ErrorType.User)]
        UserGroupNameIsUnique = 4705,

        /// <summary>
        /// Error Code: 4710
        /// User group not found for the given AuthenticationService
        /// 
        /// Argumnets:
        /// UserGroupName
        /// authenticationService
        /// </summary>
        [Message("User group '{0}' from authentication service '{1}' was not found.")]
        [MessageArgument(1, "userGroupName", "string")]
        [MessageArgument(2, "authenticationService", "string")]
        [ErrorType(ErrorType.User)]
        UserGroupForServiceNotFound = 4710,

        /// <summary>
        /// Error Code: 4720
        /// User group cannot be deleted.
        /// </summary>
        [Message("User group (id: '{0}') cannot be deleted.")]
        [MessageArgument(1, "id", "Guid")]
        [ErrorType(ErrorType.User)]
        UserGroupCannotBeDelete = 4720,

        /// <summary>
        /// Error Code: 4730
        /// Update of fixed user group for specific properties is not allowed.
        /// 
        /// Arguments:
        /// userName
        /// property
        /// </summary>
        [Message("User group '{0}' is fixed in the system. Update of it's '{1}' property is not allowed.")]
        [MessageArgument(1, "userName", "string")]
        [MessageArgument(2, "property", "string")]
        [ErrorType(ErrorType.User)]
        UserGroupFixedCannotUpdateThisProperty = 4730,

        /// <summary>
        /// Error Code: 4740
        /// Adminstrators userGroup can`t have user with login name "admin", 
        /// when request adds "admin" we need to return error to prevent delete of him after update.
        /// </summary>
        [Message("User 'ADMIN' cannot be removed from 'Administrators' group.")]
        [ErrorType(ErrorType.User)]
        UserGroupAdministratorsCannotRemoveAdmin = 4740,

        /// <summary>
        /// Error Code: 4800
        /// User layout item not found. 
        /// 
        /// Arguments:
        /// id
        /// </summary>
        [Message("Layout item (id: '{0}') was not found.")]
        [MessageArgument(1, "id", "Guid")]
        [ErrorType(ErrorType.User)]
        LayoutItemNotFound = 4800,

        /// <summary>
        /// Error Code: 4810
        /// LayoutItems must be from the same layout as the view.
        /// 
        /// Arguments:
        /// viewId
        /// </summary>
        [Message("Not all layout items in view (id: '{0}') belong to the same layout.")]
        [MessageArgument(1, "viewId", "Guid")]
        [ErrorType(ErrorType.User)]
        LayoutItemMismatch = 4810,

        /// <summary>
        /// Error Code: 4900
        /// Trying to use an activation code when the password has not been generated yet.
        /// </summary>
        [Message("Cannot reset password when there is no pending code. Generate a code first.")]
        [ErrorType(ErrorType.User)]
        NoPendingCodeToResetAdminPassword = 4900,

        /// <summary>
        /// Copy device settings, device vendor or model is not equal.
        /// </summary>
        [Message("Cannot copy resource settings, device vendor or model is not equal.")]
        [ErrorType(ErrorType.User)]
        CopyResourceSettingsDeviceMismatch = 4901,

        /// <summary>
        /// Error Code: 4905
        /// Camera was not marked as 360 camera.
        /// 
        /// Arguments:
        /// id
        /// </summary>
        [Message("The given video resource is not marked as 360 camera. Resource id: '{0}'")]
        [MessageArgument(1, "id", "Guid")]
        [ErrorType(ErrorType.User)]
        VideoReourceNotMarkedAs360Camera = 4905,

        /// <summary>
        /// Error Code: 4906
        /// We can not return presets for the given video resource.
        /// 
        /// Arguments:
        /// id
        /// </summary>
        [Message("Can't get presets for the given video resource. Resource id: '{0}'")]
        [MessageArgument(1, "id", "Guid")]
        [ErrorType(ErrorType.User)]
        CantGetPrestestsForVideoResource = 4906,

        /// <summary>
        /// Error Code: 4907
        /// We can not return option id.
        /// 
        /// Arguments:
        /// id
        /// </summary>
        [Message("Option (id: '{0}') was not found.")]
        [MessageArgument(1, "id", "Guid")]
        [ErrorType(ErrorType.User)]
        OptionIdNotFound = 4907,

        /// <summary>
        /// Error Code: 4950
        /// AuthorizationRole not found
        /// 
        /// Arguments:
        /// null
        /// </summary>
        [Message("AuthorizationRole was not found.")]
        [ErrorType(ErrorType.User)]
        AuthorizationRoleNotFound = 4950,

        /// <summary>
        /// Error code: 4951
        /// All AuthorizationRole names must be unique throughout system.
        /// 
        /// Arguments:
        /// authorizationRoleName
        /// </summary>
        [Message("User AuthorizationRole name '{0}' already exists.")]
        [MessageArgument(1, "authorizationRoleName", "string")]
        [ErrorType(ErrorType.User)]
        AuthorizationRoleAlreadyExists = 4951,

        /// <summary>
        /// Error Code: 4952
        /// Cannot delete AuthorizationRole
        /// 
        /// Arguments:
        /// not user for exception
        /// </summary>
        [Message("AuthorizationRole (id: '{0}') cannot be deleted.")]
        [ErrorType(ErrorType.User)]
        DeleteAuthorizationRoleFailed = 4952,

        /// <summary>
        /// Error Code: 4953
        /// Cannot update AuthorizationRole
        /// FIXED_ADMIN and FIXED_USER cannot be updated.
        /// 
        /// Arguments:
        /// not user for exception
        /// </summary>
        [Message("AuthorizationRole cannot be update")]
        [ErrorType(ErrorType.User)]
        AuthorizationRoleUpdateIsNotAllowed = 4953,

        /// <summary>
        /// Error code 4954
        /// Mail server failed to send message.
        /// </summary>
        [Message("Mail server failed to send message.")]
        [ErrorType(ErrorType.User)]
        MailServerUnknownError = 4954,

        /// <summary>
        /// Error Code: 4955
        /// Url error.
        /// 
        /// Arguments:
        /// url
        /// </summary>
        [Message("Invalid URL {0}.")]
        [MessageArgument(1, "url", "string")]
        [ErrorType(ErrorType.User)]
        InvalidUrl = 4955,

        #endregion Entity Errors: 4500 - 4799

        #region Setup Errors: 5000 - 5099

        /// <summary>
        /// Error Code: 5000 - Application Server have multiple network interfaces.
        /// </summary>
        [Message("Quick Configuration - AppServer have multiple network interfaces, the process don't know to which interface change IP settings, disable all network interfaces except one.")]
        [ErrorType(ErrorType.User)]
        ASMultipleNetworkInterfaces = 5000,

        /// <summary>
        /// Error Code: 5001 - The setting for ip are invalid.
        /// 
        /// Arguments: 
        /// settings - the setting that failed (in string format).
        /// </summary>
        [Message("Invalid IP settings ({0})")]
        [MessageArgument(1, "settings", "string")]
        [ErrorType(ErrorType.User)]
        InvalidIPSettings = 5001,

        #endregion Setup Errors: 5000 - 5099

        #region Export Media: 5100 - 5199

        /// <summary>
        /// Error Code: 5100
        /// Export failed. Progress will be set to 201 and the item will be deleted after a short period.
        /// 
        /// Arguments:
        /// reason - error message with details how exactly export has failed.
        /// </summary>
        [Message("Export media error. {0}")]
        [MessageArgument(1, "reason", "string")]
        [ErrorType(ErrorType.User)]
        ExportMediaError = 5100,

        /// <summary>
        /// Error Code: 5101
        /// Export failed. Export request should not have empty list of items.
        /// </summary>
        [Message("Export media request has no items.")]
        [ErrorType(ErrorType.User)]
        ExportMediaRequestNoItems = 5101,

        /// <summary>
        /// Error Code:5102
        /// Export failed. Invalid DateTime range for one or more of export request items.
        ///
        /// Arguments:
        /// startTime - export request item start time
        /// endTime - export request item end time
        /// </summary>
        [Message("Export media request: Invalid date range {0} - {1}.")]
        [MessageArgument(1, "startTime", "string")]
        [MessageArgument(2, "endTime", "string")]
        [ErrorType(ErrorType.User)]
        ExportMediaInvalidDateRange = 5102,

        /// <summary>
        /// Error Code:5103
        /// Export failed. Export request item exceeds maximum allowed timespan.
        ///
        /// Arguments:
        /// maxDays - maximum number of days allowed
        /// </summary>
        [Message("Export media request: Recording period should not exceed {0} days.")]
        [MessageArgument(1, "maxDays", "int")]
        [ErrorType(ErrorType.User)]
        ExportMediaInvalidTimeSpan = 5103,

        /// <summary>
        /// Error Code: 5110
        /// Export failed. No recordings found for a resource.
        ///
        /// Arguments:
        /// name - resource name
        /// id - resource id
        /// </summary>
        [Message("No recordings found for resource {0} (id: '{1}')")]
        [MessageArgument(1, "name", "string")]
        [MessageArgument(2, "id", "Guid")]
        [ErrorType(ErrorType.User)]
        ExportMediaNoRecordings = 5110,

        /// <summary>
        /// Error Code:5111
        /// Export failed. No recordings found for a resource in the requested date range.
        ///
        /// Arguments:
        /// startTime - export request item start time
        /// endTime - export request item end time
        /// name - resource name
        /// id - resource id
        /// </summary>
        [Message("No recordings matching date range {0} - {1} found for resource {2} (id: '{3}')")]
        [MessageArgument(1, "startTime", "string")]
        [MessageArgument(2, "endTime", "string")]
        [MessageArgument(3, "name", "string")]
        [MessageArgument(4, "id", "Guid")]
        [ErrorType(ErrorType.User)]
        ExportMediaNoRecordingsForDateRange = 5111,

        /// <summary>
        /// Error Code: 5115
        /// Export failed. Export item not found.
        ///
        /// Arguments:
        /// id - export item id
        /// </summary>
        [Message("Export (id: '{0}') was not found.")]
        [MessageArgument(1, "id", "Guid")]
        [ErrorType(ErrorType.User)]
        ExportMediaNotFound = 5115,

        /// <summary>
        /// Error Code: 5120
        /// Export aborted. Progress will be set to 101 and the item will be deleted after a short period.
        /// The export was aborted as a result of user request received.
        /// </summary>
        [Message("Export was aborted by user.")]
        [ErrorType(ErrorType.User)]
        ExportMediaAborted = 5120,

        /// <summary>
        /// Error Code: 5125
        /// Export aborted. Progress will be set to 202 and the item will be deleted after a short period.
        /// The export was aborted as a result of abort request received from the server.
        ///
        /// Arguments:
        /// reason - error reason
        /// </summary>
        [Message("Export was aborted by server. '{0}'")]
        [MessageArgument(1, "reason", "string")]
        [ErrorType(ErrorType.Internal)]
        ExportMediaAbortedByServer = 5125,

        /// <summary>
        /// Error Code: 5130
        /// Export aborted. Progress will be set to 205 and the item will be deleted after a short period.
        /// The export was aborted because connection to export process named pipe faulted.
        ///
        /// Arguments:
        /// endpoint - named pipe endpoint name
        /// </summary>
        [Message("Export was aborted by server. Connection to export process has faulted. (endpoint name:{0})")]
        [MessageArgument(1, "endpoint", "string")]
        [ErrorType(ErrorType.Internal)]
        ExportMediaPipeConnectionFaulted = 5130,

        /// <summary>
        /// Error Code: 5150
        /// Export finished with partial success. At least one of export request items succeeded.
        /// </summary>
        [Message("Export finished with partial success.")]
        [ErrorType(ErrorType.Internal)]
        ExportMediaPartialSuccess = 5150,

        /// <summary>
        /// Error Code: 5151
        /// Export finished with success, but the source media in ASX package is partial.
        /// Usually this scenario has to do with a switch to standby RNVR in the middle of the
        /// recordings that were exported.
        /// </summary>
        [Message("Source media partially exported.")]
        [ErrorType(ErrorType.Internal)]
        ExportMediaSourcePartiallyExported = 5151,

        /// <summary>
        /// Error Code: 5160
        /// The export player files could not be found or copied to ASX archive.
        ///
        /// Arguments:
        /// path - expected player files path
        /// </summary>
        [Message("Failed to copy player files to media export archive. Expected path '{0}'")]
        [MessageArgument(1, "path", "string")]
        [ErrorType(ErrorType.Internal)]
        ExportMediaIncludePlayerFail = 5160,

        #endregion Export Media: 5100 - 5199

        #region Device Management: 5200 - 5299

        /// <summary>
        /// Error Code:5200
        /// </summary>
        [Message("Failed to copy protocol settings")]
        [ErrorType(ErrorType.User)]
        ErrorSetProtocol = 5200,

        /// <summary>
        /// Error Code: 5201
        /// Mismatch in device model
        /// 
        /// Arguments:
        /// host
        /// port
        /// model
        /// </summary>
        [Message("That end-point {0}:{1} reports a different model name, which is '{2}'.")]
        [MessageArgument(1, "host", "string")]
        [MessageArgument(2, "port", "int")]
        [MessageArgument(3, "modelName", "string")]
        [ErrorType(ErrorType.User)]
        DeviceMismatch = 5201,

        /// <summary>
        /// Error Code:5202
        /// </summary>
        [Message("Failed to copy stream settings")]
        [ErrorType(ErrorType.User)]
        ErrorCopyStream = 5202,

        /// <summary>
        /// Error Code:5203
        /// </summary>
        [Message("Failed to copy recording settings")]
        [ErrorType(ErrorType.User)]
        ErrorCopyRedcording = 5203,

        /// <summary>
        /// Error Code:5204
        /// </summary>
        [Message("Failed to copy imaging settings")]
        [ErrorType(ErrorType.User)]
        ErrorCopyImaging = 5204,

        #endregion Device Management: 5200 - 5299

        #region Search

        /// <summary>
        /// Error Code: 5300
        /// Search session was not found.
        ///
        /// Arguments:
        /// id - search session id
        /// </summary>
        [Message("Search session was not found. Id:{0}")]
        [ErrorType(ErrorType.User)]
        [MessageArgument(1, "id", "string")]
        SearchSessionNotFound = 5300,

        /// <summary>
        /// Error Code: 5301
        /// No recording NVR was found for the requested resource.
        ///
        /// Arguments:
        /// id - resource id
        /// </summary>
        [Message("No recording NVR was found for resource id:{0}")]
        [ErrorType(ErrorType.User)]
        [MessageArgument(1, "id", "string")]
        NVRNotFound = 5301,

        /// <summary>
        /// Error Code: 5302
        /// Search has failed
        /// 
        /// Arguments:
        /// Id - search session id
        /// </summary>
        [Message("Search failed. Id:{0}")]
        [ErrorType(ErrorType.User)]
        [MessageArgument(1, "id", "string")]
        SearchFailed = 5302,

        /// <summary>
        /// Error Code: 5303
        /// Search has aborted
        /// 
        /// Arguments:
        /// Id - search session id
        /// </summary>
        [Message("Search was aborted. Id:{0}")]
        [ErrorType(ErrorType.User)]
        [MessageArgument(1, "id", "string")]
        SearchWasAborted = 5303,

        /// <summary>
        /// Error Code: 5305
        /// Image not found.
        /// </summary>
        [Message("Image not found")]
        [ErrorType(ErrorType.Internal)]
        ImageNotFound = 5305,

        /// <summary>
        /// Error Code: 5310
        /// Download image from playback conversion process failed.
        /// </summary>
        [Message("Creating image from playback failed. This may be a result of frame conversion error or connection to conversion process.")]
        [ErrorType(ErrorType.Internal)]
        DownloadPlaybackImageError = 5310,

        #endregion Search

        #region NVR Errors: 9000 - 9999

        /// <summary>
        /// Error Code: 9000
        /// Failed to load NVRs.
        /// </summary>
        [Message("Failed to load NVRs.")]
        [ErrorType(ErrorType.Internal)]
        NVRLoadingFailed = 9000,

        /// <summary>
        /// Error Code: 9005
        /// NVR Add has empty end-points.
        ///
        /// Arguments:
        /// name
        /// </summary>
        [Message("Cannot add new NVR '{0}', its EndPoints are empty.")]
        [MessageArgument(1, "name", "string")]
        [ErrorType(ErrorType.User)]
        NVREmptyEndPoints = 9005,

        /// <summary>
        /// Error Code: 9015
        /// NVR is already in the add process is some other thread in the application server.
        /// 
        /// Arguments:
        /// host
        /// port
        /// </summary>
        [Message("The AppServer is currently in the process of adding NVR at {0}:{1}.")]
        [MessageArgument(1, "host", "string")]
        [MessageArgument(2, "port", "int")]
        [ErrorType(ErrorType.User)]
        NVRAlreadyInAddProcess = 9015,

        /// <summary>
        /// Error Code: 9020
        /// NVR client credentials could not be set because there is a mismatch in the system unique id.
        /// 
        /// Arguments:
        /// host
        /// port
        /// systemUniqueId
        /// </summary>
        [Message("NVR at {0}:{1} was expected to be with system unique id '{2}', but it has a different one.")]
        [MessageArgument(1, "host", "string")]
        [MessageArgument(2, "port", "int")]
        [MessageArgument(3, "expectedSystemUniqueId", "string")]
        [ErrorType(ErrorType.User)]
        NVRMismatch = 9020,

        /// <summary>
        /// Error Code: 9021
        /// </summary>
        [Message("NVR's database is not synced to the Device's database.")]
        [ErrorType(ErrorType.Internal)]
        DeviceDatabaseMismatch = 9021,

        /// <summary>
        /// Error Code: 9022
        /// NVR unable to be added because its system unique id is already in the system.
        /// 
        /// Arguments:
        /// host
        /// port
        /// systemUniqueId
        /// anotherHost
        /// anotherPort
        /// </summary>
        [Message("NVR at {0}:{1} cannot be synced. Its system unique id '{2}' belongs to another NVR at {3}:{4}.")]
        [MessageArgument(1, "host", "string")]
        [MessageArgument(2, "port", "int")]
        [MessageArgument(3, "systemUniqueId", "string")]
        [MessageArgument(4, "anotherHost", "string")]
        [MessageArgument(5, "anotherPort", "int")]
        [ErrorType(ErrorType.User)]
        NVRUniqueIdAlreadyExist = 9022,

        /// <summary>
        /// Error Code: 9025
        /// Indicates that the device (including NVR) model is mismatched.
        /// </summary>
        [Message("It is not a NVR at {0}:{1}. That end-point reports a different model name, which is '{2}'.")]
        [MessageArgument(1, "host", "string")]
        [MessageArgument(2, "port", "int")]
        [MessageArgument(3, "modelName", "string")]
        [ErrorType(ErrorType.User)]
        NVRModelNameMismatch = 9025,

        /// <summary>
        /// Error Code: 9030
        /// Indicates that the state that the NVR is in does not allow this operation.
        /// 
        /// Arguments:
        /// name
        /// address
        /// state
        /// </summary>
        [Message("The operation on NVR '{0}' ({1}) is not allowed when it is in the state that it is in. State: {2}.")]
        [MessageArgument(1, "name", "string")]
        [MessageArgument(2, "address", "string")]
        [MessageArgument(3, "state", "string")]
        [ErrorType(ErrorType.User)]
        NVROperationNotAllowedByItsState = 9030,

        /// <summary>
        /// Error Code: 9040
        /// Failed to set a recording schedule.
        /// </summary>
        [Message("Set recording schedule failed.")]
        [ErrorType(ErrorType.Internal)]
        SetRecordingScheduleFailed = 9040,

        /// <summary>
        /// Error Code: 9050
        /// Only Static mode is suppoterd
        /// </summary>
        [Message("Only Static Mode Supported.")]
        [ErrorType(ErrorType.User)]
        OnlyStaticModeSupported = 9050,

        /// <summary>
        /// Error Code: 9060
        /// No storage found.
        /// </summary>
        [Message("NVR don't have any storage.")]
        [ErrorType(ErrorType.User)]
        NoStorage = 9060,

        /// <summary>
        /// Error Code: 9070
        /// NVR didn't return a response to the request.
        /// 
        /// Arguments:
        /// nvrHost - NVR host
        /// nvrPort - NVR port.
        /// </summary>
        [Message("Restart request was sent to NVR '{0}:{1}' but the request was not received.")]
        [MessageArgument(1, "nvrHost", "string")]
        [MessageArgument(2, "nvrPort", "int")]
        [ErrorType(ErrorType.Internal)]
        RestartRequestToNvrFailed = 9070,

        /// <summary>
        /// Error Code: 9080
        /// NVR with same ID already exist.
        ///
        /// Argumnets:
        /// nvrId
        /// host
        /// port
        /// </summary>
        [Message("NVR with ID:{0} already exist ({1}:{2}).")]
        [MessageArgument(1, "nvrId", "string")]
        [MessageArgument(2, "host", "string")]
        [MessageArgument(3, "port", "int")]
        [ErrorType(ErrorType.User)]
        NVRIdAlreadyExist = 9080,

        #endregion NVR Errors: 9000 - 9999

        #region PTZ Errors: 9990 - 9999

        /// <summary>
        /// Error Code: 9990
        /// A user with higher priority has locked the PTZ. 
        /// </summary>
        [Message("PTZ is locked by '{0}'('{1}'), Your priority level does not allow to override.")]
        [MessageArgument(1, "fullName", "string")]
        [MessageArgument(2, "userName", "string")]
        [ErrorType(ErrorType.User)]
        PTZLowPriority = 9990,

        /// <summary>
        /// Error Code: 9995
        /// Add device error.
        /// </summary>
        [Message("Add device error.")]
        [ErrorType(ErrorType.User)]
        AddDeviceFailed = 9995,

        /// <summary>
        /// Error Code: 9996
        /// Deleting a profile means the num of profiles will be lower than num of min profiles.
        /// </summary>
        [Message("You must have at least 2 video profiles when deleting a configuration.")]
        [ErrorType(ErrorType.User)]
        MinNumberOfStreamsIsMandatory = 9996,

        /// <summary>
        /// Error Code: 9997
        /// The configuration was not deleted because it is incompatible or is in use.
        /// 
        /// Arguments:
        /// id - the id of the incompatible configuration
        /// </summary>
        [Message("Encoder configuration ID: {0} is incompatible or in use.")]
        [ErrorType(ErrorType.Internal)]
        [MessageArgument(1, "id", "Guid")]
        EncoderConfigurationIsIncompatibleOrInUse = 9997,

        /// <summary>
        /// Error Code: 9998
        /// Sync device error.
        /// </summary>
        [Message("Sync device error.")]
        [ErrorType(ErrorType.User)]
        SyncDeviceFailed = 9998,

        #endregion PTZ Errors: 9990 - 9999

        #region Location Error: 10000-10004

        /// <summary>
        ///     Customer settings doen't match the current location.
        ///     Arguments:
        ///         FileLocation - Backup Failed Locations 
        ///     Error Code 10000
        /// </summary>
        [Message("Backup failed. Backup locations do not exist or there are insufficient permissions. Locations: '{0}'.")]
        [MessageArgument(1, "locations", "string")]
        [ErrorType(ErrorType.Internal)]
        BackupLocations = 10000,

        /// <summary>
        ///     Customer settings doen't match the current location.
        ///     Arguments:
        ///         FileLocation - Backup Location 
        ///     Error Code 10010
        /// </summary>
        [Message("Backup location does not exist or there are insufficient permissions. Location: '{0}'.")]
        [MessageArgument(1, "location", "string")]
        [ErrorType(ErrorType.User)]
        BackupLocationSettings = 10010,

        /// <summary>
        ///     Copying backup to target location failed.
        ///     Arguments:
        ///         FileLocation - Backup Location 
        ///     Error Code 10015
        /// </summary>
        [Message("Copying backup to target locations failed. Location: '{0}'.")]
        [MessageArgument(1, "location", "string")]
        [ErrorType(ErrorType.Internal)]
        BackupCopyLocation = 10015,

        /// <summary>
        ///     Restore/Replace Nvr failed.
        ///     Arguments:
        ///         backupId - Backup Folder Id
        ///         SystemUniqueId - NVR system unique id
        ///     Error Code 10020
        /// </summary>
        [Message("Restoring NVR from backup failed. BackupId: '{0}'. SystemUniqueId: '{1}'.")]
        [MessageArgument(1, "backupId", "string")]
        [MessageArgument(2, "SystemUniqueId", "string")]
        [ErrorType(ErrorType.Internal)]
        BackupRestoreNvrFailed = 10020,

        /// <summary>
        ///     Restore/Replace prohibited.
        ///     Arguments:
        ///         backupId - Backup Folder Id
        ///         SystemUniqueId - NVR system unique id
        ///     Error Code 10021
        /// </summary>
        [Message("Restoring this backup isn't allowed. RNVR/ValnebexNetGateway aren't allowed to be restored. BackupId: '{0}'. SystemUniqueId: '{1}'.")]
        [MessageArgument(1, "backupId", "string")]
        [MessageArgument(2, "SystemUniqueId", "string")]
        [ErrorType(ErrorType.User)]
        BackupRestoreNotAllowed = 10021,

        /// <summary>
        ///     Restore/Replace Nvr failed.
        ///     Arguments:
        ///         restoreLocation - Backup restore folder
        ///     Error Code 10025
        /// </summary>
        [Message("Restoring backup from location failed. Restore location: '{0}'.")]
        [MessageArgument(1, "restoreLocation", "string")]
        [ErrorType(ErrorType.Internal)]
        BackupRestoreFromLocationFailed = 10025,

        /// <summary>
        ///     Failed backup both Application Server and NVR's.
        ///     Arguments:
        ///         location - Backup target location folder
        ///     Error Code 10035
        /// </summary>
        [Message("Backup of Application Server and/or NVR's failed. Location: '{0}'.")]
        [MessageArgument(1, "location", "string")]
        [ErrorType(ErrorType.Internal)]
        BackupFailed = 10035,

        /// <summary>
        ///     Failed backup Application Server.
        ///     Arguments:
        ///         location - Backup target location folder
        ///     Error Code 10036
        /// </summary>
        [Message("Backup of Application Server failed. Location: '{0}'.")]
        [MessageArgument(1, "location", "string")]
        [ErrorType(ErrorType.Internal)]
        BackupAppServerFailed = 10036,

        /// <summary>
        ///     Failed backup NVRs.
        ///     Arguments:
        ///         location - Backup target location folder
        ///     Error Code 10037
        /// </summary>
        [Message("Backup of NVR failed. Location: '{0}'.")]
        [MessageArgument(1, "location", "string")]
        [ErrorType(ErrorType.Internal)]
        BackupNVRFailed = 10037,

        /// <summary>
        ///     Failed to download database from NVR for backup,
        ///     in addition attempts to create a new database file named nvrName.db
        ///     inside the respective backup folder.
        /// 
        ///     Failure may be caused by access-denied or
        ///     the nvr having difficulties sending us a response.
        ///     Arguments:
        ///         nvrName - NVR name
        ///         nvrHost - Nvr Host
        ///         nvrPort - Nvr Port
        ///     Error Code 10040
        /// </summary>
        [Message("Failed to backup NVR database. Failed to download database from NVR '{0}' ({1}:{2}).")]
        [MessageArgument(1, "nvrName", "string")]
        [MessageArgument(2, "nvrHost", "string")]
        [MessageArgument(3, "nvrPort", "int")]
        [ErrorType(ErrorType.Internal)]
        BackupNvrDatabaseDownload = 10040,

        /// <summary>
        ///     Failed to download database from NVR for backup.
        ///     Failure may be caused by access-denied or
        ///     the nvr having difficulties sending us a response.
        ///     Arguments:
        ///         nvrName - NVR name
        ///         nvrHost - Nvr Host
        ///         nvrPort - Nvr Port
        ///     Error Code 10045
        /// </summary>
        [Message("Failed to download database from NVR '{0}' ({1}:{2}).")]
        [MessageArgument(1, "nvrName", "string")]
        [MessageArgument(2, "nvrHost", "string")]
        [MessageArgument(3, "nvrPort", "int")]
        [ErrorType(ErrorType.Internal)]
        NvrDatabaseDownload= 10045,

        /// <summary>
        ///     Failed to create NVR file for backup.
        ///     File will be named nvrName.db located in the respective backup folder.
        ///     Failure may be caused by file-acces and lock
        ///     or system drive having issues creating the file
        ///     Arguments:
        ///         nvrName - NVR name
        ///         nvrHost - Nvr Host
        ///         nvrPort - Nvr Port
        ///     Error Code 10050
        /// </summary>
        [Message("Failed to backup NVR database. Failed to create file for downloaded database from NVR '{0}' ({1}:{2}) or failed to create its record file.")]
        [MessageArgument(1, "nvrName", "string")]
        [MessageArgument(2, "nvrHost", "string")]
        [MessageArgument(3, "nvrPort", "int")]
        [ErrorType(ErrorType.Internal)]
        BackupNvrDatabase = 10050,

        /// <summary>
        ///     Backup file or folder names are incorrect format
        ///     Arguments:
        ///         backupFileName - Backup folder name or backup file name
        ///     Error Code 10055
        /// </summary>
        [Message("A backup file or folder name is in an incorrect format. File: '{0}'")]
        [MessageArgument(1, "backupFileName", "string")]
        [ErrorType(ErrorType.User)]
        BackupFileFormat = 10055,

        /// <summary>
        ///     Failed to upload backup file to target NVR.
        ///     Making sure that Nvr database file exist in the same directory
        ///     Arguments:
        ///         backupFileName
        ///         nvrName - Upload target NVR name
        ///         nvrHost - Upload target NVR host
        ///         nvrPort - Upload target NVR port
        ///     Error Code 10100
        /// </summary>
        [Message("Failed to restore from backup file. Failed to upload backup file '{0}' to NVR '{1}' ({2}:{3}).")]
        [MessageArgument(1, "backupFileName", "string")]
        [MessageArgument(2, "nvrName", "string")]
        [MessageArgument(3, "nvrHost", "string")]
        [MessageArgument(4, "nvrPort", "int")]
        [ErrorType(ErrorType.Internal)]
        BackupRestoreUploadToNvrFailed = 10100,

        /// <summary>
        ///     Restore NVR or Replace NVR failed because a different NVR exists at the target host and port.
        ///     Arguments:
        ///         nvrName  - NVR to be restored/replaced name
        ///         nvrHost  - NVR to be restored/replaced name
        ///         nvrPort  - NVR to be restored/replaced name
        ///         targetHost - NVR target host
        ///         targetPort - NVR target port
        ///         otherNvrName - Existing NVR name
        ///         otherNvrHost - Existing NVR host
        ///         otherNvrPort - Existing NVR port
        ///     Error Code 10110
        /// </summary>
        [Message("Failed to restore NVR '{0}' ({1}:{2}). The target host '{3}:{4}' belongs to NVR '{5}' ({6}:{7}).")]
        [MessageArgument(1, "nvrName", "string")]
        [MessageArgument(2, "nvrHost", "string")]
        [MessageArgument(3, "nvrPort", "int")]
        [MessageArgument(4, "targetHost", "string")]
        [MessageArgument(5, "targetPort", "int")]
        [MessageArgument(6, "otherNvrName", "string")]
        [MessageArgument(7, "otherNvrHost", "string")]
        [MessageArgument(8, "otherNvrPort", "int")]
        [ErrorType(ErrorType.User)]
        BackupRestoreTargetHostExists = 10110,

        /// <summary>
        ///     Backup Id wasn't found in backup folder.
        ///     Arguments:
        ///         backupId - Backup record id
        ///     Error Code 10115
        /// </summary>
        [Message("Backup id '{0}' was not found.")]
        [MessageArgument(1, "backupId", "string")]
        [ErrorType(ErrorType.User)]
        BackupNotFound = 10115,

        /// <summary>
        ///     Restore/Replace Nvr failed, Nvr backup file not found
        ///     Arguments:
        ///         backupId - Backup id
        ///         systemUniqueId - Nvr unique Id
        ///     Error Code 10120
        /// </summary>
        [Message("Failed to restore backup file. Backup file for backup id '{0}' and system unique id '{1}' was not found.")]
        [MessageArgument(1, "backupId", "string")]
        [MessageArgument(2, "systemUniqueId", "string")]
        [ErrorType(ErrorType.User)]
        BackupRestoreFileNotFound = 10120,

        /// <summary>
        ///     Restore failed, backup locations were not found or access is denied.
        ///     Error Code 10130
        /// </summary>
        [Message("Failed to restore backup file. Cannot get backup locations. Backup directories were not found or access is denied.")]
        [ErrorType(ErrorType.Internal)]
        BackupRestoreLocationsNotExists = 10130,

        /// <summary>
        ///     Failed to restore license, because there was an error in the exported
        ///     license file from the backup folder or failure downloading and restoring
        ///     to VideoDrive.
        ///     Error Code 10135
        /// </summary>
        [Message("Failed to restore license file.")]
        [ErrorType(ErrorType.Internal)]
        BackupRestoreLicenseFailed = 10135,

        /// <summary>
        /// Error Code: 10140
        /// Uploading backup file throws exception
        /// 
        /// Arguments:
        /// backupFileName - failed backup file name
        /// </summary>
        [Message("Failed to upload backup file: '{0}'")]
        [MessageArgument(1, "backupFileName", "string")]
        [ErrorType(ErrorType.User)]
        UploadBackupFileFailed = 10140,

        /// <summary>
        /// Error Code: 10141
        /// Unable to receive backup file.
        /// </summary>
        [Message("Failed to receive uploaded backup file.")]
        [ErrorType(ErrorType.User)]
        UploadBackupFileFailedToReceive = 10141,

        /// <summary>
        /// Error Code: 10150
        /// Unable to find uploaded backup file.
        /// </summary>
        [Message("Uploaded system backup file not found.")]
        [ErrorType(ErrorType.User)]
        UploadedBackupFileNotFound = 10150,

        /// <summary>
        /// Error Code: 10160
        /// Zip file is bad or damaged or the password is incorrect.
        /// </summary>
        [Message("Uploaded system backup file error.")]
        [ErrorType(ErrorType.User)]
        UploadedBackupFileError = 10160,

        /// <summary>
        /// Error Code: 10200
        /// Failed to fetch the password recovery code.
        /// </summary>
        [Message("Failed to fetch the password recovery code.")]
        [ErrorType(ErrorType.User)]
        PasswordRecoveryFetchFailed = 10200,

        /// <summary>
        /// Error Code: 10210
        /// Failed to generate a password recovery code.
        /// </summary>
        [Message("Failed to generate a password recovery code.")]
        [ErrorType(ErrorType.User)]
        PasswordRecoveryGenerateFailed = 10210,

        /// <summary>
        /// Error Code: 10220
        /// Failed to reset the admin's password.
        /// </summary>
        [Message("Failed to reset the admin's password.")]
        [ErrorType(ErrorType.User)]
        PasswordResetForAdminFailed = 10220,

        #endregion

        #region Certificate Binding

        /// <summary>
        /// Error Code: 11000
        /// Failed to bind a certificate.
        /// 
        /// Arguments:
        /// issuedTo - the issuer.
        /// result - additional details
        /// </summary>
        [Message("Certificate binding failed for '{0}'. {1}")]
        [MessageArgument(1, "issuedTo", "string")]
        [MessageArgument(2, "result", "string")]
        [ErrorType(ErrorType.Internal)]
        CertificateBindingFailed = 11000,

        /// <summary>
        /// Error Code: 11010
        /// Failed to repair certificate correctly in the certificate store.
        /// 
        /// Arguments:
        /// issuedTo - the issuer.
        /// result - additional details
        /// </summary>
        [Message("Certificate store failed to repair certificate for '{0}'. {1}")]
        [MessageArgument(1, "issuedTo", "string")]
        [MessageArgument(2, "result", "string")]
        [ErrorType(ErrorType.Internal)]
        CertificateStoreError = 11010,

        /// <summary>
        /// Error Code: 11020
        /// Certificate was not found using the certificate cross platform library.
        /// 
        /// Arguments:
        /// issuedTo - the issuer.
        /// </summary>
        [Message("Certificate for '{0}' was not found.")]
        [MessageArgument(1, "issuedTo", "string")]
        [ErrorType(ErrorType.User)]
        CertificateNotFound = 11020,

        #endregion

        #region Token

        /// <summary>
        /// Error Code: 11090
        /// The Authorization header is not as expected.
        /// </summary>
        [Message("Authorization header is incorrect.")]
        [ErrorType(ErrorType.User)]
        AuthorizationHeaderIncorrect = 11090,

        /// <summary>
        /// Error Code: 11100
        /// Token is in an incorrect format.
        /// </summary>
        [Message("Token is in an incorrect format.")]
        [ErrorType(ErrorType.User)]
        TokenIncorrectFormat = 11100,

        /// <summary>
        /// Error Code: 11110
        /// Token has expired.
        /// </summary>
        [Message("Token has expired.")]
        [ErrorType(ErrorType.User)]
        TokenExpired = 11110,

        /// <summary>
        /// Error Code: 11120
        /// Token's signature failed verification.
        /// </summary>
        [Message("Token's signature failed verification.")]
        [ErrorType(ErrorType.User)]
        TokenSignatureVerificationFailed = 11120,

        /// <summary>
        /// Error Code: 11130
        /// Token is missing a claim.
        /// 
        /// Arguments:
        /// propertyName - name of the claim.
        /// </summary>
        [Message("Token is missing a property. Property: {0}")]
        [MessageArgument(1, "propertyName", "string")]
        [ErrorType(ErrorType.User)]
        TokenMissingProperty = 11130,

        /// <summary>
        /// Error Code: 11140
        /// A user MUST have at least one user role.
        /// </summary>
        [Message("AuthenticatedIdentity must have at least one user role.")]
        [ErrorType(ErrorType.User)]
        TokenUserWithoutRoles = 11140,

        #endregion Token

        #region Encryption: 11200 - 11299

        /// <summary>
        /// Error Code: 11200
        /// RSA encryption failed.
        /// </summary>
        [Message("Data encryption using RSA public key failed.")]
        [ErrorType(ErrorType.User)]
        RsaEncryptionFailed = 11200,

        #endregion Encryption: 11200 - 11299

        #region Authorization: 11300 - 11399

        /// <summary>
        /// Error Code: 11300
        /// The user's identity does not give enough premissions to do the operation.
        /// </summary>
        [Message("The current user has insufficient permissions to perform this operation")]
        [ErrorType(ErrorType.User)]
        UserHasInsufficientPremissions = 11300,

        #endregion Authorization: 11300 - 11399

        #region Server Communication: 12000 - 12099
        /// <summary>
        /// Error Code: 12000
        /// The app got a communication error from 3rd party integrated servers:
        /// Device, NVR or Server.
        /// </summary>
        [Message("Communication failure.")]
        [ErrorType(ErrorType.Internal)]
        CommunicationFailure = 12000,

        /// <summary>
        /// Error Code: 12010
        /// The response from a server was not OK (200). 
        /// </summary>
        [Message("BadRequest")]
        [ErrorType(ErrorType.Internal)]
        ServerBadRequest = 12010,

        /// <summary>
        /// Error Code: 12020
        /// The response from a server was unauthorized.
        /// </summary>
        [Message("NotAuthorized")]
        [ErrorType(ErrorType.User)]
        ServerUnauthorized = 12020,

        /// <summary>
        /// Error Code: 12021
        /// The device didn't send a respons to the server.
        /// Unable to establish a connection to the device.
        /// </summary>
        [Message("Server not Responding.")]
        [ErrorType(ErrorType.User)]
        ServerNotResponding = 12021,

        /// <summary>
        /// Error Code: 12030
        /// The device is unauthorized (401).
        /// </summary>
        [Message("DeviceNotAuthorized")]
        [ErrorType(ErrorType.User)]
        DeviceUnauthorized = 12030,

        /// <summary>
        /// Error Code: 12031
        /// The device didn't send a respons to the server.
        /// Unable to establish a connection to the device.
        /// </summary>
        [Message("Device not Responding.")]
        [ErrorType(ErrorType.User)]
        DeviceNotResponding = 12031,

        /// <summary>
        /// Error Code: 12035
        /// The device returned a bad response.
        /// </summary>
        [Message("DeviceBadRequest")]
        [ErrorType(ErrorType.Internal)]
        DeviceBadRequest = 12035,

        /// <summary>
        /// Error Code: 12040
        /// The response from a server was a time out response.
        /// </summary>
        [Message("Request TimeOut")]
        [ErrorType(ErrorType.Internal)]
        ServerTimeOut = 12040,

        /// <summary>
        /// Error Code: 12050
        /// The response from a server was an internal service error.
        /// </summary>
        [Message("InternalServerError")]
        [ErrorType(ErrorType.Internal)]
        InternalServerError = 12050,

        /// <summary>
        /// Error Code: 12060
        /// The response from a server indicating invalid request and forbidden headers.
        /// </summary>
        [Message("NotImplemented")]
        [ErrorType(ErrorType.Internal)]
        NotImplemented = 12060,

        /// <summary>
        /// Error Code: 12070
        /// The response from a server time out or something similar inner problems.
        /// </summary>
        [Message("ServiceUnavailable")]
        [ErrorType(ErrorType.Internal)]
        ServiceUnavailable = 12070,

        /// <summary>
        /// Error Code: 12100
        /// Generic error from a device.
        /// 
        /// Arguments:
        /// message
        /// </summary>
        [Message("Device error. Message: {0}")]
        [MessageArgument(1, "message", "string")]
        [ErrorType(ErrorType.Internal)]
        DeviceError = 12100,

        /// <summary>
        /// Error Code: 12102
        /// Device is not supporting PTZ
        /// Arguments:
        /// Device (Host,Port)
        /// </summary>
        [Message("Device {0}:{1} does not support PTZ")]
        [MessageArgument(1, "host", "string")]
        [MessageArgument(2, "port", "int")]
        [ErrorType(ErrorType.User)]
        PTZNotSupported = 12102,

        /// <summary>
        /// Error Code: 12105
        /// Device communication error - device is actually a NVR.
        /// 
        /// Arguments:
        /// host
        /// port
        /// </summary>
        [Message("It is not a Device at {0}:{1}. That end-point is a 'NVR'.")]
        [MessageArgument(1, "host", "string")]
        [MessageArgument(2, "port", "int")]
        [ErrorType(ErrorType.User)]
        DeviceIsActuallyNVR = 12105,

        /// <summary>
        /// Error Code: 12110
        /// Device communication error - device's MAC address changed.
        /// </summary>
        [Message("MacChanged")]
        [ErrorType(ErrorType.User)]
        MacChanged = 12110,

        /// <summary>
        /// Error Code: 12120
        /// Device is disabled.
        /// </summary>
        [Message("Device is disabled.")]
        [ErrorType(ErrorType.User)]
        DeviceDisabled = 12120,

        /// <summary>
        /// Error Code: 12130
        /// Not enough free IP addresses error.
        /// </summary>
        [Message("Not enough free IP addresses.")]
        [ErrorType(ErrorType.User)]
        NotEnoughFreeIPs = 12130,

        /// <summary>
        /// Error Code: 12140
        /// Add Device Error - Device already exist.
        /// 
        /// Arguments:
        /// macAddress - the new device mac address
        /// newHost - the new device host
        /// newPort - the new device port
        /// existHost - the already exist device host
        /// existPort - the already exist device port
        /// </summary>
        [Message("Device's MAC address '{0}' already exist in Application Server. New device is '{1}:{2}', already exist device is '{3}:{4}'.")]
        [MessageArgument(1, "macAddress", "string")]
        [MessageArgument(2, "newHost", "string")]
        [MessageArgument(3, "newPort", "int")]
        [MessageArgument(4, "existHost", "string")]
        [MessageArgument(5, "existPort", "int")]
        [ErrorType(ErrorType.User)]
        DeviceAlreadyExists = 12140,

        /// <summary>
        /// Error Code: 12145
        /// Response to deleting multiple devices indicating not all devices were deleted
        /// </summary>
        [Message("Not all devices were deleted successfully.")]
        [ErrorType(ErrorType.Internal)]
        DevicesDeleteError = 12145,

        /// <summary>
        /// Error Code: 12146
        /// Response to MoveDevice has ErrorCode indicating Error. The original error is in message.
        /// </summary>
        [Message("Move device error.")]
        [ErrorType(ErrorType.Internal)]
        MoveDeviceError = 12146,

        /// <summary>
        /// Error Code: 12150
        /// Add Device Error - Device already in add process.
        /// 
        /// Arguments:
        /// id - the device that is trying to add itself id
        /// host - the device host
        /// port - the device port
        /// </summary>
        [Message("Device {0} with same host {1} currently in add device process.")]
        [MessageArgument(1, "id", "Guid")]
        [MessageArgument(2, "host", "string")]
        [MessageArgument(3, "port", "int")]
        [ErrorType(ErrorType.User)]
        DeviceInAddProcess = 12150,

        /// <summary>
        /// Error Code: 12170
        /// Error get snapshot image from device.
        /// </summary>
        [Message("Error get snapshot image")]
        [ErrorType(ErrorType.User)]
        SnapshotImageError = 12170,

        /// <summary>
        /// Error Code: 12180
        /// device and stream port are different.
        /// </summary>
        [Message("Error device:{0} Stream port({1}) is diferent from device port({2}).")]
        [MessageArgument(1, "deviceId", "Guid")]
        [MessageArgument(2, "streamPort", "int")]
        [MessageArgument(3, "devicePort", "int")]
        [ErrorType(ErrorType.User)]
        GenericDevicePortError = 12180,

        /// <summary>
        /// Error Code: 12190
        /// device and stream host are different.
        /// </summary>
        [Message("Error device:{0} stream host({1}) is diferent from device host({2}).")]
        [MessageArgument(1, "deviceId", "Guid")]
        [MessageArgument(2, "streamHost", "string")]
        [MessageArgument(3, "deviceHost", "string")]
        [ErrorType(ErrorType.User)]
        GenericDeviceHostError = 12190,

        /// <summary>
        /// Error Code: 12200
        /// stream protocol is unknown.
        /// </summary>
        [Message("Error device:{0} stream({1}) have unknown protocol ({2}).")]
        [MessageArgument(1, "deviceId", "Guid")]
        [MessageArgument(2, "streamUri", "string")]
        [MessageArgument(3, "streamProtocol", "string")]
        [ErrorType(ErrorType.User)]
        GenericDeviceProtocolError = 12200,

        /// <summary>
        /// Error Code: 12210
        /// Special case for IQeye: 
        ///     Factory default required or certificates where tempered with.
        ///     Can be done manually using UI or the UTC_FactoryDefault tool.
        /// </summary>
        [Message("You must factory default the camera Host={0}, Port={1}.")]
        [MessageArgument(1, "host", "string")]
        [MessageArgument(2, "port", "int")]
        [ErrorType(ErrorType.User)]
        IQeyeFactoryDefaultError = 12210,

        /// <summary>
        /// Error Code: 12220
        /// Broodmedia type device not ready to use exception.
        /// </summary>
        [Message("Device Not Ready")]
        [ErrorType(ErrorType.User)]
        DeviceNotReady = 12220,

        /// <summary>
        /// Error Code: 12230
        /// ValnebexNetGroup not exist.
        /// </summary>
        [Message("ValnebexNet Device ({0}:{1}) Error Group:{2} not exist, Delete device and add with valid group")]
        [ErrorType(ErrorType.User)]
        [MessageArgument(1, "host", "string")]
        [MessageArgument(2, "post", "int")]
        [MessageArgument(3, "group", "string")]
        ValnebexNetGroupNotExist = 12230,

        /// <summary>
        /// Error Code: 12240
        /// ValnebexNet device is not supported to be added on this NVR.
        /// </summary>
        [Message("You can add ValnebexNet device only to ValnebexNetGateway.")]
        [ErrorType(ErrorType.User)]
        ValnebexNetDeviceNotSupported = 12240,

        /// <summary>
        /// Error Code: 12245
        /// ValnebexNet is not installed on this NVR
        /// </summary>
        [Message("ValnebexNet is not installed.")]
        [ErrorType(ErrorType.User)]
        ValnebexNetNotInstalled = 12245,

        /// <summary>
        /// Error Code 12250
        /// We don`t support H265 video type.
        /// 
        /// Arguments:
        /// deviceId - device id that support H265 type.
        /// </summary>
        [Message("Device '{0}' configuration has H265 encoding")]
        [MessageArgument(1, "deviceId", "Guid")]
        [ErrorType(ErrorType.User)]
        DeviceHasH265Encoding = 12250,
        
        /// <summary>
        /// Error Code: 12260
        /// Sync device already running.
        /// </summary>
        [Message("Sync is already runnning.")]
        [ErrorType(ErrorType.User)]
        SyncAlreadyRunning = 12260,

        /// <summary>
        /// Error Code: 12270
        /// Move device request is already issued.
        /// 
        /// Arguments:
        /// id - the device id for a move to another NVR operation is already in process.
        /// </summary>
        [Message("Previous move device request is already running on this device. Id: '{0}'")]
        [MessageArgument(1, "id", "Guid")]
        [ErrorType(ErrorType.Internal)]
        PreviousMoveDeviceRequestAlreadyRunning = 12270,

        /// <summary>
        /// Error Code: 12280
        /// Missing device password, in order to sync device and nvr (PTZ commands) password must be set.
        /// </summary>
        [Message("Device has no password.")]
        [ErrorType(ErrorType.User)]
        DeviceHasNoPassword = 12280,


        #endregion Server Communication: 12000 - 12099

        #region ONVIF Errors: 13000 - 13199

        /// <summary>
        /// Error Code: 13000
        /// XML well formed error.
        /// </summary>
        [Message("XML Well-formed violation occurred.")]
        [ErrorType(ErrorType.Internal)]
        WellFormed = 13000,

        /// <summary>
        /// Error Code: 13010
        /// Tag or Name Space Mismatch
        /// </summary>
        [Message("There was a tag name or namespace mismatch.")]
        [ErrorType(ErrorType.Internal)]
        TagMismatch = 13010,

        /// <summary>
        /// Error Code: 13020
        /// Tag missing.
        /// </summary>
        [Message("XML element tag was missing.")]
        [ErrorType(ErrorType.Internal)]
        Tag = 13020,

        /// <summary>
        /// Error Code: 13030
        /// Name Space error.
        /// </summary>
        [Message("SOAP Namespace error occurred.")]
        [ErrorType(ErrorType.Internal)]
        Namespace = 13030,

        /// <summary>
        /// Error Code: 13040
        /// Missing required attribute.
        /// </summary>
        [Message("There was a missing required attribute.")]
        [ErrorType(ErrorType.Internal)]
        MissingAttr = 13040,

        /// <summary>
        /// Error Code: 13050
        /// Prohibited Attribute.
        /// </summary>
        [Message("A prohibited attribute was present.")]
        [ErrorType(ErrorType.Internal)]
        ProhibAttr = 13050,

        /// <summary>
        /// Error Code: 13060
        /// Invalid or missing arguments.
        /// * missing argument
        /// * too many arguments
        /// * arguments of the wrong data type
        /// </summary>
        [Message("An error due to any of the following: missing argument, too many arguments, arguments are of the wrong data type.")]
        [ErrorType(ErrorType.Internal)]
        InvalidArgs = 13060,

        /// <summary>
        /// Error Code: 13070
        /// Invalid argument value.
        /// </summary>
        [Message("The argument {0} value is invalid.")]
        [MessageArgument(1, "paramName", "string")]
        [ErrorType(ErrorType.Internal)]
        InvalidArgVal = 13070,

        /// <summary>
        /// Error Code: 13080
        /// An unkown action was specified (and the web service/ONVIF device does not support this action).
        /// </summary>
        [Message("An unknown action is specified.")]
        [ErrorType(ErrorType.Internal)]
        UnknownAction = 13080,

        /// <summary>
        /// Error Code: 13090
        /// The requested operation is not permitted.
        /// </summary>
        [Message("The requested operation is not permitted by the device.")]
        [ErrorType(ErrorType.User)]
        OperationProhibited = 13090,

        /// <summary>
        /// Error Code: 13100
        /// Authorization has been denied for this request.
        /// </summary>
        [Message("Authorization has been denied for this request.")]
        [ErrorType(ErrorType.User)]
        NotAuthorized = 13100,

        /// <summary>
        /// Error Code 13110
        /// There was an action requested that does not have to be supported by some optional device.
        /// </summary>
        [Message("The requested action is optional and is not implemented by the device.")]
        [ErrorType(ErrorType.Internal)]
        ActionNotSupported = 13110,

        /// <summary>
        /// Error Code 13120
        /// Gerneral SOAP action falut, performed action failed.
        /// </summary>
        [Message("The requested SOAP action failed.")]
        [ErrorType(ErrorType.Internal)]
        Action = 13120,

        /// <summary>
        /// Error Code 13130
        /// Device internel memory is not adequate for action execution
        /// </summary>
        [Message("The device does not have sufficient memory to complete the action.")]
        [ErrorType(ErrorType.Internal)]
        OutofMemory = 13130,

        /// <summary>
        /// Error Code 13140
        /// Device encounterd critical erro condition, usually reset or power cycle is needed from the device.
        /// </summary>
        [Message("The device has encountered an error condition which it cannot recover by itself and needs reset or power cycle.")]
        [ErrorType(ErrorType.Internal)]
        CriticalError = 13140,

        /// <summary>
        /// Error Code 13150
        /// Device named profile has an empty token.
        /// 
        /// Arguments:
        /// host - device host.
        /// port - device port.
        /// </summary>
        [Message("Device ({0}:{1}) return profile with empty token.")]
        [ErrorType(ErrorType.Internal)]
        [MessageArgument(1, "host", "string")]
        [MessageArgument(2, "port", "int")]
        ProfileEmptyToken = 13150,

        #endregion ONVIF Errors: 13000 - 13199

        #region Routing Rules: 14000 - 14199
        /// <summary>
        /// Error Code: 14000
        /// A condition for a routing rule must have at least one NameValue pair.
        /// 
        /// Arguments:
        /// ruleName
        /// </summary>
        [Message("Rule '{0}' has no condition.")]
        [MessageArgument(1, "ruleName", "string")]
        [ErrorType(ErrorType.User)]
        RuleEmptyCondition = 14000,
        /// <summary>
        /// Error Code: 14010
        /// One NameValue pair for a routing rule condition had an invalid MemberName or Operator.
        /// 
        /// Arguments:
        /// ruleName
        /// </summary>
        [Message("Rule '{0}' has an invalid condition.")]
        [MessageArgument(1, "ruleName", "string")]
        [ErrorType(ErrorType.User)]
        RuleInvalidCondition = 14010,

        /// <summary>
        /// Error Code: 14011
        /// A condition for a routing rule must have the following
        ///     One SourceType
        ///     One EventType
        ///     One EventState
        ///     Zero or one SourceId
        /// 
        /// Arguments:
        /// ruleName
        /// </summary>
        [Message("Rule '{0}' has an incomplete condition. A condition must have one SourceType, one EventType, one EventState and zero or one SourceId.")]
        [MessageArgument(1, "ruleName", "string")]
        [ErrorType(ErrorType.User)]
        RuleIncompleteCondition = 14011,

        /// <summary>
        /// Error Code: 14012
        /// Too many of one of the following for a routing rule condition
        ///     SourceType
        ///     EventType
        ///     EventState
        ///     SourceId
        /// </summary>
        [Message("Rule '{0}' has a condition with too many '{1}' parameters. A condition must have one SourceType, one EventType, one EventState and zero or one SourceId.")]
        [MessageArgument(1, "ruleName", "string")]
        [MessageArgument(2, "paramName", "string")]
        [ErrorType(ErrorType.User)]
        RuleConditionWithTooManyParameters = 14012,

        /// <summary>
        /// Error Code: 14013
        /// One of the condition arguments has an invalid value
        ///     SourceType
        ///     EventType
        ///     EventState
        ///     SourceId
        /// 
        /// Arguments:
        /// ruleName
        /// invalidValue
        /// paramName
        /// </summary>
        [Message("Rule '{0}' has a condition with an invalid value of '{1}' for parameter '{2}'.")]
        [MessageArgument(1, "ruleName", "string")]
        [MessageArgument(2, "invalidValue", "string")]
        [MessageArgument(3, "paramName", "string")]
        [ErrorType(ErrorType.User)]
        RuleConditionInvalidParameterValue = 14013,

        /// <summary>
        /// Error Code: 14014
        /// The EventState must be true or false. No other operator is allowed.
        /// 
        /// Arguments:
        /// ruleName
        /// invalidValue
        /// </summary>
        [Message("Rule '{0}' has a condition with an invalid value for 'Operator' when MemberName is 'EventState'. The invalid value is '{1}'.")]
        [MessageArgument(1, "ruleName", "string")]
        [MessageArgument(2, "invalidValue", "string")]
        [ErrorType(ErrorType.User)]
        RuleConditionInvalidOperatorForEventState = 14014,

        /// <summary>
        /// Error Code: 14020
        /// A routing rule requires at least one action.
        /// 
        /// Arguments:
        /// ruleName
        /// </summary>
        [Message("Rule '{0}' has no actions.")]
        [MessageArgument(1, "ruleName", "string")]
        [ErrorType(ErrorType.User)]
        RuleEmptyActions = 14020,

        /// <summary>
        /// Error Code: 14030
        /// One or more actions have null values, are considered empty or do not have the required parameter types.
        /// </summary>
        [Message("Action '{0}' for rule '{1}' is invalid.")]
        [MessageArgument(1, "actionName", "string")]
        [MessageArgument(2, "ruleName", "string")]
        [ErrorType(ErrorType.User)]
        RuleInvalidAction = 14030,

        /// <summary>
        /// Error Code: 14040
        /// Condition.RootScope cannot be None.
        /// </summary>
        [Message("The scope of the top level condition for rule '{0}' cannot be None.")]
        [MessageArgument(1, "ruleName", "string")]
        [ErrorType(ErrorType.User)]
        RuleInvalidRootScope = 14040,

        /// <summary>
        /// Error Code: 14050
        /// The creation of a routing rule failed.
        /// </summary>
        [Message("The creation of a routing rule failed.")]
        [ErrorType(ErrorType.Internal)]
        CreateRoutingRuleFailed = 14050,

        #endregion Routing Rules: 14000 - 14199

        #region Internet Gateway and UPnP Errors: 15000 - 15990

        /// <summary>
        /// Error Code 15000
        /// The http/https port is already taken up by another appliacion,
        /// a proper error will returned to indicate to the user to choose
        /// another port.
        /// 
        /// Arguments:
        /// port
        /// </summary>
        [Message("Internet Gateway cannot set http/https port to {0}, this port is already in use by another process.")]
        [MessageArgument(1, "port", "int")]
        [ErrorType(ErrorType.User)]
        InternetGatewayHttpPortAlreayInUse = 15000,

        /// <summary>
        /// Error Code 15010
        /// The streaming port is already taken up by another appliacion,
        /// a proper error will returned to indicate to the user to choose
        /// another port.
        /// 
        /// Arguments:
        /// port
        /// </summary>
        [Message("Internet Gateway cannot set streaming port to {0}, this port is already in use by another process.")]
        [MessageArgument(1, "port", "int")]
        [ErrorType(ErrorType.User)]
        InternetGatewayStreamingPortAlreayInUse = 15010,

        #endregion Internet Gateway and UPnP Errors: 15000 - 15990

        #region Redundancy Errors: 16000 - 16999

        /// <summary>
        /// Error Code: 16000
        /// Failed to connect to remote redundancy agent.
        /// </summary>
        [Message("Failed to connect to redundancy agent.")]
        [ErrorType(ErrorType.Internal)]
        RedundancyAgentConnectionFailure = 16000,

        /// <summary>
        /// Error Code: 16010.
        /// The connected remote redundancy agent does not match the one stored in this passive redundancy agent.
        /// This happens when the remote redundancy agent has changed.
        /// Either it's system unique id or it's MAC address has changed.
        /// </summary>
        [Message("Remote redundancy agent has changed. Either it's system unique id or MAC address has changed.")]
        [ErrorType(ErrorType.Internal)]
        RedundancyAgentMismatch = 16010,

        /// <summary>
        /// Error Code: 16020
        /// Failed to connect to local Application Server's notifications hub.
        /// </summary>
        [Message("Redundancy agent failed to connect to notifications from Application Server.")]
        [ErrorType(ErrorType.Internal)]
        PassiveFailedToConnectToNotifications = 16020,

        /// <summary>
        /// Error Code: 16030
        /// Failed to replicate active Application Server.
        /// </summary>
        [Message("Encountered and error while replicating the active Application Server.")]
        [ErrorType(ErrorType.Internal)]
        ReplicationError = 16030,

        /// <summary>
        /// Error Code: 16040
        /// Failed to extract replication file.
        /// </summary>
        [Message("Encountered and error while extracting the replication file.")]
        [ErrorType(ErrorType.Internal)]
        ReplicationExtractError = 16040,

        /// <summary>
        /// Error Code: 16050
        /// Restore failed. No replication file
        /// </summary>
        [Message("Cannot switch to Active. No replication file to restore from (yet). Try again at a later time.")]
        [ErrorType(ErrorType.Internal)]
        ReplicationDoesNotExist = 16050,

        /// <summary>
        /// Error Code: 16060
        /// Configuration error - Network adapter (MAC address) cannot be found.
        /// 
        /// Arguments:
        /// macAddress
        /// host
        /// </summary>
        [Message("Network adapter with MAC address '{0}' was not found on machine '{1}'.")]
        [MessageArgument(1, "macAddress", "string")]
        [MessageArgument(2, "host", "string")]
        [ErrorType(ErrorType.User)]
        NetworkAdapterNotFound = 16060,

        /// <summary>
        /// Error Code: 16070
        /// One of the nodes in the redundancy node settings does not belong to the list of local IP Addresses.
        /// This error can occur when the node settings are not updated and left the same as they were
        /// while in another redundancy agent role.
        /// </summary>
        [Message("Unable to determine which node in the settings is the local/remote.")]
        [ErrorType(ErrorType.Internal)]
        NodeUnknown = 16070,

        /// <summary>
        /// Error Code: 16080
        /// Settings error - Nodes element does not have enough elements.
        /// </summary>
        [Message("Nodes array must contain exactly 2 nodes.")]
        [ErrorType(ErrorType.User)]
        NodesArrayMustContainTwo = 16080,

        /// <summary>
        /// Error Code: 16090
        /// Settings error - One (and only one) of the nodes in the nodes array must contain a host/IP that belongs to the local machine.
        /// </summary>
        [Message("In the Nodes array the current Application Server's node does not contain a host/IP that belongs to it.")]
        [ErrorType(ErrorType.User)]
        NodesArrayMustContainAppServerHost = 16090,

        /// <summary>
        /// Error Code: 16100
        /// Settings error - One (and only one) of the nodes in the nodes array must contain a host/IP that belongs to a remote/another machine.
        /// </summary>
        [Message("In the Nodes array the remote redundancy agent's host/IP must not belongs to the local redundancy agent.")]
        [ErrorType(ErrorType.User)]
        NodesArrayRemoteHostBelongsToLocal = 16100,

        /// <summary>
        /// Error Code: 16110
        /// Setting error - The received settings contains a node for the remote machine (the one that the entire settings is being sent to) but that machines is not represent in the array of nodes.
        /// 
        /// Arguments:
        /// systemUniqueId - remote redundancy agent's system unique id.
        /// </summary>
        [Message("The Nodes array does not contain current machine's system unique ID '{0}'.")]
        [MessageArgument(1, "systemUniqueId", "string")]
        [ErrorType(ErrorType.User)]
        NodesArrayDoesNotContainMachine = 16110,

        /// <summary>
        /// Error Code: 16120.
        /// Settings error - The received settings contains a node that allegedly belongs to the local machine
        /// but it cannot be traced to exist. The host (IP Address) was not found among the machine's network adapters.
        /// 
        /// Arguments:
        /// host - the private host/IP inside the local node that cannot be found.
        /// </summary>
        [Message("In the Nodes array the current machine's host/IP does not exists on the current machine.")]
        [MessageArgument(1, "host", "string")]
        [ErrorType(ErrorType.User)]
        NodesArrayCurrentMachineHost = 16120,

        /// <summary>
        /// Error Code: 16130.
        /// Settings error - The received settings contains a node that allegedly belongs to the local machine
        /// but it is missing it's ID. This should not happen as it is auto-generated by this version of RAS.
        /// </summary>
        [Message("Cannot update the settings. The Nodes array is missing the redundancy agent's ID.")]
        [ErrorType(ErrorType.User)]
        NodesArrayMissingId = 16130,

        /// <summary>
        /// Error Code: 16140.
        /// Settings error - The received settings contains a node that allegedly belongs to the local machine
        /// and has a network adapter to as the source of the 'shared IP' while that network adapter does
        /// not exists.
        /// 
        /// Arguments:
        /// macAddress - the mac address that is missing.
        /// </summary>
        [Message("Cannot update the settings. The Nodes array contains a MAC address ('{0}') that does not exists.")]
        [MessageArgument(1, "macAddress", "string")]
        [ErrorType(ErrorType.User)]
        NodesArrayMacAddressDoesNotExists = 16140,

        /// <summary>
        /// Error Code: 16150
        /// Settings error - The received settings contains a node that allegedly belongs to the local machine
        /// and has a network adapter to as the source of the 'shared IP' while the network adapter is DHCP,
        /// this is not allowed as is will later block this REST service from being reached.
        /// This API should not allow this scenario.
        /// 
        /// Arguments:
        /// macAddress - the mac address that is has the specific error.
        /// </summary>
        [Message("Cannot update the settings. The Nodes array contains a MAC address ('{0}') for a network adapter that is configured with DHCP. The 'shared IP' can only be set on adapters with static IPs.")]
        [MessageArgument(1, "macAddress", "string")]
        [ErrorType(ErrorType.User)]
        NodesArrayMustNotBeDHCP = 16150,

        /// <summary>
        /// Error Code: 16160
        /// Failed to update the remote redundancy agent.
        /// </summary>
        [Message("Failed to sync redundancy agent.")]
        [ErrorType(ErrorType.Internal)]
        RedundancyAgentSyncFailed = 16160,

        /// <summary>
        /// Error Code: 16170
        /// Redundancy has not been set yet on this Application Server.
        /// This operation is not allowed unless redundancy has been explined.
        /// </summary>
        [Message("Redundancy is not set.")]
        [ErrorType(ErrorType.Internal)]
        RedundancyNotSet = 16170,

        /// <summary>
        /// Error Code: 16180
        /// Redundancy failed to update the settings in the Application Server's database.
        /// </summary>
        [Message("Redundancy failed to update Application Server's database.")]
        [ErrorType(ErrorType.Internal)]
        RedundancyFailedToUpdateDatabse = 16180,

        /// <summary>
        /// Error Code: 16190
        /// Redundancy failed to fetch the right System Unique IDs from both the local/remote RAS agents.
        /// </summary>
        [Message("System unique IDs reported by the local or remote agents are invalid (either empty or duplicated).")]
        [ErrorType(ErrorType.Internal)]
        RedundancySystemUniqueIdsError = 16190,

        #endregion Redundancy Errors: 16000 - 16999

        #region Upgrade Ras Agent : 16200 - 16299

        /// <summary>
        /// Error Code: 16200
        /// Redundant Agent is in the process of upgrading.
        /// </summary>
        [Message("RAS is currently upgrading.")]
        [ErrorType(ErrorType.User)]
        UpgradeRasInProgress = 16200,

        /// <summary>
        /// Error Code: 16210
        /// The state that the Redundant Agent is in does not allow this operation.
        /// </summary>
        [Message("The operation on Ras Agent '{0}' ({1}) is not allowed when it is in the state that it is in. State: {2}.")]
        [MessageArgument(1, "name", "string")]
        [MessageArgument(2, "address", "string")]
        [MessageArgument(3, "state", "string")]
        [ErrorType(ErrorType.User)]
        RasOperationNotAllowedByItsState = 16210,

        #endregion Upgrade Ras Agent : 16200 - 16299

        #region Cluster Errors : 17000 - 17999

        /// <summary>
        /// Error Code: 17000
        /// No RNVR found, failed to allocate cluster to NVR.
        /// </summary>
        [Message("Failed to allocate redundant NVR({0}), No free RNVR left.")]
        [MessageArgument(1, "nvrId", "string")]
        [ErrorType(ErrorType.User)]
        NoFreeRNVRs = 17000,

        /// <summary>
        /// Failed to find cluster record.
        /// Error code 17010
        /// </summary>
        [Message("Failed to find cluster record, clusterId:{0} childId:{1}.")]
        [MessageArgument(1, "clusterId", "string")]
        [MessageArgument(2, "childId", "string")]
        [ErrorType(ErrorType.User)]
        ClusterRecordNotFound = 17010,

        /// <summary>
        /// Server is not NVR.
        /// Error Code 17020
        /// </summary>
        [Message("Error {0}:{1} id:{2} is not NVR.")]
        [MessageArgument(1, "host", "string")]
        [MessageArgument(2, "port", "int")]
        [MessageArgument(3, "id", "string")]
        [ErrorType(ErrorType.User)]
        ServerIsNotNVR = 17020,

        /// <summary>
        /// Server is not RNVR.
        /// Error Code: 17021
        /// </summary>
        [Message("Error {0}:{1} id:{2} is not RNVR.")]
        [MessageArgument(1, "host", "string")]
        [MessageArgument(2, "port", "int")]
        [MessageArgument(3, "id", "string")]
        [ErrorType(ErrorType.User)]
        ServerIsNotRNVR = 17021,

        /// <summary>
        /// NVR redundant type should be None.
        /// Error Code: 17030
        /// </summary>
        [Message("Error NVR {0}:{1} is already redundant type:{2}.")]
        [MessageArgument(1, "host", "string")]
        [MessageArgument(2, "port", "int")]
        [MessageArgument(3, "redundantType", "string")]
        [ErrorType(ErrorType.User)]
        RedundantTypeAlreadySet = 17030,

        /// <summary>
        /// NVR is associated to another cluster, unable to change NVR data while NVR already associated to cluster.
        /// Error Code: 17040
        /// </summary>
        [Message("Error NVR {0} is associated to another cluster, Please remove NVR from cluster before changing settings.")]
        [MessageArgument(1, "nvrId", "string")]
        [ErrorType(ErrorType.User)]
        NVRAssociatedToCluster = 17040,

        /// <summary>
        /// Cluster Already exist.
        /// Error 17050
        /// </summary>
        [Message("Error cluster {0}:{1} already exist.")]
        [MessageArgument(1, "host", "string")]
        [MessageArgument(2, "port", "int")]
        [ErrorType(ErrorType.User)]
        ClusterAlreadyExist = 17050,

        /// <summary>
        /// Error Code: 17060 Cluster is not found by id
        /// </summary>
        [Message("Cluster (id: '{0}') was not found.")]
        [MessageArgument(1, "id", "Guid")]
        [ErrorType(ErrorType.User)]
        ClusterNotFound = 17060,

        /// <summary>
        /// Error code: 17070
        /// Cluster id is not this Cluster id
        /// </summary>
        [Message("The given cluster ID '{0}' is not equal this cluster ID.")]
        [MessageArgument(1, "id", "Guid")]
        [ErrorType(ErrorType.User)]
        WrongClusterId = 17070,

        /// <summary>
        /// Error code: 17090
        /// This device doesnt belong to aby cluster
        /// </summary>
        [Message("This device not belongs to any cluster. No cluster ID record found")]
        [ErrorType(ErrorType.User)]
        NotBelongsToAnyCluster = 17090,

        /// <summary>
        /// This redundant NVR belongs to a cluster. It can't be deleted
        /// </summary>
        [Message("NVR/RNVR '{0}' (host:'{1}') is associated to cluster '{2}'. Can't delete it.")]
        [ErrorType(ErrorType.User)]
        [MessageArgument(1, "RnvrId", "Guid")]
        [MessageArgument(2, "Host", "string")]
        [MessageArgument(3, "ClusterId", "Guid")]
        CantDeleteClustersNvr = 17100,

        /// <summary>
        /// This primary redundnat NVR can't be deleted from cluster
        /// </summary>
        [Message("Can't delete the primary RNVR from cluster")]
        [ErrorType(ErrorType.User)]
        CantDeletePrimaryRNVR = 17110,

        /// <summary>
        /// Error Code 17120
        /// The provided cluster has invalid data which is reported in the message.
        /// </summary>
        [Message("The given Cluster has invalid data. {0}")]
        [ErrorType(ErrorType.User)]
        [MessageArgument(1, "ErrorMessage", "string")]
        InvalidClusterData = 17120,

        #endregion Cluster Errors : 17000 - 17999

        #region External Events : 18000 - 18999

        /// <summary>
        /// Error Code: 18000
        /// Failed to load external NVR database. All the changes rolled back.
        /// </summary>
        [Message("Failed to load external NVR database. All the changes rolled back.")]
        [ErrorType(ErrorType.Internal)]
        LoadExternalDbFailed = 18000,

        /// <summary>
        /// Error Code: 18010
        /// Failed to create recording schedules while loading external DB. All the changes rolled back.
        /// </summary>
        [Message("Failed to create recording schedules while loading external DB. All the changes rolled back.")]
        [ErrorType(ErrorType.Internal)]
        FailedToCreateRecordingSchedulesWhileLoadingExternalDB = 18010,

        /// <summary>
        /// Error Code: 18020
        /// Failed to save external database.
        ///
        /// Arguments:
        /// NvrId - NVR server Id
        /// </summary>
        [Message("Failed to save external database. NVR Id '{0}'.")]
        [ErrorType(ErrorType.Internal)]
        [MessageArgument(1, "NvrId", "Guid")]
        FailedToSaveExternalDb = 18020,

        /// <summary>
        /// Error Code: 18030
        /// Failed to delete external database.
        ///
        /// Arguments:
        /// NvrId - NVR server Id
        /// </summary>
        [Message("Failed to delete external database. NVR Id '{0}'.")]
        [ErrorType(ErrorType.Internal)]
        [MessageArgument(1, "NvrId", "Guid")]
        FailedToDeleteExternalDb = 18030,

        /// <summary>
        /// Error Code: 18040
        /// Failed to extract the db file from the uploaded zip file.
        ///
        /// Arguments:
        /// filepath - Db file path after extracting it from the zip file
        /// </summary>
        [Message("Failed to extract the database file entry from the uploaded zip file to '{0}'")]
        [ErrorType(ErrorType.Internal)]
        [MessageArgument(1, "filepath", "string")]
        FailedToExtractTheDbFromTheUploadedZip = 18040,

        /// <summary>
        /// Error Code: 19000
        /// External event listener name '{0}' already exists.
        ///
        /// Argumnets:
        /// Name - External event listener name
        /// </summary>
        [Message("External event listener name '{0}' already exists.")]
        [MessageArgument(1, "Name", "string")]
        [ErrorType(ErrorType.User)]
        ListenerNameNotUnique = 19000,

        /// <summary>
        /// Error Code: 19010
        /// External event listener name is mandatory.
        ///
        /// Arguments:
        /// Id - External event listener id
        /// </summary>
        [Message("External event listener '{0}' name is mandatory.")]
        [MessageArgument(1, "Id", "Guid")]
        [ErrorType(ErrorType.User)]
        ListenerNameIsMandatory = 19010,

        /// <summary>
        /// Error Code: 19020
        /// External event listener HTTP URL extension is mandatory.
        ///
        /// Arguments:
        /// Id - External event listener id
        /// </summary>
        [Message("External event listener '{0}' HTTP URL extension  is mandatory.")]
        [MessageArgument(1, "Id", "Guid")]
        [ErrorType(ErrorType.User)]
        ListenerHttpUrlExtensionIsMandatory = 19020,

        /// <summary>
        /// Error Code: 19030
        /// External event listener HTTP port is not default.
        ///
        /// Arguments:
        /// Id - External event listener id
        /// </summary>
        [Message("External event listener '{0}' Port must be 80.")]
        [MessageArgument(1, "Id", "Guid")]
        [ErrorType(ErrorType.User)]
        ListenerHttpPortIsNotDefault = 19030,

        /// <summary>
        /// Error Code: 19040
        /// External event listener '{0}' not found.
        ///
        /// Arguments:
        /// idOrName - External event listener id or name
        /// </summary>
        [Message("External event listener '{0}' not found.")]
        [MessageArgument(1, "idOrName", "string")]
        [ErrorType(ErrorType.User)]
        ListenerNotFound = 19040,

        /// <summary>
        /// Error Code: 19050
        /// Failed to add external event listener.
        /// </summary>
        [Message("Add external event Listener error.")]
        [ErrorType(ErrorType.Internal)]
        AddListenerFailed = 19050,

        /// <summary>
        /// Error Code: 19060
        /// Failed to remove external event listener.
        ///
        /// Arguments:
        /// Id - External event listener id
        /// </summary>
        [Message("Remove external event Listener '{0}' failed.")]
        [MessageArgument(1, "Id", "Guid")]
        [ErrorType(ErrorType.User)]
        RemoveListenerFailed = 19060,

        /// <summary>
        /// Error Code: 19070
        /// External event listener source must have unique id.
        ///
        /// Arguments:
        /// Id - External event listener source id
        /// </summary>
        [Message("External event external source '{0}' already exists.")]
        [MessageArgument(1, "Id", "Guid")]
        [ErrorType(ErrorType.User)]
        ListenerExternalSourceIdNotUnique = 19070,

        /// <summary>
        /// Error Code: 19080
        /// External event listener unable to access port.
        ///
        /// Arguments:
        /// Port - External event listener port
        /// </summary>
        [Message("External event listener port '{0}' is not available.")]
        [MessageArgument(1, "Port", "int")]
        [ErrorType(ErrorType.User)]
        ListenerPortIsNotAvailable = 19080,

        /// <summary>
        /// Error Code: 19090
        /// External event listener port is out of range.
        ///
        /// Arguments:
        /// Port - External event listener port
        /// </summary>
        [Message("External event listener port '{0}' is out of range.")]
        [MessageArgument(1, "Port", "int")]
        [ErrorType(ErrorType.User)]
        ListenerPortIsOutOfRange = 19090,

        /// <summary>
        /// Error Code: 19100
        /// External event listener source id is mandatory.
        /// </summary>
        [Message("External event listener source id is mandatory.")]
        [ErrorType(ErrorType.User)]
        ListenerExternalSourceIdIsMandatory = 19100,

        /// <summary>
        /// Error Code: 19110
        /// Failed to update external event listener.
        ///
        /// Arguments:
        /// Id - External event listener source id
        /// </summary>
        [Message("Update Listener id '{0}' failed.")]
        [MessageArgument(1, "Id", "Guid")]
        [ErrorType(ErrorType.User)]
        UpdateListenerFailed = 19110,

        /// <summary>
        /// Error Code: 19120
        /// listener is currently being updated.
        ///
        /// Arguments:
        /// Id - External event listener source id
        /// </summary>
        [Message("Listener '{0}' is currently being updated.")]
        [MessageArgument(1, "Id", "Guid")]
        [ErrorType(ErrorType.User)]
        ListenerIsCurrentlyBeingUpdated = 19120,

        #endregion External Events: 18000 - 18999

        #region Map Errors: 20000 - 20199

        /// <summary>
        /// Error Code: 20000
        /// Failed to upload map file.
        /// Arguments:
        ///     mapFileName - the file name of the map.
        /// </summary>
        [Message("Failed to upload map file: '{0}'")]
        [MessageArgument(1, "mapFileName", "string")]
        [ErrorType(ErrorType.User)]
        UploadMapFileFailed = 20000,

        /// <summary>
        /// Error Code: 20010
        /// Unable to receive map file.
        /// </summary>
        [Message("Failed to receive uploaded map file.")]
        [ErrorType(ErrorType.User)]
        UploadMapFileFailedToReceive = 20010,

        /// <summary>
        /// Error Code: 20020
        /// Unable to find uploaded map file.
        /// </summary>
        [Message("Uploaded system map file not found.")]
        [ErrorType(ErrorType.User)]
        UploadMapFileNotFound = 20020,

        /// <summary>
        /// Error Code: 20030
        /// Error while processing the uploaded map file
        /// </summary>
        [Message("Uploaded system map file error.")]
        [ErrorType(ErrorType.User)]
        UploadMapFileError = 20030,

        #endregion

        #region Sync NetworkServerData Errors: 22000 - 22199
        /// <summary>
        /// Error Code: 22000
        /// Failed to upload Image file.
        /// </summary>
        [Message("Failed to receive uploaded image file.")]
        [ErrorType(ErrorType.User)]
        UploadImageFileFailedToReceive = 22000,

        /// <summary>
        /// Error Code: 22100
        /// Failed to complete the network server data synchronization.
        /// </summary>
        [Message("Synchronizing network server data failed.")]
        [ErrorType(ErrorType.User)]
        NetworkServerDataSyncError = 22100,

        #endregion

    }
}
