using Domain.Interfaces;
using ManagedTDK.Interfaces;

namespace Data.Access
{
    /// <summary>
    /// The outcome of a toolkit call, as the domain layer reads it.
    /// </summary>
    public class OperationStatus : IOperationStatus
    {
        public OperationStatus(StatusBase status)
        {
            Category = status.Category;
            Code = status.Code;
            IsSuccess = status.IsSuccess;
            Message = status.Message;
        }

        public int Category { get; }
        public int Code { get; }
        public bool IsSuccess { get; }
        public string Message { get; }
    }
}
