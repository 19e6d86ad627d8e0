using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VELRINIX.Infrastructure.Common.DataResult;
using VELRINIX.PEIS.ClientInfrastructure.Common.RestServices;

namespace VELRINIX.PEIS.ClientInfrastructure.ClientServices.OccupationalDiseases
{
    public class WorkHistoryClientServices : ClientServicesBase<WorkHistoryRecordDTO>
    {
        public WorkHistoryClientServices(IRestRepository<WorkHistoryRecordDTO> repository) : base(repository)
        {
        }

        /// <summary>按体检编号取职业史记录（无记录时为空列表）</summary>
        public Task<List<WorkHistoryRecordDTO>> GetOccupationalDiseasesWorkHistoryRecordAsync(string peCode) => WhereAsync(r => r.PECode == peCode, new { PECode = peCode });
    }
}
