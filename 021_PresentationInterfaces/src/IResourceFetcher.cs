/*
 * Returns localized text for a resource key or for an enum value.
 */
using System;

namespace Presentation.Interfaces
{
    public interface IResourceFetcher
    {
        string Fetch(string key);
        string GetEnumString(Enum value);
    }
}
