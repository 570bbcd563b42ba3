namespace NorreRex.Constants
{
    public static class SkinConstants
    {
        /// <summary>
        /// Note the value names differ: ".fat" for FAT and ".data" for DAT.
        /// </summary>
        public const string FAT_EXTENSION = ".fat";
        public const string DAT_EXTENSION = ".data";

        // skins to be supported
        //
        // Desktop - also maps to Internet Explorer IE (full screen), and Windows IE which is a slightly different keyboard handling,
        // which needs to be replaced
        public const string DalviTorDesktopMobileSkin = "DalviTorDesktopMobileSkin";

        //
        // IPhone/Android - most especially has been tuned for IPhone nuances
        public const string DalviTorIPhoneAndroidSkin = "DalviTorIPhoneAndroidSkin";
        
        /// <summary>
        /// Unlike the other GetDisplayName methods, unknown names come back unchanged, and null
        /// returns null.
        /// </summary>
        public static string GetDisplayName(string _skinName)
        {
            switch (_skinName)
            {
                case DalviTorDesktopMobileSkin:
                    return "Touch Mobile desktop and Windows mobile";
                case DalviTorIPhoneAndroidSkin:
                    return "Touch Mobile for smartphone (Android and iOS only)";
                default:
                    return _skinName; // return it in the full name for search
            }
        }        
    }
}
