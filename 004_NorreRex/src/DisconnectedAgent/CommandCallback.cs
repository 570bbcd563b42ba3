using System;

namespace NorreRex.DisconnectedAgent
{
    /// <summary>
    /// A method of a callback class, by type and name, so it can be stored with a queued request
    /// and called when the request returns or fails.
    /// </summary>
    public class CommandCallback
    {
        public CommandCallback(Type _targetType, string _targetMethodName)
        {
            TargetType = _targetType;
            TargetMethodName = _targetMethodName;
        }

        public Type TargetType { get; private set; }

        public string TargetMethodName { get; private set; }
    }
}
