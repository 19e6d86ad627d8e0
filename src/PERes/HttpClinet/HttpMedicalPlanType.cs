/* The examination plan types. */
using System.Collections.Generic;
using System.Threading.Tasks;
using VELRINIX.PEIS.ClientInfrastructure.Common.RestServices;
using VELRINIX.PEIS.DTO.BookingSystem.PE;

namespace VELRINIX.PEIS.PEClient.PERes.HttpClinet
{
    public static class HttpMedicalPlanType
    {
        public static Task<List<MedicalPlanTypeDTO>> QueryList() => new RestRepository<MedicalPlanTypeDTO>().SearchAsync(null);
    }
}
