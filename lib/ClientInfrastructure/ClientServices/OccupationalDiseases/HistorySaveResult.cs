/*
 * Outcome of saving one work-history or past-history record: ResultCode 0 when stored, -1 when
 * the server refused it (ResultMessage then says why).
 */
using VELRINIX.Infrastructure.Common.DataResult;

namespace VELRINIX.PEIS.ClientInfrastructure.ClientServices.OccupationalDiseases
{
    public class HistorySaveResult
    {
        public int ResultCode { get; set; }

        public string ResultMessage { get; set; }

        public static HistorySaveResult From(JsonDataResult answer) =>
            new HistorySaveResult { ResultCode = answer != null && answer.success ? 0 : -1, ResultMessage = answer?.msg };
    }
}
