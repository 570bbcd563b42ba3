/*
 * A named list type that holds EndpointItem entries and adds no members.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace NorreRex.Endpoints.Configuration
{
    public class EndpointItems : System.Collections.Generic.List<EndpointItem>
    { }
}
