/*
 * Keeps one object per requested type: GetObject returns the stored instance for U, or on first
 * request creates one through ReflectionHelper.GetClass, stores it under typeof(U) and returns it.
 */
using NorreRex.Helpers;
using System;
using System.Collections.Generic;

namespace NorreRex.Objects
{
    [Serializable]
    public class TypedObjectCache<T>
    {
        protected readonly Dictionary<Type, T> Objects = new Dictionary<Type, T>();

        public virtual T GetObject<U>() where U : T
        {
            Type tType = typeof(U);
            U retValue;

            if (Objects.ContainsKey(tType))
                retValue = (U)Objects[tType];
            else
            {
                retValue = (U)ReflectionHelper.GetClass(tType);
                Objects.Add(tType, retValue);
            }

            return retValue;
        }
    }
}
