/*
 * Holds string keys for the chunked cache-file fetch command and its parameters. Each constant's
 * value equals its own name, so a key reads the same on both ends.
 */
using System;

namespace NorreRex.Communication.Constants
{ 
    public static class FileDownloadConstants
    {
        public const String CACHEFILEGETCHUNK = "CACHEFILEGETCHUNK";

        public const String DATALAYERTYPE = "DATALAYERTYPE";
        public const String CLIENTGUID = "CLIENTGUID";
        public const String PARTYGUID = "PARTYGUID";
        public const String CACHEFILEGUID = "CACHEFILEGUID";
        public const String START = "START";
        public const String LENGTH = "LENGTH";  // Chunk length
    }
}
