/*
 * Makes a deep copy of an object graph by reflection, recursing through array elements and every
 * instance field, public or private, including fields declared on base classes.
 */
using System;

namespace List_Janitor
{
    public class HCloner
    {
        /// <summary>
        /// A null root is rejected with ArgumentNullException; nulls deeper in the graph are simply
        /// left unset.
        /// </summary>
        public static T DeepCopy<T>(T obj)
        {
            if (object.ReferenceEquals(obj, null))
            {
                throw new ArgumentNullException("Object cannot be null");
            }
            else
            {
                return (T)Process(obj);
            }
        }

        static object Process(object obj)
        {
            if (obj == null)
                return null;
            Type type = obj.GetType();
            // Value types and strings are returned as they are; a struct is copied by value, but
            // any references inside it stay shared with the source.
            if (type.IsValueType || type == typeof(string))
            {
                return obj;
            }
            else if (type.IsArray)
            {
                Type elementType = type.GetElementType();
                var array = obj as Array;
                Array copied = Array.CreateInstance(elementType, array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copied.SetValue(Process(array.GetValue(i)), i);
                }
                return Convert.ChangeType(copied, obj.GetType());
            }
            else if (type.IsClass)
            {
                // Each class copied needs a public parameterless constructor; fields that are null
                // in the source keep whatever that constructor assigned.
                object copy = Activator.CreateInstance(obj.GetType());
                // Walks up the base types with DeclaredOnly, so private fields of base classes are
                // copied too, each exactly once.
                for (Type declaring = type; declaring != null; declaring = declaring.BaseType)
                {
                    foreach (var field in declaring.GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly))
                    {
                        object fieldValue = field.GetValue(obj);
                        if (fieldValue == null)
                            continue;
                        field.SetValue(copy, Process(fieldValue));
                    }
                }
                return copy;
            }
            else
                throw new ArgumentException("Unknown type");
        }
    }
}
