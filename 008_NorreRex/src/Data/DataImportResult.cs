using System.Collections.Generic;

using NorreRex.Interfaces;
using NorreRex.Objects;

namespace NorreRex.Data
{
    
    /*
    * DataImportResult
    * ====================================================================================================
    * Contract that structures results from imported data into BIOME Database.
    * It is important that this results include all objects that must be commited to BIOME Database.
    * ====================================================================================================
    */
    public class DataImportResult
    {
        /// <summary>
        /// Taken from the file's AllBlobPointers entry after guid replacement.
        /// </summary>
        public BiomeDictionary<BlobPointer> BlobPointers { get; set; }

        public List<ListType> ListTypes { get; set; }

        public BiomeDictionary<ListValue> ListValues { get; set; }

        public List<IDocumentType> DocumentTypes { get; set; }

        public List<IDocumentTypeGroup> DocumentTypeGroups { get; set; }

        public IDocumentType PrimaryDocumentType { get; set; }

        /// <summary>
        /// Every collection starts empty, so a failed import still returns a usable result.
        /// </summary>
        public DataImportResult()
        {
            BlobPointers = new BiomeDictionary<BlobPointer>();
            ListTypes = new List<ListType>();
            DocumentTypes = new List<IDocumentType>();
            DocumentTypeGroups = new List<IDocumentTypeGroup>();
            ListValues = new BiomeDictionary<ListValue>();
        }
    }
}
