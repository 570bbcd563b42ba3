/*
 * Job kind codes from zero; Render is the default value.
 */
using System;

namespace NorreRex.Enums
{
    [Serializable]
    public enum JobTypes
    {
        Render = 0,
        Extract = 1,
        Download = 2,
        MultiCityExtract = 3
    }
}
