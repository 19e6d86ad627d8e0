using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VELRINIX.Infrastructure.Common.DataResult;
using VELRINIX.PEIS.ClientInfrastructure.Common.RestServices;

namespace VELRINIX.PEIS.ClientInfrastructure.ClientServices.PE
{
    public class MedicalSummaryClientServices : ClientServicesBase<MedicalSummaryDTO>
    {
        public MedicalSummaryClientServices(IRestRepository<MedicalSummaryDTO> repository) : base(repository)
        {
        }

        /// <summary>The summaries (examined items) of one examination code.</summary>
        public static Task<List<MedicalSummaryDTO>> GetMedicalSummaryList(string peCode) =>
            NewRepository().SearchAsync(new { PECode = peCode });

        /// <summary>
        /// The summaries of the record's examination, by its examination code(s) (PECode / TJBH)
        /// alone; none for a record without a code.
        /// </summary>
        public async Task<List<MedicalSummaryDTO>> QueryListMedicalDiagnosis(MedicalSummaryDTO dto)
        {
            var codes = SetFields(new { dto?.PECode, dto?.TJBH });
            return !codes.HasValues ? new List<MedicalSummaryDTO>() : await WhereAsync(s =>
                (string.IsNullOrEmpty(dto.PECode) || s.PECode == dto.PECode) && (string.IsNullOrEmpty(dto.TJBH) || s.TJBH == dto.TJBH), codes);
        }

        /// <summary>Saves an abandoned (IsMedical cleared) summary back to the server.</summary>
        public Task<JsonDataResult> SaveAbandonedSummary(MedicalSummaryDTO dto) => Repository.SaveAsync(dto);

        /// <summary>Every project result of one examination code: its result rows (MedicalRecordDetail).</summary>
        public async Task<List<AllProjectresultsDTO>> GetAllProjectresults(string peCode) =>
            (await ListAsync<AllProjectresultsDTO>("MedicalRecordDetail", "Search", new { Where = new { PECode = peCode } })).Where(r => r.PECode == peCode).ToList();
    }
}
