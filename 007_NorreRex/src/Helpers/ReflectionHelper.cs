using System;
using System.IO;
using System.Linq;
using System.Reflection;
using NorreRex.Factories;

namespace NorreRex.Helpers
{
    public static class ReflectionHelper
    {
        /// <summary>
        /// An instance of the named class from the assembly, given as a file path or as an
        /// assembly name.
        /// </summary>
        public static object GetClass(string _assembly, string _typeName)
        {
            Assembly assembly = File.Exists(_assembly)
                ? Assembly.LoadFrom(_assembly)
                : AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == _assembly)
                  ?? Assembly.Load(_assembly);
            return Activator.CreateInstance(assembly.GetType(_typeName, true), true);
        }

        public static object GetClass(Type _type, params object[] _args)
        {
            return _args == null || _args.Length == 0
                ? Activator.CreateInstance(_type, true)
                : Activator.CreateInstance(_type, _args);
        }

        public static Type GetType(string _typeName)
        {
            return TypeFactory.GetType(_typeName);
        }

        public static bool ImplementsInterface(Type _type, Type _interface)
        {
            return _interface.IsInterface && _interface.IsAssignableFrom(_type);
        }

        /// <summary>
        /// True when _type is _other, derives from it or implements it.
        /// </summary>
        public static bool IsRelated(Type _type, Type _other)
        {
            return _type != null && _other != null && _other.IsAssignableFrom(_type);
        }

        public static bool ContainsRelatedType(Type[] _types, Type _type)
        {
            return _types != null && _types.Any(t => IsRelated(_type, t));
        }

        /// <summary>
        /// The property's value as text, or null.
        /// </summary>
        public static string GetPropertyValue(object _item, PropertyInfo _property)
        {
            object value = _property.GetValue(_item, null);
            return value == null ? null : value.ToString();
        }
    }
}
