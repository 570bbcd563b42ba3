/*
 * Export settings passed to each facade constructor; IncludeGuids decides whether source Guids are
 * written out.
 */
using System;

namespace NorreRex.Objects.Facades
{
    [Serializable]
    public class FacadeOptions
    {
        public bool IncludeGuids { get; set; }
        public string RelativePath { get; set; }
        public string MediaFileLocation { get; set; }
    }
}
