/*
 * Choice between dismissing or retrying after an exception; Default is an alias of Dismiss (0).
 */
namespace NorreRex.DisconnectedAgent
{
    public enum OnExceptionAction
    {
        Dismiss = 0,
        Retry = 1,

        Default = Dismiss
    }
}
