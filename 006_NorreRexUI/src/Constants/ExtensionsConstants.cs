namespace NorreRex.UI.Constants
{
    /// <summary>
    /// Static names used to find the install folder through the InstallLocation value of the
    /// uninstall registry key, and to filter extension files. PASSPORT_FILTER expands to "Passport
    /// Files (*.Passport)|*.Passport|MEX Files (*.mex)|*.mex".
    /// </summary>
    public class ExtensionsConstants
    {

        /// <summary>
        /// Has nothing to set up, because every member is static.
        /// </summary>
        public ExtensionsConstants()
        { 
        }

        /// <summary>
        /// Registry location for the mobileExplorer path
        /// </summary>
        public static readonly string REGISTRY_LOCATION = @"HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall\{C6414500-42E0-4176-A028-4D18DF7144D2}";

        /// <summary>
        /// Location for the Extension folder
        /// </summary>
        public static readonly string EXTENSION_FOLDER = "Extensions";

        /// <summary>
        /// Grab where the install location for mobileExlporer is
        /// </summary>
        public static readonly string EXTRACT_TO_DESTINATION = "InstallLocation";

        /// <summary>
        /// This is the extension for the passport files (The xml files)
        /// </summary>
        public static readonly string EXTENSION_PASSPORT = ".Passport";

        /// <summary>
        /// This is the add
        /// </summary>
        public static readonly string EXTENSION_ADD = "Add";
        
        /// <summary>
        /// This is the extension for the mobileExplorer Extension
        /// </summary>
        public static readonly string EXTENSION_VALUE = ".mex";

        /// <summary>
        /// This is the file fillter. Any extension can be considered
        /// </summary>
        public static readonly string PASSPORT_FILTER = @"Passport Files (*" + EXTENSION_PASSPORT + @")|*" + EXTENSION_PASSPORT + "|MEX Files (*" + EXTENSION_VALUE + @")|*" + EXTENSION_VALUE;

    }
}
