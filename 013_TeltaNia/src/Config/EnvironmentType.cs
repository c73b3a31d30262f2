/*
 * Three environment kinds; members take the values 0, 1 and 2 in declaration order.
 */
namespace TeltaNia.Config
{
    internal enum EnvironmentType
    {
        Production,
        Development,
        Local
    }
}
