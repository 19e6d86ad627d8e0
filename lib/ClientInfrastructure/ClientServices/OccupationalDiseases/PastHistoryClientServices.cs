/*
 * Reads the past-history records of one examination number and stores new or changed ones. Each
 * save is reported as a HistorySaveResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VELRINIX.Infrastructure.Common.DataResult;
using VELRINIX.PEIS.ClientInfrastructure.Common.RestServices;

namespace VELRINIX.PEIS.ClientInfrastructure.ClientServices.OccupationalDiseases
{
    public class PastHistoryClientServices : ClientServicesBase<PastHistoryRecordDTO>
    {
        /// <summary>
        /// Add and Update make the same save call and differ only in name. IsRevoked is sent only
        /// as a server criterion; the check here rechecks PECode alone.
        /// </summary>
        public PastHistoryClientServices(IRestRepository<PastHistoryRecordDTO> repository) : base(repository)
        {
        }

        /// <summary>按体检编号取既往史记录，已撤销的不取（无记录时为空列表）</summary>
        public Task<List<PastHistoryRecordDTO>> GetOccupationalDiseasesPastHistoryRecordAsync(string peCode) => WhereAsync(r => r.PECode == peCode, new { PECode = peCode, IsRevoked = false });

        /// <summary>新增一条既往史</summary>
        public async Task<HistorySaveResult> Add(PastHistoryRecordDTO record) => HistorySaveResult.From(await Repository.SaveAsync(record));

        /// <summary>修改一条既往史</summary>
        public async Task<HistorySaveResult> Update(PastHistoryRecordDTO record) => HistorySaveResult.From(await Repository.SaveAsync(record));
    }
}
