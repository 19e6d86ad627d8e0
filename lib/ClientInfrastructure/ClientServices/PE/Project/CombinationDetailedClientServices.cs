/*
 * Client service of the combination details (resource CombinationDetailed): which project items
 * a combination (package) holds.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using VELRINIX.PEIS.ClientInfrastructure.Common.RestServices;
using VELRINIX.PEIS.DTO;

namespace VELRINIX.PEIS.ClientInfrastructure.ClientServices.PE.Project
{
    /// <summary>组合明细</summary>
    public class CombinationDetailedClientServices : ClientServicesBase<CombinationDetailedDTO>
    {
        public CombinationDetailedClientServices(IRestRepository<CombinationDetailedDTO> repository) : base(repository)
        {
        }

        public Task<List<CombinationDetailedDTO>> GetEntities(Func<CombinationDetailedDTO, bool> predicate) => WhereAsync(predicate);
    }
}
