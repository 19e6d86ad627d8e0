/*
 * AutoMapper profile of the client: the maps that ViewModelLocator.Mapper / IMapper callers use.
 * Records come back from the server as JSON objects (JsonDataResult.Data), which are read into
 * the destination record.
 */
using AutoMapper;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using VELRINIX.PEIS.DTO;
using VELRINIX.PEIS.DTO.BookingSystem.PE;
using VELRINIX.PEIS.DTO.BookingSystem.PE.Dict;
using VELRINIX.PEIS.PEClient.Model;

namespace VELRINIX.PEIS.ClientInfrastructure.Common.IocMapper
{
    public class HqMapper : Profile
    {
        public HqMapper()
        {
            CreateMap<PECodeDictDTO, DepartmentCodeDTO>();
            CreateMap<PECodeDictDTO, CodeDictTreeModel>();
            CreateMap<RegisterInfoDTO, RegisterInfoDTO>();
            CreateMap<RegisterInfoDTO, RegisterInfoSearchDTO>();
            CreateMap<RegisterInfoSearchDTO, RegisterInfoDTO>();
            CreateMap<JObject, RegisterInfoDTO>().ConvertUsing((source, destination) =>
            {
                destination ??= new RegisterInfoDTO();
                JsonConvert.PopulateObject(source.ToString(), destination);
                return destination;
            });
            CreateMap<TJProjectCodeDTO, TJProjectCodeDTO>();
            CreateMap<MedicalPlanTypeDTO, MedicalPlanTypeDTO>();
        }
    }
}
