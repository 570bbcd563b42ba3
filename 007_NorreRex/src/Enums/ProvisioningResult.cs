/*
 * Provisioning outcome; a duplicate client name has a code of its own, two.
 */
namespace NorreRex.Enums
{
    public enum ProvisioningResult
    {
        Success = 0,
        Failure = 1,
        ClientNameAlreadyExists = 2
    }
}
