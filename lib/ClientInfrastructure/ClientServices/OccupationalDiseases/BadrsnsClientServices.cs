/*
 * Lists the hazard factors registered for one examination number. The number is sent as server
 * criteria and the reply is not rechecked here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VELRINIX.Infrastructure.Common.DataResult;
using VELRINIX.PEIS.ClientInfrastructure.Common.RestServices;

namespace VELRINIX.PEIS.ClientInfrastructure.ClientServices.OccupationalDiseases
{
    public class BadrsnsClientServices : ClientServicesBase<BadrsnsDTO>
    {
        public BadrsnsClientServices(IRestRepository<BadrsnsDTO> repository) : base(repository)
        {
        }

        /// <summary>某体检编号登记的职业病危害因素</summary>
        public Task<List<BadrsnsDTO>> GetTBadrsnsListAsync(string peCode) => Repository.SearchAsync(new { PECode = peCode });
    }
}
