/*
 * Operation outcome with a success flag, numeric category and code, and a message.
 */
namespace Domain.Interfaces
{
    public interface IOperationStatus
    {
        int Category { get; }
        int Code { get; }
        bool IsSuccess { get; }
        string Message { get; }
    }
}
