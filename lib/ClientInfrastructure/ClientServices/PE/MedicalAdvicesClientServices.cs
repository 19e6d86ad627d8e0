using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VELRINIX.Infrastructure.Common.DataResult;
using VELRINIX.PEIS.ClientInfrastructure.Common.RestServices;

namespace VELRINIX.PEIS.ClientInfrastructure.ClientServices.PE
{
    public class MedicalAdvicesClientServices : ClientServicesBase<MedicalAdviceDTO>
    {
        public MedicalAdvicesClientServices(IRestRepository<MedicalAdviceDTO> repository) : base(repository)
        {
        }

        public Task<List<MedicalAdviceDTO>> GetAll() => Repository.SearchAsync(null);

        /// <summary>Every advice, for the static callers that have no injected service.</summary>
        public static Task<List<MedicalAdviceDTO>> GetMedicalAdvicesList() => NewRepository().SearchAsync(null);

        /// <summary>The advices matching the filled fields of the record; by a TJBH, that examination's advices only.</summary>
        public Task<List<MedicalAdviceDTO>> Query(MedicalAdviceDTO dto) =>
            WhereAsync(a => string.IsNullOrEmpty(dto?.TJBH) || a.TJBH == dto.TJBH, SetFields(dto));

        /// <summary>The advices of one department, by the department code stored with each advice.</summary>
        public Task<List<MedicalAdviceDTO>> GetByDeptCode(string deptCode) => Repository.SearchAsync(new { DeptCode = deptCode });
    }
}
