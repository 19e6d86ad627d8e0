using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VELRINIX.Infrastructure.Common.DataResult;
using VELRINIX.PEIS.ClientInfrastructure.Common.RestServices;

namespace VELRINIX.PEIS.ClientInfrastructure.ClientServices.Picture
{
    public class DOCFilesRelaClientServices : ClientServicesBase<DOCFilesRelaDTO>
    {
        public DOCFilesRelaClientServices(IRestRepository<DOCFilesRelaDTO> repository) : base(repository)
        {
        }

        /// <summary>The file relations of one examination code (the code itself, not a part of it).</summary>
        public Task<List<DOCFilesRelaDTO>> GetDOCFilesRelaList(string peCode) => WhereAsync(r => r.PECode == peCode, new { PECode = peCode });
    }
}
