using System;
using System.Collections.Generic;
using System.Reflection;
using NorreRex.Objects.EventArguments;

namespace NorreRex.Factories
{
    /// <summary>
    /// Resolves stored type names (full names without assembly, as written by
    /// XmlSerializationHelper.GetPortableTypeName) to types and creates instances. Names the loaded
    /// assemblies do not hold are asked of the FindType handlers that the layers register.
    /// </summary>
    public static class TypeFactory
    {
        private static readonly Dictionary<string, Type> m_types = new Dictionary<string, Type>();
        private static readonly object m_lock = new object();

        public static event EventHandler<FindTypeEventArgs> FindType;
        public static event EventHandler<FindInstanceEventArgs> FindInstance;
        public static event EventHandler<FindInstanceMethodEventArgs> FindInstanceMethod;

        /// <summary>
        /// The type of that name, or null when neither the loaded assemblies nor a handler know it.
        /// </summary>
        public static Type GetType(string _typeName)
        {
            if (string.IsNullOrEmpty(_typeName)) return null;
            Type type;
            lock (m_lock)
            {
                if (m_types.TryGetValue(_typeName, out type)) return type;
            }

            var handler = FindType;
            if (handler != null)
            {
                var args = new FindTypeEventArgs(_typeName);
                handler(null, args);
                type = args.Type;
            }
            if (type == null)
            {
                // Generic arguments carry no assembly name either, so each part is looked up in
                // every loaded assembly.
                type = Type.GetType(_typeName, null, ResolveType, false);
            }
            if (type != null)
            {
                lock (m_lock)
                {
                    m_types[_typeName] = type;
                }
            }
            return type;
        }

        /// <summary>
        /// A new instance of the type: from a FindInstance handler, else its parameterless
        /// constructor.
        /// </summary>
        public static object GetInstance(Type _type)
        {
            if (_type == null) return null;
            var handler = FindInstance;
            if (handler != null)
            {
                var args = new FindInstanceEventArgs(_type);
                handler(null, args);
                if (args.Instance != null) return args.Instance;
            }
            return Activator.CreateInstance(_type, true);
        }

        /// <summary>
        /// The named method of the instance as a delegate from a FindInstanceMethod handler, or
        /// null when no handler knows it.
        /// </summary>
        public static Delegate GetInstanceMethod(object _instance, string _methodName)
        {
            var handler = FindInstanceMethod;
            if (_instance == null || handler == null) return null;
            var args = new FindInstanceMethodEventArgs(_instance, _methodName);
            handler(null, args);
            return args.Method;
        }

        private static Type ResolveType(Assembly _assembly, string _name, bool _ignoreCase)
        {
            if (_assembly != null) return _assembly.GetType(_name, false, _ignoreCase);
            Type type = Type.GetType(_name, false, _ignoreCase);
            if (type != null) return type;
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                type = assembly.GetType(_name, false, _ignoreCase);
                if (type != null) return type;
            }
            return null;
        }
    }
}
