/*
 * A server answer with its data read as the record type the caller edits (Data is null when the
 * answer failed or carried no record).
 */
namespace VELRINIX.Infrastructure.Common.DataResult
{
    public static class OperationResult
    {
        /// <summary>The answer's data read as a MedicalArchiveDTO.</summary>
        public static OperationResult<VELRINIX.PEIS.DTO.MedicalArchiveDTO> For<T>(T answer) where T : JsonDataResult =>
            new OperationResult<VELRINIX.PEIS.DTO.MedicalArchiveDTO> { Data = answer != null && answer.success ? answer.DataAs<VELRINIX.PEIS.DTO.MedicalArchiveDTO>() : null };
    }

    public class OperationResult<TData> where TData : class
    {
        public TData Data { get; set; }
    }
}
