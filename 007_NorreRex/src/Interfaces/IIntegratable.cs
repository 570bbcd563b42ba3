/*
 * Gives an implementer one settable IntegrationInfo string and nothing else.
 */
namespace NorreRex.Interfaces
{
    public interface  IIntegratable
    {
        string IntegrationInfo { get; set; }
    }
}
