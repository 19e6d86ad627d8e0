/*
 * Client services of the reports: the report definitions for some examination numbers
 * (resource SysReport) and the report information list (resource ReportInformation).
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VELRINIX.PEIS.ClientInfrastructure.Common.RestServices;
using VELRINIX.PEIS.DTO;

namespace VELRINIX.PEIS.ClientInfrastructure.ClientServices.System
{
    /// <summary>报表</summary>
    public class SysReportClientServices : ClientServicesBase<SysReportDTO>
    {
        public SysReportClientServices(IRestRepository<SysReportDTO> repository) : base(repository)
        {
        }

        /// <summary>
        /// 查询模型的 QueryPECodeList（逗号分隔的体检编号）对应的报表：各编号自己的报表，以及不属某一
        /// 编号的通用报表。
        /// </summary>
        public static Task<List<SysReportDTO>> GetSysReportBy(object queryModel)
        {
            // Reads QueryPECodeList by reflection, so any object with such a string property
            // works. A null model, a missing property or a non-string value all give null here.
            string codes = queryModel?.GetType().GetProperty("QueryPECodeList")?.GetValue(queryModel) as string;
            // Splits on commas, trims each part and drops empty ones. For example, the text a, ,b
            // yields the two codes a and b.
            var peCodes = (codes ?? string.Empty).Split(',').Select(c => c.Trim()).Where(c => c.Length > 0).ToList();
            // With no codes the criteria are null, so the Search carries no Where filter and
            // returns every report. Otherwise the list of codes is sent as PECode.
            return NewRepository().SearchAsync(peCodes.Count == 0 ? null : new { PECode = peCodes });
        }
    }

    /// <summary>报告信息</summary>
    public class ReportInformationClientServices : ClientServicesBase<ReportInformationDTO>
    {
        /// <summary>
        /// Its static method uses a repository from NewRepository rather than this injected one.
        /// </summary>
        public ReportInformationClientServices(IRestRepository<ReportInformationDTO> repository) : base(repository)
        {
        }

        /// <summary>全部报告信息（无注入实例时）</summary>
        public static Task<List<ReportInformationDTO>> GetReportInformationList() => NewRepository().SearchAsync(null);
    }
}
