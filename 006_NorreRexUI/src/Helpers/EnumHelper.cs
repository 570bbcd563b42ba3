/*
 * Builds a list of name and value pairs for every member of an enum, in the order Enum.GetValues
 * returns them.
 */
using System;
using System.Collections.Generic;

using NorreRex.Objects;

namespace NorreRex.UI.Helpers
{
    public class EnumHelper
    {
        /// <summary>
        /// The struct constraint does not limit T to enums; a non-enum T makes Enum.GetValues throw
        /// ArgumentException.
        /// </summary>
        public static List<NameValueParameter<T>> GetListOfValues<T>() where T : struct
        {
            List<NameValueParameter<T>> list = new List<NameValueParameter<T>>();

            foreach (object name in Enum.GetValues(typeof(T)))
            {
                list.Add(new NameValueParameter<T>(name.ToString(), (T)name));
            }

            return list;
        }
    }
}
