/*
 * Marks an enum field as a warning with an optional resource key. HasUserMessage is true only when
 * that key is neither null nor empty.
 */
using System;

namespace SetupCore.Interfaces
{
    [AttributeUsage(AttributeTargets.Field, Inherited = false)]
    public class WarningAttribute : Attribute
    {
        public WarningAttribute()
        {
            this.ResourceKey = null;
        }
        public WarningAttribute(string resourceKey)
        {
            this.ResourceKey = resourceKey;
        }

        public string ResourceKey { get; }

        public bool HasUserMessage => !string.IsNullOrEmpty(this.ResourceKey);

    }
}
