/*
 * Client service of the examination registrations (one record per person and examination,
 * resource RegisterInfo): look-ups by examination number (PECode, which summaries and result
 * rows carry as TJBH), medical number or the person's ID (PID, e.g. read from an ID card).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VELRINIX.PEIS.ClientInfrastructure.Common.RestServices;
using VELRINIX.PEIS.DTO;

namespace VELRINIX.PEIS.ClientInfrastructure.ClientServices.Register
{
    /// <summary>体检登记</summary>
    public class PatientRegisterClientServices : ClientServicesBase<RegisterInfoDTO>
    {
        public PatientRegisterClientServices(IRestRepository<RegisterInfoDTO> repository) : base(repository)
        {
        }

        /// <summary>The registrations whose field equals the value exactly, read as TItem.</summary>
        private async Task<List<TItem>> FindAsync<TItem>(string field, string value)
        {
            if (string.IsNullOrEmpty(value)) return new List<TItem>();
            var found = await ListAsync<Newtonsoft.Json.Linq.JObject>("Search", new { Where = new Dictionary<string, string> { [field] = value } });
            return found.Where(r => (string)r[field] == value).Select(r => r.ToObject<TItem>()).ToList();
        }

        /// <summary>按体检编号取登记信息</summary>
        public async Task<RegisterInfoDTO> GetPatientRegisterInfoByPECodeAsync(string peCode) => (await FindAsync<RegisterInfoDTO>("PECode", peCode)).FirstOrDefault();

        /// <summary>按登记编号（IdRegisterInfo）取登记信息</summary>
        public async Task<RegisterInfoDTO> GetRegisterInfoAsync(string idRegisterInfo) => (await FindAsync<RegisterInfoDTO>("IdRegisterInfo", idRegisterInfo)).FirstOrDefault();

        /// <summary>按体检号（小结等的 TJBH，即登记的 PECode）取登记信息</summary>
        public Task<RegisterInfoDTO> QueryEntityRegisterInfo(string tjbh) => GetPatientRegisterInfoByPECodeAsync(tjbh);

        /// <summary>按体检编号取登记信息（无注入实例时）</summary>
        public static Task<RegisterInfoDTO> QueryRegisterInfoRecord(string peCode) => new PatientRegisterClientServices(NewRepository()).GetPatientRegisterInfoByPECodeAsync(peCode);

        /// <summary>第一个满足条件的登记人员</summary>
        public async Task<MedicalRegisterDTO> GetCondtionAsync(Func<MedicalRegisterDTO, bool> predicate) =>
            (await ListAsync<MedicalRegisterDTO>("Search", new { Where = (object)null })).FirstOrDefault(predicate);

        /// <summary>按身份证号（PID，登记中为 IdNumber）查登记人员</summary>
        public async Task<PatientRegisterQueryResponse> QueryPatientDtoByPidAsync(PatientRegisterQueryRequest request) =>
            new PatientRegisterQueryResponse { entities = await FindAsync<MedicalRegisterDTO>("IdNumber", request?.PID) };
    }

    /// <summary>登记人员查询条件</summary>
    public class PatientRegisterQueryRequest
    {
        public string PID { get; set; }
    }

    /// <summary>登记人员查询结果</summary>
    public class PatientRegisterQueryResponse
    {
        public List<MedicalRegisterDTO> entities { get; set; } = new List<MedicalRegisterDTO>();
    }
}
