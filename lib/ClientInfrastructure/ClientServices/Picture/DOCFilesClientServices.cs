/*
 * Fetches a single stored document-file record by its id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VELRINIX.Infrastructure.Common.DataResult;
using VELRINIX.PEIS.ClientInfrastructure.Common.RestServices;

namespace VELRINIX.PEIS.ClientInfrastructure.ClientServices.Picture
{
    public class DOCFilesClientServices : ClientServicesBase<DOCFilesDTO>
    {
        public DOCFilesClientServices(IRestRepository<DOCFilesDTO> repository) : base(repository)
        {
        }

        /// <summary>
        /// GetAsync posts the id to this resource's Get action and yields null when the server
        /// reports failure.
        /// </summary>
        public Task<DOCFilesDTO> GetDOCFiles(string id) => Repository.GetAsync(id);
    }
}
