/*
 * Writes one operation log entry through the repository's save and stamps the time on the client.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VELRINIX.Infrastructure.Common.DataResult;
using VELRINIX.PEIS.ClientInfrastructure.Common.RestServices;

namespace VELRINIX.PEIS.ClientInfrastructure.ClientServices.BasicSettings
{
    public class SysLogClientServices : ClientServicesBase<SysLogDTO>
    {
        /// <summary>
        /// AddLogAsync sends an anonymous object rather than a SysLogDTO. Its CreateDate comes from
        /// the client's local clock, not the server's.
        /// </summary>
        public SysLogClientServices(IRestRepository<SysLogDTO> repository) : base(repository)
        {
        }

        /// <summary>记录一条操作日志</summary>
        public Task<JsonDataResult> AddLogAsync(string userName, string operation, string content) =>
            Repository.SaveAsync(new { UserName = userName, Operation = operation, Content = content, CreateDate = DateTime.Now });
    }
}
