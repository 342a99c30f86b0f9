// Stand-in for the Carpa framework, which cannot be had: Carpa.Collections, rows and entities as hashes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace Carpa.Collections
{
    public interface IHashObject : IDictionary<string, object>
    {
        T GetValue<T>(string key);
        IHashObject Clone();
    }

    public class HashObject : Dictionary<string, object>, IHashObject
    {
        public HashObject() { }

        public HashObject(IDictionary<string, object> source) : base(source) { }

        public HashObject(string[] keys, params object[] values)
        {
            for (int i = 0; i < keys.Length; i++)
                this[keys[i]] = values[i];
        }

        /// <summary>A missing key reads as null.</summary>
        public new object this[string key]
        {
            get { object value; return TryGetValue(key, out value) ? value : null; }
            set { base[key] = value; }
        }

        object IDictionary<string, object>.this[string key]
        {
            get { return this[key]; }
            set { this[key] = value; }
        }

        public T GetValue<T>(string key)
        {
            object value;
            TryGetValue(key, out value);
            return Convert<T>(value);
        }

        public IHashObject Clone()
        {
            return new HashObject(this);
        }

        /// <summary>Converts a stored value (string, long, int, double …) to the type asked; null, DBNull or an empty string give default.</summary>
        public static T Convert<T>(object value)
        {
            return (T)Convert(value, typeof(T));
        }

        public static object Convert(object value, Type type)
        {
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            bool isDefault = value == null || value is DBNull || (value is string s && s.Length == 0 && target != typeof(string));
            if (isDefault)
                return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(value))
                return value;
            if (target.IsEnum)
                return value is string name && !char.IsDigit(name[0]) && name[0] != '-'
                    ? Enum.Parse(target, name)
                    : Enum.ToObject(target, System.Convert.ToInt64(value, CultureInfo.InvariantCulture));
            if (target == typeof(DateTime) && value is string date)
                return DateTime.Parse(date, CultureInfo.InvariantCulture);
            if (value is IConvertible)
                return System.Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
            return value;
        }
    }

    public interface IHashObjectList : IList<IHashObject> { }

    public class HashObjectList : List<IHashObject>, IHashObjectList
    {
        public HashObjectList() { }

        public HashObjectList(IEnumerable<IHashObject> rows) : base(rows) { }
    }

    public interface IEntity : IHashObject { }

    public static class HashEntity
    {
        /// <summary>An object that is both T and a hash: a property reads and writes the key of its lower-cased name.</summary>
        public static T Create<T>() where T : class
        {
            if (typeof(T) == typeof(IHashObject))
                return (T)(object)new HashObject();
            return DispatchProxy.Create<T, EntityProxy>();
        }
    }

    public class EntityProxy : DispatchProxy
    {
        readonly HashObject hash = new HashObject();

        protected override object Invoke(MethodInfo method, object[] args)
        {
            Type owner = method.DeclaringType;
            bool ownProperty = method.IsSpecialName && owner != null && !owner.IsAssignableFrom(typeof(HashObject));
            if (ownProperty && method.Name.StartsWith("get_"))
                return HashObject.Convert(hash.GetValue<object>(method.Name.Substring(4).ToLowerInvariant()), method.ReturnType);
            if (ownProperty && method.Name.StartsWith("set_"))
            {
                hash[method.Name.Substring(4).ToLowerInvariant()] = args[0];
                return null;
            }
            try
            {
                return method.Invoke(hash, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }
    }
}
