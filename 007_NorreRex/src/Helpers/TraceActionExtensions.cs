namespace NorreRex.Helpers
{
    /// <summary>
    /// Traces what an object is doing ("Initialize: Called"), under the object's class name.
    /// </summary>
    public static class TraceActionExtensions
    {
        public static void Action(this object _source, string _action, string _message)
        {
            TraceFileHelper.Verbose("{0}.{1}: {2}", _source.GetType().Name, _action, _message);
        }

        public static void Action(this object _source, string _message)
        {
            TraceFileHelper.Verbose("{0}: {1}", _source.GetType().Name, _message);
        }
    }
}
