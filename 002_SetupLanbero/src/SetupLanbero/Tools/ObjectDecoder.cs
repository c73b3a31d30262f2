/*
 * Renders an object as text for logging. A value whose ToString differs from its type name is
 * printed as is, a collection is printed item by item, and any other object is printed as its
 * public property names and values. Any exception along the way falls back to the object's own
 * ToString.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Text;
using Interfaces.Utils;

namespace SetupLanbero.Tools
{
    public class ObjectDecoder : IObjectDecoder
    {
        /// <summary>
        /// Decode the the object
        /// </summary>
        public string DecodeObjData(object obj)
        {
            if (null == obj)
                return "Null";

            try
            {
                if (true == IsPrimitiveType(obj))
                    return obj.ToString();

                StringBuilder output = new StringBuilder();

                var lst = obj as IEnumerable;

                if (null != lst)
                {
                    foreach (object item in lst)
                        output.Append(GetObjectPropertiesAndValues(item) + " ");
                }
                else
                    output.Append(GetObjectPropertiesAndValues(obj));

                return output.ToString();
            }
            catch (Exception)
            {
                return obj.ToString();
            }
        }

        /// <summary>
        /// Check if object contains is a primitive type
        /// </summary>
        private bool IsPrimitiveType(object obj)
        {
            // True when ToString gives something other than the type name: 5 gives "5" against
            // "System.Int32". A plain class returns its type name and is false. A List<int> also
            // prints its type name, so it goes on to the collection path.
            return (obj.GetType().ToString() != obj.ToString());
        }

        /// <summary>
        /// Retrieve the properties and values of an object
        /// </summary>
        private string GetObjectPropertiesAndValues(object obj)
        {
            if (true == IsPrimitiveType(obj))
                return obj.ToString();

            StringBuilder props = new StringBuilder();

            PropertyInfo[] properties = obj.GetType().GetProperties();

            if ((null == properties) || (0 == properties.Length))
                props.Append(obj.ToString());
            else
            {
                foreach (PropertyInfo prop in properties)
                {
                    // A null property value or an indexed property throws here, and
                    // DecodeObjData's catch then returns obj.ToString() for the whole object.
                    props.Append("{" +
                            prop.Name + " : "
                            + prop.GetValue(obj).ToString() + "} ");
                }
            }

            return props.ToString();
        }
    }
}
