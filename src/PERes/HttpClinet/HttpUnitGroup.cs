/* The examination groups of one unit. */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VELRINIX.PEIS.ClientInfrastructure.Common.RestServices;
using VELRINIX.PEIS.DTO.BookingSystem.PE;

namespace VELRINIX.PEIS.PEClient.PERes.HttpClinet
{
    public static class HttpUnitGroup
    {
        public static async Task<List<UnitGroupDTO>> QueryListAsync(string unitNumber) =>
            (await new RestRepository<UnitGroupDTO>().SearchAsync(new { UnitNumber = unitNumber })).Where(g => g.UnitNumber == unitNumber).ToList();
    }
}
