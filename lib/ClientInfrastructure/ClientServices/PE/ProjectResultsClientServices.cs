/*
 * Client service of the project results (resource ProjectResults): the result terms that a
 * combination project can conclude with, each tied to the item (ItemCode) it judges.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VELRINIX.PEIS.ClientInfrastructure.Common.RestServices;
using VELRINIX.PEIS.DTO;

namespace VELRINIX.PEIS.ClientInfrastructure.ClientServices.PE
{
    /// <summary>项目结果</summary>
    public class ProjectResultsClientServices : ClientServicesBase<ProjectResultsDTO>
    {
        public ProjectResultsClientServices(IRestRepository<ProjectResultsDTO> repository) : base(repository)
        {
        }

        /// <summary>这些组合项目编码的结果词条</summary>
        public Task<List<ProjectResultsDTO>> GetResultTerms(IEnumerable<string> combinationCodes)
        {
            var codes = (combinationCodes ?? Enumerable.Empty<string>()).Select(c => c.Trim()).Where(c => c.Length > 0).ToList();
            return codes.Count == 0 ? Task.FromResult(new List<ProjectResultsDTO>()) : Repository.SearchAsync(new { CombinationCode = codes });
        }

        /// <summary>逗号分隔的组合项目编码的结果词条</summary>
        public Task<List<ProjectResultsDTO>> GetResultTerms(string combinationCodes) => GetResultTerms(combinationCodes?.Split(','));

        /// <summary>某项目（ItemCode）的结果词条</summary>
        public Task<List<ProjectResultsDTO>> QueryById(string itemCode) => WhereAsync(r => r.ItemCode == itemCode, new { ItemCode = itemCode });
    }
}
