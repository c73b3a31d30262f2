using System;

namespace Interfaces.DowngradeGuard
{
    // Placeholder enum for downgrade features, we don't use any at the moment.
    [Flags]
#pragma warning disable CA1069 // Enums values should not be duplicated

    public enum DowngradeRequiredFeatures
    {
        /// <summary>
        /// None is zero, so a flags value with no bits set equals None.
        /// </summary>
        None = 0
    }
#pragma warning restore CA1069 // Enums values should not be duplicated
}
