/*
 * Client services of the registrations as search rows (RegisterInfoSearchDTO read from the
 * RegisterInfo resource): a query by a SQL-like condition text, a look-up by examination number,
 * the projects of one examination, a search by a filled-in criteria record and the team
 * window's search by named parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VELRINIX.PEIS.ClientInfrastructure.Common.RestServices;
using VELRINIX.PEIS.DTO;

namespace VELRINIX.PEIS.ClientInfrastructure.ClientServices.PE
{
    /// <summary>体检登记查询</summary>
    public class GeneralMedicalExaminationContentClientServices : ClientServicesBase<RegisterInfoSearchDTO>
    {
        public GeneralMedicalExaminationContentClientServices(IRestRepository<RegisterInfoSearchDTO> repository) : base(repository)
        {
        }

        /// <summary>
        /// 按条件文本查登记，如 "RealityDate>='2024-01-01' AND PECode LIKE 'ZY%'"：服务端解析其中的
        /// 比较（=、&gt;=、&lt;=、&gt;、&lt;、LIKE），SELECT … WHERE 前缀可有可无。
        /// </summary>
        public Task<List<RegisterInfoSearchDTO>> GetAllRegisterInfoAsync(string condition) =>
            ListAsync<RegisterInfoSearchDTO>("RegisterInfo", "Query", new { Condition = condition });

        /// <summary>某体检编号的登记</summary>
        public async Task<RegisterInfoSearchDTO> GetPERegisterInfoAsync(string peCode) =>
            (await ListAsync<RegisterInfoSearchDTO>("RegisterInfo", "Search", new { Where = new { PECode = peCode } })).FirstOrDefault(r => r.PECode == peCode);

        /// <summary>某体检编号所做的项目（各科室的项目）</summary>
        public async Task<List<TJProjectCodeDTO>> GetPEDepartmentsAsync(string peCode) =>
            (await ListAsync<TJProjectCodeDTO>("TJProjectCode", "Search", new { Where = new { PECode = peCode } })).Where(p => p.PECode == peCode && p.DelFlag != "1").ToList();
    }

    /// <summary>团体登记查询（按参数名查）</summary>
    public class TeamClientServices : ClientServicesBase<RegisterInfoSearchDTO>
    {
        public TeamClientServices(IRestRepository<RegisterInfoSearchDTO> repository) : base(repository)
        {
        }

        /// <summary>
        /// 参数名即登记字段名，空值不参与；BeginDate/EndDate 限定登记日期（RegsiterDate）。
        /// </summary>
        public Task<List<RegisterInfoSearchDTO>> SearchFindListAsync(Dictionary<string, string> parameters)
        {
            // Unset numbers, flags and dates arrive as their defaults' text; they filter nothing.
            var where = parameters.Where(p => p.Key != "BeginDate" && p.Key != "EndDate" && p.Value != "0" && p.Value != "False"
                && !(DateTime.TryParse(p.Value, out var date) && date == DateTime.MinValue)).ToDictionary(p => p.Key, p => p.Value);
            parameters.TryGetValue("BeginDate", out var begin);
            parameters.TryGetValue("EndDate", out var end);
            return ListAsync<RegisterInfoSearchDTO>("RegisterInfo", "Search", new { Where = where, From = new { RegsiterDate = begin }, To = new { RegsiterDate = end } });
        }
    }

    /// <summary>体检登记（按登记编号取）</summary>
    public class RegisterInfoClientServices : ClientServicesBase<RegisterInfoDTO>
    {
        public RegisterInfoClientServices(IRestRepository<RegisterInfoDTO> repository) : base(repository)
        {
        }

        /// <summary>体检编号（数字）对应的登记</summary>
        public async Task<RegisterInfoDTO> GetRegisterInfo(long peCode) =>
            (await WhereAsync(r => r.PECode == peCode.ToString(), new { PECode = peCode.ToString() })).FirstOrDefault();
    }

    /// <summary>体检（职业病）查询的静态入口</summary>
    public static class PEClientService
    {
        /// <summary>按登记记录中已填的字段查登记</summary>
        public static async Task<List<RegisterInfoSearchDTO>> GetOccupationalDiseaseSearch(RegisterInfoDTO criteria)
        {
            var result = await new RestRepository<RegisterInfoDTO>().PostAsync("Search", new { Where = ClientServicesBase<RegisterInfoDTO>.SetFields(criteria) });
            return (result.success ? result.DataAs<List<RegisterInfoSearchDTO>>() : null) ?? new List<RegisterInfoSearchDTO>();
        }
    }
}
