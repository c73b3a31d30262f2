/*
 * Health scan feature carrying Health and Life scores; both start at NotApplicable (-1), so an
 * unset score can be told apart from 0.
 */
namespace ManagedTDK.Interfaces
{
    public abstract class HealthScanBase : FeatureBase
    {
        public const int NotApplicable = -1;

        int health = NotApplicable;
        int life = NotApplicable;

        public int Health
        {
            get { return health; }
            set { health = value; }
        }

        public int Life
        {
            get { return life; }
            set { life = value; }
        }
    }
}
