/*
 * Static helpers that make a key present, added with a null value if absent, or absent. Existing
 * values are never changed by EnsureKey.
 */
using System.Collections.Generic;
using Carpa.Collections;

namespace Minibusiness.Common
{
    public class HashObjectHelper
    {
        /// <summary>
        /// The HashObject and IHashObject overloads do the same check, and an existing key keeps
        /// its value.
        /// </summary>
        public static void EnsureKey(HashObject obj,string str)
        {
            if (!obj.ContainsKey(str)) obj.Add(str, null);
        }
        public static void EnsureKey(IHashObject obj, string str)
        {
            if (!obj.ContainsKey(str)) obj.Add(str, null);
        }

        public static void EnsureNoKey(HashObject obj, string str)
        {
            if (obj.ContainsKey(str)) obj.Remove(str);
        }
    }
}
