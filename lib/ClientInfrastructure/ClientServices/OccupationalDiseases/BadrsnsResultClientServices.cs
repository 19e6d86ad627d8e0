/*
 * Reads the occupational-disease conclusions of one examination number, and sends a whole list of
 * conclusions in one SaveAll call.
 */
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

        /// <summary>某体检编号的职业病结论</summary>
        public Task<List<BadrsnsResultDTO>> GetTbBadrsnsResultListAsync(string peCode) => WhereAsync(r => r.PECode == peCode, new { PECode = peCode });

        /// <summary>以这些结论替换其体检编号原有的结论；失败时为 null</summary>
        public async Task<List<BadrsnsResultDTO>> SaveTBadrsnsResultAsync(List<BadrsnsResultDTO> results)
        {
            // The entire list goes as the body of the SaveAll action on this resource, in a single
            // request.
            var answer = await Repository.PostAsync("SaveAll", results);
            // A failure returns null rather than an empty list, so callers can tell a refused save
            // from an empty result.
            return answer.success ? answer.DataAs<List<BadrsnsResultDTO>>() : null;
        }
    }
}
