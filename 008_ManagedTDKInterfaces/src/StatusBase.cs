/*
 * Abstract result of an operation: category, code, message and success flag, with equality based
 * on category and code only.
 */
using System;

namespace ManagedTDK.Interfaces
{
    public abstract class StatusBase
    {
        public abstract int Category { get; }
        public abstract int Code { get; }
        public abstract string Message { get; }
        public abstract bool IsSuccess { get; }

        public virtual void Dispose()
        {
        }

        public override bool Equals(object obj)
        {
            if (!(obj is StatusBase))
                return false;

            StatusBase status = (StatusBase)obj;

            if (status.Category.Equals(this.Category))
                return status.Code.Equals(this.Code);
            else
                return false;
        }
        public override int GetHashCode()
        {
            // OR gives equal statuses the same hash, but different statuses can collide: Category
            // 1 with Code 2 and Category 3 with Code 0 both hash to 3.
            return (Category | Code).GetHashCode();
        }
    }
}
