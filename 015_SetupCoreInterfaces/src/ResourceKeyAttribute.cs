/*
 * Attaches a read-only resource key string, set in the constructor, to an enum field.
 */
using System;

namespace SetupCore.Interfaces
{
    [AttributeUsage(AttributeTargets.Field, Inherited = false)]
    public class ResourceKeyAttribute : Attribute
    {
        public ResourceKeyAttribute(string resourceKey)
        {
            this.ResourceKey = resourceKey;
        }

        public string ResourceKey { get; }

    }
}
