/* The departments of one unit. */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VELRINIX.PEIS.ClientInfrastructure.Common.RestServices;
using VELRINIX.PEIS.DTO.BookingSystem.PE;

namespace VELRINIX.PEIS.PEClient.PERes.HttpClinet
{
    public static class HttpUnitDept
    {
        public static async Task<List<UnitDeptCodeDTO>> GetByUnitNumber(string unitNumber) =>
            (await new RestRepository<UnitDeptCodeDTO>().SearchAsync(new { UnitNumber = unitNumber })).Where(d => d.UnitNumber == unitNumber).ToList();
    }
}
