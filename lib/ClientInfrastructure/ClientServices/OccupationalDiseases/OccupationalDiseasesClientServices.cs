/*
 * Client service of the occupational-disease physician visits: the registrations searched by the
 * visit form, one registration's full record, and the revoking of a work or past history record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using VELRINIX.PEIS.ClientInfrastructure.Common.RestServices;
using VELRINIX.PEIS.DTO;

namespace VELRINIX.PEIS.ClientInfrastructure.ClientServices.OccupationalDiseases
{
    /// <summary>职业病问诊</summary>
    public class OccupationalDiseasesClientServices : ClientServicesBase<RegisterInfoDTO>
    {
        /// <summary>
        /// The repository is of RegisterInfoDTO. Searches read rows back as RegisterInfoSearchDTO
        /// through ListAsync, while single look-ups use WhereAsync.
        /// </summary>
        public OccupationalDiseasesClientServices(IRestRepository<RegisterInfoDTO> repository) : base(repository)
        {
        }

        /// <summary>按问诊查询条件中已填的字段查登记（PENumber 为体检编号）</summary>
        public Task<List<RegisterInfoSearchDTO>> GetRegisterInfoSearchAsync(OccupationalDiseasesRequest request)
        {
            // SetFields drops every unset field, so empty strings and null dates never reach the
            // server as filters.
            var where = SetFields(request);
            // The two dates become a lower and an upper bound under the field name RegsiterDate.
            // An unset date gives a bound with a null value.
            var from = new JObject { ["RegsiterDate"] = where["BeginDate"] };
            var to = new JObject { ["RegsiterDate"] = where["EndDate"] };
            where["PECode"] = where["PENumber"];
            where["IdNumber"] = where["IDCard"];
            // Removal comes after the copies above, so the form's names go only once their values
            // sit under PECode and IdNumber. With PENumber "ZY01" and an empty Name, the Where
            // ends with PECode "ZY01" and no Name.
            foreach (var name in new[] { "PENumber", "IDCard", "BeginDate", "EndDate" })
            {
                where.Remove(name);
            }
            return ListAsync<RegisterInfoSearchDTO>("Search", new { Where = where, From = from, To = to });
        }

        /// <summary>查询行对应的登记</summary>
        public Task<RegisterInfoDTO> GetOccupationalDiseasesRegisterInfoRecordAsync(RegisterInfoSearchDTO row) =>
            GetOccupationalDiseasesRegisterInfoRegisterInfoRecordAsync(row?.PECode);

        /// <summary>体检编号对应的登记（PatientRegister、Person 取自其体检编号与证件号），没有时为 null</summary>
        public async Task<RegisterInfoDTO> GetOccupationalDiseasesRegisterInfoRegisterInfoRecordAsync(object peNumber)
        {
            // The number may arrive as any object. A null or empty text skips the server call and
            // returns null.
            string peCode = peNumber?.ToString();
            // The code goes to the server as criteria and is rechecked here; only the first match
            // is kept.
            var register = string.IsNullOrEmpty(peCode) ? null : (await WhereAsync(r => r.PECode == peCode, new { PECode = peCode })).FirstOrDefault();
            if (register != null)
            {
                // Missing sub-records are filled in so callers can read PatientRegister and Person
                // without null checks. Sub-records that already exist are left as they are.
                register.PatientRegister ??= new RegisterInfoDTO { PECode = register.PECode };
                register.Person ??= new MedicalRegisterDTO { PID = register.IdNumber, Name = register.Name, Age = register.Age };
            }
            return register;
        }

        /// <summary>撤销一条职业史或既往史（记录的 Id 在 FixesToClearText 中）</summary>
        public async Task<RevokeResult> EditOccupationalDiseasesWorkHistoryRecordRevokeAsync<T>(T record) where T : class
        {
            // The Id is read from the record's FixesToClearText property through a JSON copy, so
            // any class with that property works.
            var id = (string)JObject.FromObject(record)["FixesToClearText"];
            // The revoke goes to the OccupationalDiseases resource and names T's resource, so this
            // one method serves work history and past history alike.
            var result = await Repository.PostAsync("OccupationalDiseases", "Revoke", new { Resource = RestRepository<T>.ResourceOf(typeof(T)), Id = id });
            return new RevokeResult { Success = result.success, ErrorMessage = result.success ? null : result.msg };
        }
    }

    /// <summary>问诊查询条件</summary>
    public class OccupationalDiseasesRequest
    {
        /// <summary>体检编号</summary>
        public string PENumber { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Sent to the server as IdNumber.
        /// </summary>
        public string IDCard { get; set; }

        /// <summary>登记日期起</summary>
        public DateTime? BeginDate { get; set; }

        /// <summary>登记日期止</summary>
        public DateTime? EndDate { get; set; }
    }

    /// <summary>撤销结果</summary>
    public class RevokeResult
    {
        public bool Success { get; set; }

        public string ErrorMessage { get; set; }
    }
}
