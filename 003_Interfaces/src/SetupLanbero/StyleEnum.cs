/*
 * Two visual styles with fixed values: Default is 0, HighContrast is 1.
 */
namespace SetupLanbero
{
    public enum StyleEnum
    {
        Default = 0,
        HighContrast = 1
    }
}
