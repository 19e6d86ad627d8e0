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
    }
}
