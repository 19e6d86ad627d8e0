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

        /// <summary>第一个满足条件的档案（无则 null）</summary>
        public async Task<MedicalArchiveDTO> GetCondtionAsync(Func<MedicalArchiveDTO, bool> predicate) =>
            (await WhereAsync(predicate)).FirstOrDefault();
    }
}
