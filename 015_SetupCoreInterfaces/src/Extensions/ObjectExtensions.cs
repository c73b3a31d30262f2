/*
 * Extension helpers for argument checks. IsNull and IsNotNull test any object for null, and the
 * Throw methods turn a failed check into an exception. An optional argName is added to that
 * exception.
 */
using System;

namespace SetupCore.Interfaces.Extensions
{
    public static class ObjectExtensions
    {
        public static bool IsNull(this object source)
        {
            return source == null;
        }

        public static bool IsNotNull(this object source)
        {
            return !IsNull(source);
        }

        /// <summary>
        /// With no argName the exception has no parameter name. Otherwise argName becomes its
        /// ParamName.
        /// </summary>
        public static void ThrowOnNull(this object source, string argName = null)
        {
            if (IsNull(source))
            {
                if (IsNull(argName))
                {
                    throw new ArgumentNullException();
                }
                else
                {
                    throw new ArgumentNullException(argName);
                }
            }
        }

        /// <summary>
        /// Null and empty input both raise ArgumentException, not ArgumentNullException, and
        /// argName appears only inside the message text.
        /// </summary>
        public static void ThrowOnNullOrEmpty(this string source, string argName = null)
        {
            if (String.IsNullOrEmpty(source))
            {
                if (IsNull(argName))
                {
                    throw new ArgumentException("Provided string can't be null or empty.");
                }
                else
                {
                    throw new ArgumentException("Provided string for " + argName + " can't be null or empty");
                }
            }
        }
    }
}
