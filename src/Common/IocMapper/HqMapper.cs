/*
 * AutoMapper profile of the client: the maps that ViewModelLocator.Mapper / IMapper callers use.
 * Not yet complete: only the dictionary maps of InformationListViewModel are in it so far.
 */
using AutoMapper;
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
        }
    }
}
