/*
 * Reads every personal-history dictionary entry, either in the order the server returns them or
 * sorted by SortCode for the occupational-disease visit.
 */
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

        /// <summary>
        /// Passes no criteria and keeps the server's order. The sorted variant uses OrderBy, which
        /// is stable, so entries with equal SortCode keep this order.
        /// </summary>
        public Task<List<PersonalHistoryDictionariesDTO>> GetListAsync() => Repository.SearchAsync(null);

        /// <summary>职业病问诊的个人史字典（按 SortCode 排序）</summary>
        public async Task<List<PersonalHistoryDictionariesDTO>> GetCodeDictForOccupationaLDiseaseAsync() =>
            (await Repository.SearchAsync(null)).OrderBy(d => d.SortCode).ToList();
    }
}
