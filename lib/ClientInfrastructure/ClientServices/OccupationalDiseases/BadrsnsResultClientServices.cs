using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VELRINIX.Infrastructure.Common.DataResult;
using VELRINIX.PEIS.ClientInfrastructure.Common.RestServices;

namespace VELRINIX.PEIS.ClientInfrastructure.ClientServices.OccupationalDiseases
{
    public class BadrsnsResultClientServices : ClientServicesBase<BadrsnsResultDTO>
    {
        public BadrsnsResultClientServices(IRestRepository<BadrsnsResultDTO> repository) : base(repository)
        {
        }
    }
}
