/*
 * Lists the automatic diagnosis statistics, either all of them or only those attached to one
 * retrieval rule.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VELRINIX.Infrastructure.Common.DataResult;
using VELRINIX.PEIS.ClientInfrastructure.Common.RestServices;

namespace VELRINIX.PEIS.ClientInfrastructure.ClientServices.PE
{
    public class AutomaticDiagnosisStatisticsClientServices : ClientServicesBase<AutomaticDiagnosisStatisticsDTO>
    {
        public AutomaticDiagnosisStatisticsClientServices(IRestRepository<AutomaticDiagnosisStatisticsDTO> repository) : base(repository)
        {
        }

        /// <summary>
        /// Query sends the rule's Id as criteria and rechecks RetrievalId here. The rule must not
        /// be null, since its Id is read before any call.
        /// </summary>
        public Task<List<AutomaticDiagnosisStatisticsDTO>> GetAutomaticDiagnosisStatisticsList() => Repository.SearchAsync(null);

        /// <summary>The diagnoses attached to one retrieval rule.</summary>
        public Task<List<AutomaticDiagnosisStatisticsDTO>> Query(AutomaticDiagnosisRetrievalDTO rule) =>
            WhereAsync(d => d.RetrievalId == rule.Id, new { RetrievalId = rule.Id });
    }
}
