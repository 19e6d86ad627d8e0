using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VELRINIX.Infrastructure.Common.DataResult;
using VELRINIX.PEIS.ClientInfrastructure.Common.RestServices;

namespace VELRINIX.PEIS.ClientInfrastructure.ClientServices.Dict
{
    public class PersonalHistoryDictionariesClientServices : ClientServicesBase<PersonalHistoryDictionariesDTO>
    {
        public PersonalHistoryDictionariesClientServices(IRestRepository<PersonalHistoryDictionariesDTO> repository) : base(repository)
        {
        }

        public Task<List<PersonalHistoryDictionariesDTO>> GetListAsync() => Repository.SearchAsync(null);
    }
}
