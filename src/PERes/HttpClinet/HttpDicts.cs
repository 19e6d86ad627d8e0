/* The code dictionary entries under one parent id (Pid) or several joined by commas. */
using System.Collections.Generic;
using System.Threading.Tasks;
using VELRINIX.PEIS.ClientInfrastructure.Common.RestServices;
using VELRINIX.PEIS.DTO;

namespace VELRINIX.PEIS.PEClient.PERes.HttpClinet
{
    public static class HttpDicts
    {
        private static readonly RestRepository<PECodeDictDTO> repository = new RestRepository<PECodeDictDTO>();

        public static Task<List<PECodeDictDTO>> QueryListPost(int pid) => QueryListPost(pid.ToString());

        public static Task<List<PECodeDictDTO>> QueryListPost(string pids) => repository.SearchAsync(new { Pid = pids.Split(',') });
    }
}
