/*
 * Client service of the code dictionary (resource PECodeDict): every entry carries its dictionary
 * (DictType), its code and name, and its place in a tree (UpDictCode / PID). Hazard factors, work
 * history fields and diagnosis types all live here.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VELRINIX.PEIS.ClientInfrastructure.Common.RestServices;
using VELRINIX.PEIS.DTO;

namespace VELRINIX.PEIS.ClientInfrastructure.ClientServices.Dict
{
    /// <summary>字典</summary>
    public class PECodeDictClientServices : ClientServicesBase<PECodeDictDTO>
    {
        public PECodeDictClientServices(IRestRepository<PECodeDictDTO> repository) : base(repository)
        {
        }

        /// <summary>全部字典项</summary>
        public Task<List<PECodeDictDTO>> GetAll() => Repository.SearchAsync(null);

        /// <summary>全部字典项</summary>
        public Task<List<PECodeDictDTO>> GetListAsync() => GetAll();

        /// <summary>某一字典（DictType）的项</summary>
        public Task<List<PECodeDictDTO>> GetPECodeDictClientListAsync(string dictType) => WhereAsync(d => d.DictType == dictType, new { DictType = dictType });

        /// <summary>某一字典的项，或某一上级（PID）之下的项</summary>
        public Task<List<PECodeDictDTO>> GetPECodeDictDto(string code) => WhereAsync(d => d.DictType == code || d.PID == code);

        /// <summary>某一科室（departmentId）在某一字典下的诊断书签项</summary>
        public Task<List<PECodeDictDTO>> GetTestDiagnosisBookMarkAsync(int departmentId, string dictType) =>
            WhereAsync(d => d.DictType == dictType, new { DepartmentId = departmentId, DictType = dictType });

        /// <summary>几个字典（按 DictCode 或 DictType）的项</summary>
        public static async Task<List<PECodeDictDTO>> GetDictByCodes(List<string> codes) =>
            (await NewRepository().SearchAsync(null)).Where(d => codes.Contains(d.DictCode) || codes.Contains(d.DictType)).ToList();
    }
}
