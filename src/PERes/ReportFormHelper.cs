/* Gathers the data of the reports printed from the registration screen: the invoice's charges. */
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using VELRINIX.Infrastructure.Common.DataResult;
using VELRINIX.PEIS.ClientInfrastructure.Common.RestServices;
using VELRINIX.PEIS.DTO.BookingSystem.PE;

namespace VELRINIX.PEIS.PEClient.PERes
{
    public static class ReportFormHelper
    {
        /// <summary>发票数据：该体检编码的收费明细；没有明细时不成功</summary>
        public static async Task<JsonDataResult> PrintInvoice(RegisterInfoDTO registerInfoDto)
        {
            JsonDataResult result = await new RestRepository<JObject>().PostAsync("ChargeDetailed", "Search", new { Where = new { registerInfoDto.PECode } });
            if (result.Success && result.count == 0)
            {
                return new JsonDataResult { Success = false, Message = "没有收费明细" };
            }
            return result;
        }
    }
}
