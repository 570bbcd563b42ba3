/*
 * A named list type that holds PositionProviderItem entries and adds no members.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace NorreRex.PositionProviders.Configuration
{
    public class PositionProviderItems : System.Collections.Generic.List<PositionProviderItem>
    { } // PositionProviderItems
}
