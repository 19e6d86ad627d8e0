/*
 * Client service of one person's examination projects (resource TJProjectCode) as the team
 * window adds and removes them: the server refuses a project the person already has.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VELRINIX.Infrastructure.Common.DataResult;
using VELRINIX.PEIS.ClientInfrastructure.Common.RestServices;
using VELRINIX.PEIS.DTO;

namespace VELRINIX.PEIS.ClientInfrastructure.ClientServices.TJ.Param
{
    /// <summary>个人体检项目（加项、减项）</summary>
    public class TJProjectCodeClientServices : ClientServicesBase<TJProjectCodeDTO>
    {
        public TJProjectCodeClientServices(IRestRepository<TJProjectCodeDTO> repository) : base(repository)
        {
        }

        /// <summary>某人（PEID）的项目</summary>
        public Task<List<TJProjectCodeDTO>> GetTJProjectCodeByPeid(long peid) => WhereAsync(p => p.PEID == peid, new { PEID = peid });

        /// <summary>加项；ResultCode 为 -1 时未加（如已有此项目）</summary>
        public async Task<TJProjectCodeAddResult> Add(TJProjectCodeDTO project)
        {
            var result = await Repository.PostAsync("Add", project);
            return result.success
                ? new TJProjectCodeAddResult { ResultMessage = result.msg, AddedProject = result.DataAs<TJProjectCodeDTO>() }
                : new TJProjectCodeAddResult { ResultCode = -1, ResultMessage = result.msg };
        }

        /// <summary>从某人（PEID）的项目中减去这一项目</summary>
        public Task<JsonDataResult> DeleteTJProjectCode(TJProjectCodeDTO project, long peid) =>
            Repository.PostAsync("Remove", new { PEID = peid, project.ProjectNumber });
    }

    /// <summary>加项结果</summary>
    public class TJProjectCodeAddResult
    {
        /// <summary>0 成功，-1 失败</summary>
        public int ResultCode { get; set; }

        public string ResultMessage { get; set; }

        /// <summary>存下的项目</summary>
        public TJProjectCodeDTO AddedProject { get; set; }
    }
}
