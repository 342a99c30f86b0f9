/*
 * Copies an object's public fields to and from Carpa hash objects by reflection, keyed by field
 * name. The To and Fill methods write every field, null values included, so the result has one key
 * per public field. FromHash and FromDic work the other way: they read each field from the
 * dictionary by its lower-case or exact name and convert the value to the field type.
 */
using System;
using System.Collections.Generic;
using Carpa.Collections;
using System.Reflection;

namespace Minibusiness.Common
{
    /// <summary>
    /// 对象与HashObject,null值保留key
    /// </summary>
    public class ObjectHashMapper
    {

   
        /// <summary>
        /// 对象转化为hashobj,空值填补,空对象也可使用
        /// </summary>
        public virtual IHashObject ToHash()
        {
            // Returns the HashObject that ToHashObj builds, so an override of ToHashObj also
            // changes this result.
            return this.ToHashObj();
           
        }


        public virtual HashObject ToHashObj()
        {
            HashObject result = new HashObject();
            Type t = this.GetType();
            foreach (FieldInfo field in t.GetFields())
            {
                // The key is ensured before the assignment, which keeps a key even when the field
                // value is null.
                HashObjectHelper.EnsureKey(result, field.Name);
                result[field.Name] = field.GetValue(this);
            }
            return result;
        }

        /// <summary>
        /// The ref and non-ref overloads do the same work on the passed object, and neither one
        /// replaces the caller's reference.
        /// </summary>
        public void FillHash(ref IHashObject obj)
        {
            Type t = this.GetType();
            foreach (FieldInfo field in t.GetFields())
            {
                HashObjectHelper.EnsureKey(obj, field.Name);
                obj[field.Name] = field.GetValue(this);
            }            
        }

        public void FillHash(IHashObject obj)
        {
            Type t = this.GetType();
            foreach (FieldInfo field in t.GetFields())
            {
                HashObjectHelper.EnsureKey(obj, field.Name);
                obj[field.Name] = field.GetValue(this);
            }
        }



        public virtual void FromHash(IHashObject obj)
        {
            this.FromDic(obj);
        }


        private class FromDicException : Exception
        {
            public FromDicException(string msg)
                : base(msg)
            {

            }
        }
        public void FromDic(IDictionary<string, Object> obj)
        {
            Type type = this.GetType();
            foreach (FieldInfo prop in type.GetFields())
            {
                string lowerName = prop.Name.ToLower();
                // A field is skipped when neither spelling is a key, so it keeps its current
                // value.
                if (obj.ContainsKey(lowerName) || obj.ContainsKey(prop.Name))
                {
                    try
                    {
                        Object value = null;
                        if (obj.ContainsKey(lowerName)) { value = obj[lowerName]; }
                        // When both spellings are present, the exact-name value is read last and
                        // wins.
                        if (obj.ContainsKey(prop.Name)) { value = obj[prop.Name]; }

                        // Null and DBNull also leave the field unchanged rather than clearing it.
                        if (value != null && value.GetType()!= typeof(DBNull))
                        {
                            Type t = prop.FieldType;
                            // A DateTime going into a string field is written in yyyy-MM-dd form.
                            // Other values are converted to the field type, or to the underlying
                            // type of a nullable field, so "12" going into an int? field becomes
                            // 12.
                            if (value.GetType() == typeof(DateTime) && t == typeof(string))
                                prop.SetValue(this, Convert.ToDateTime(value).ToString("yyyy-MM-dd"));
                            else if (value.GetType() == typeof(int) && t == typeof(decimal?))
                                prop.SetValue(this, Convert.ToDecimal(value));
                            else if (value.GetType() == typeof(decimal) && t == typeof(decimal?))
                                prop.SetValue(this, Convert.ToDecimal(value));
                            else
                                prop.SetValue(this, Convert.ChangeType(value, Nullable.GetUnderlyingType(t) ?? t, null));
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any conversion or set failure is rethrown with the field name appended
                        // straight after the original message. The exception class is private, so
                        // callers can catch it only as Exception.
                        throw new FromDicException(ex.Message + prop.Name);
                    }
                }
            }
        }
    }
}
