/*
 * Holds the key strings used to look up configuration settings, plus a few default values for
 * media paths and transfer speeds. Callers pass a key such as DBType to the settings store they
 * read. Most keys equal their constant's name, but several do not, and the constants ending in
 * Default are values rather than keys. Because these are const fields, their text is copied into
 * each caller at compile time, so changing one means rebuilding every caller.
 */
using System;

namespace NorreRex.Enums
{
    public static class ConfigNames
    {
        public const string AWSRegion = "AWSRegion";
        public const string AWSIdentityPoolId = "AWSIdentityPoolId";
        public const string ReportingProcessUpdates = "ReportingProcessUpdates";
        /// <summary>
        /// These two keys are upper case while most others are mixed case; whether a lookup still
        /// matches a different casing depends on the store's case handling, so keep the exact
        /// spelling.
        /// </summary>
        public const string LocalReporting = "LOCALREPORTING";
        public const string ExternalReporting = "EXTERNALREPORTING";
        /// <summary>
        /// The key text is LoadingOnTop, not the constant's name, so configuration files must use
        /// the string value.
        /// </summary>
        public const string LoadingWindowOnTop = "LoadingOnTop";
        public const string RunReportTriggers = "RunReportTriggers";
        public const string ResizeConfig = "ResizeConfig";
        public const string EncryptDatabase = "EncryptDatabase";
        public const string StorageLocation = "StorageLocation";
        public const string TempFolder = "TempFolder";
        public const string LoginLabel = "LoginLabel";
        public const string ReportingDownloadBlobs = "ReportingDownloadBlobs";
        public const string Environment = "Environment";
        public const string Company = "Company";
        public const string User = "User";
        public const string Password = "Password";
        public const string MapStoreUrl = "MapStoreUrl";
        public const string MapStorePath = "MapStorePath";
        public const string MapStoreFileName = "MapStoreFileName";
        public const string AutoLogin = "AutoLogin";
        public const string LocalDBPath = "LocalDBPath";
        public const string LoginDBPath = "LoginDBPath";
        public const string EnvironmentName = "EnvironmentName";
        public const string LogFolder = "LogFolder";
        public const string LogFileArchives = "LogFileArchives";
        public const string LogFileExtension = "LogFileExtension";
        public const string TraceLevel = "TraceLevel";
        public const string LogBufferSize = "LogBufferSize";
        public const string ConfigPath = "ConfigPath";
        public const string DBType = "DBType";
        public const string MaxArchiveEntries = "MaxArchiveEntries";
        public const string ArchiveTimer = "ArchiveTimer";
        public const string LoginTimeout = "LoginTimeout";
        /// <summary>
        /// As with LoadingWindowOnTop, the key text differs from the constant name, so match the
        /// string exactly when writing configuration.
        /// </summary>
        public const string ConnectionTestTimeout = "ConnectionTestTimout";
        public const string PublisherName = "PublisherName";
        public const string ApplicationDownloadLink = "ApplicationDownloadLink";
        public const string IncrementalCacheFolder = "IncrementalCacheFolder";
        public const string PrebuiltCacheFolder = "PrebuiltCacheFolder";
        public const string InstantiationBlobTempPath = "InstantiationBlobTempPath";
        public const string CacheBuilderWorkingFolder = "CacheBuilderWorkingFolder";
        public const string ReportingTempData = "ReportingTempData";
        public const string KodiakDevices = "KodiakDevices";
        public const string KodiakTankReadingsAllowed = "KodiakTankReadingsAllowed";
        public const string KodiakRawReadingsAllowed = "KodiakRawReadingsAllowed";
        public const string KodiakWindowStartHour = "KodiakWindowStartHour";
        public const string KodiakWindowLengthHours = "KodiakWindowLengthHours";
        public const string QueryTempData = "QueryTempData";
        public const string ArchivePath = "ArchivePath";
        public const string TempDownloadPath = "TempDownloadPath";
        public const string MaxServerObjectsToRetrieve = "MaxServerObjectsToRetrieve";
        public const string MaxTransactionsToFlush = "MaxTransactionsToFlush";
        public const string ElasticHost = "ElasticHost";
        public const string ChandName = "ChandName";
        public const string MediaUploadPath = "MediaUploadPath";
        /// <summary>
        /// MediaPath is a key, but MediaPathDefault and the next three constants are fallback
        /// values, not keys; passing one of them to a lookup would search for a key literally named
        /// Media or a drive path.
        /// </summary>
        public const string MediaPath = "MediaPath";
        public const string MediaPathDefault = "Media";
        /// <summary>
        /// Verbatim strings keep each backslash literal, so these are Windows paths that end with a
        /// separator.
        /// </summary>
        public const string MediaServerDefault = @"C:\";
        public const string MediaUploadPathDefault = @"C:\temp\upload\";
        public const string MediaUploadServerDefault = @"C:\";
        public const string MaxUploadSpeed = "MaxUploadSpeed";
        /// <summary>
        /// Unlike the string keys, the two speed defaults are ints, each placed after its key, and
        /// both are zero.
        /// </summary>
        public const int MaxUploadSpeedDefault = 0;
        public const string MaxDownloadSpeed = "MaxDownloadSpeed";
        public const int MaxDownloadSpeedDefault = 0;
        public const string IndexManagementStagger = "IndexManagementStagger";
        public const string FixTaskFrequency = "FixTaskFrequency";
        public const string TaskScanFrequency = "TaskScanFrequency";
        public const string LogToEventLog = "LogToEventLog";
        public const string ServicePointConnectionLimit = "ServicePointConnectionLimit";
        public const string Vertical = "Vertical";
        public const string CAPBaseURL = "CAPBaseURL";
        public const string OpenWebBrowser = "OpenWebBrowser";
        public const string WebLogin = "WebLogin";
        public const string URLSchemes = "URLSchemes";
    }
}
