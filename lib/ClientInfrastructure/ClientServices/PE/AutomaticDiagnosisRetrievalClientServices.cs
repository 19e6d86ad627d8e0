/*
 * Lists every automatic diagnosis retrieval rule, passing no criteria to the server.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VELRINIX.Infrastructure.Common.DataResult;
using VELRINIX.PEIS.ClientInfrastructure.Common.RestServices;

namespace VELRINIX.PEIS.ClientInfrastructure.ClientServices.PE
{
    public class AutomaticDiagnosisRetrievalClientServices : ClientServicesBase<AutomaticDiagnosisRetrievalDTO>
    {
        public AutomaticDiagnosisRetrievalClientServices(IRestRepository<AutomaticDiagnosisRetrievalDTO> repository) : base(repository)
        {
        }

        /// <summary>
        /// The list is whatever the server returns, in its order, with no filtering here.
        /// </summary>
        public Task<List<AutomaticDiagnosisRetrievalDTO>> GetList() => Repository.SearchAsync(null);
    }
}
