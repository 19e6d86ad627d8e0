/*
 * The registrations (体检人员登记) on the REST server: the whole list, one found by the fields of a
 * query that are set, removal and insert.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using PE.WebAPI.Models;
using VELRINIX.Infrastructure.Common.DataResult;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices;
using VELRINIX.PEIS.ClientInfrastructure.Common.RestServices;
using VELRINIX.PEIS.DTO.BookingSystem.PE;

namespace VELRINIX.PEIS.PEClient.PERes.HttpClinet
{
    public static class HttpGroupRegister
    {
        private static readonly RestRepository<RegisterInfoDTO> repository = new RestRepository<RegisterInfoDTO>();

        public static async Task<List<RegisterInfoSearchDTO>> GetAllRegisterInfo()
        {
            JsonDataResult result = await repository.PostAsync("Search", new { });
            return result.Success ? result.DataAs<List<RegisterInfoSearchDTO>>() ?? new List<RegisterInfoSearchDTO>() : new List<RegisterInfoSearchDTO>();
        }

        public static Task<JsonDataResult> DelPost(RegisterInfoDTO registerInfoDto) =>
            repository.PostAsync("Remove", new { registerInfoDto.PECode, registerInfoDto.RegNumber });

        /// <summary>各已填字段都相等的登记，没有时为 null</summary>
        public static async Task<RegisterInfoDTO> GetRegisterInfoDTOPost(QueryRegisterInfoModel query)
        {
            JsonDataResult result = await repository.PostAsync("Find", ClientServicesBase<RegisterInfoDTO>.SetFields(query));
            return result.Success ? result.DataAs<RegisterInfoDTO>() : null;
        }

        public static Task<JsonDataResult> Insert(POSTRegisterModel model) => repository.PostAsync("Insert", model);
    }
}
