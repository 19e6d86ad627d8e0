using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VELRINIX.Infrastructure.Common.DataResult;
using VELRINIX.PEIS.ClientInfrastructure.Common.RestServices;

namespace VELRINIX.PEIS.ClientInfrastructure.ClientServices.MedicalArchive
{
    public class MedicalArchiveClientServices : ClientServicesBase<MedicalArchiveDTO>
    {
        public MedicalArchiveClientServices(IRestRepository<MedicalArchiveDTO> repository) : base(repository)
        {
        }
    }
}
