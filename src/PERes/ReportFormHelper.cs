/*
 * Gathers the data of the printed reports: the invoice's charges (registration screen) and the
 * examination report of one PE code (group report screen).
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using VELRINIX.Infrastructure.Common.DataResult;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.PE;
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

        /// <summary>体检报告数据：该体检编号的登记、项目与小结；没有该登记时不成功</summary>
        public static async Task<JsonDataResult> PrintReport(string peCode)
        {
            JsonDataResult registers = await new RestRepository<JObject>().PostAsync("RegisterInfo", "Search", new { Where = new { PECode = peCode } });
            JObject register = registers.DataAs<List<JObject>>()?.FirstOrDefault(r => (string)r["PECode"] == peCode);
            if (register == null)
            {
                return new JsonDataResult { Success = false, Message = "没有该体检编号的登记" };
            }
            var projects = await ProjectCodeClientServices.GetProjectInformationList(peCode);
            var summaries = (await MedicalSummaryClientServices.GetMedicalSummaryList(peCode)).Where(s => s.PECode == peCode).ToList();
            return new JsonDataResult { Success = true, Data = new { Register = register, Projects = projects, Summaries = summaries } };
        }
    }
}
