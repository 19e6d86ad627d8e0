/* The hospital-system contrast entries (patient type and outpatient number of a PE code). */
using System.Collections.Generic;
using System.Threading.Tasks;
using VELRINIX.PEIS.ClientInfrastructure.Common.RestServices;
using VELRINIX.PEIS.DTO.BookingSystem.PE;

namespace VELRINIX.PEIS.PEClient.PERes.HttpClinet
{
    public static class HttpHISContrast
    {
        public static Task<List<HISContrastDTO>> QueryList() => new RestRepository<HISContrastDTO>().SearchAsync(null);
    }
}
