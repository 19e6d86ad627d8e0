/*
 * Reads medical archives by a caller's predicate, by examination number or by ID number, and saves
 * one or several archives as Result values. Look-ups send their key as server criteria and recheck
 * it here. An empty ID number returns null or an empty list without calling the server.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VELRINIX.Infrastructure.Common.DataResult;
using VELRINIX.PEIS.ClientInfrastructure.Common.RestServices;

namespace VELRINIX.PEIS.ClientInfrastructure.ClientServices.MedicalArchive
{
    /// <summary>
    /// GetCondtionAsync passes no criteria, so every archive is fetched and the predicate is
    /// applied on the client.
    /// </summary>
    public class MedicalArchiveClientServices : ClientServicesBase<MedicalArchiveDTO>
    {
        public MedicalArchiveClientServices(IRestRepository<MedicalArchiveDTO> repository) : base(repository)
        {
        }

        /// <summary>第一个满足条件的档案（无则 null）</summary>
        public async Task<MedicalArchiveDTO> GetCondtionAsync(Func<MedicalArchiveDTO, bool> predicate) =>
            (await WhereAsync(predicate)).FirstOrDefault();

        /// <summary>某体检编号的档案（无则 null）</summary>
        public async Task<MedicalArchiveDTO> GetMedicalArchiveByPECodeAsync(string peCode) =>
            (await WhereAsync(a => a.MedicalNo == peCode, new { MedicalNo = peCode })).FirstOrDefault();

        /// <summary>某人（身份证号）的职业病档案（无则 null）</summary>
        public async Task<MedicalArchiveDTO> GetOccupationalDiseasesMedicalArchiveAsync(string pid) =>
            string.IsNullOrEmpty(pid) ? null : (await WhereAsync(a => a.PID == pid, new { PID = pid })).FirstOrDefault();

        /// <summary>某人（身份证号）的全部档案</summary>
        public async Task<List<MedicalArchiveDTO>> GetMedicalArchiveListAsync(string pid) =>
            string.IsNullOrEmpty(pid) ? new List<MedicalArchiveDTO>() : await WhereAsync(a => a.PID == pid, new { PID = pid });

        /// <summary>保存带检查类型的档案；成功时 Data 为保存后的档案</summary>
        public async Task<Result> UpdateMedicalArchiveAsync(OperationResult<MedicalArchiveDTO> archive)
        {
            // Only archive.Data is sent; the rest of the operation result stays on the client.
            var result = Result.From(await Repository.SaveAsync(archive.Data));
            // The raw reply data is wrapped in a JsonDataResult only to reuse DataAs, which turns
            // it into a MedicalArchiveDTO. On failure, Data is set to null.
            result.Data = result.Success ? new JsonDataResult { data = result.Data }.DataAs<MedicalArchiveDTO>() : null;
            return result;
        }

        /// <summary>保存几份档案</summary>
        public async Task<Result> UpdatePhysicianVisitsDtoAsync(List<MedicalArchiveDTO> archives) =>
            Result.From(await Repository.SaveAsync(archives));
    }
}
