/*
 * Outcome of one client-service operation: success, the error text when it failed, and its data.
 */
namespace VELRINIX.Infrastructure.Common.DataResult
{
    public class Result
    {
        public bool Success { get; set; }

        public string ErrorMessage { get; set; }

        public object Data { get; set; }

        /// <summary>The outcome of a server answer.</summary>
        public static Result From(JsonDataResult answer) =>
            new Result { Success = answer != null && answer.success, ErrorMessage = answer?.success == true ? null : answer?.msg, Data = answer?.data };
    }
}
