/*
 * Outcome of a field validation: its result type and a message.
 */
using NorreRex.Helpers;

namespace NorreRex.Objects
{
    public class Result
    {
        public SystemUserValidationHelper.ResultType ResultType { get; set; }
        public string Message { get; set; }
    }
}
