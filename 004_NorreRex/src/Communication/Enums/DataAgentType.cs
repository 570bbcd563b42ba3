/*
 * Three transport choices with fixed integer values: SOAP, REST, or both.
 */
namespace NorreRex.Communication.Enums
{
    public enum DataAgentType
    {
        Soap = 0,

        Rest = 1,

        Both = 2
    }
}
