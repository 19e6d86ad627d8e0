/* The units (employers): all of them for "0", else the unit of that number. */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices;
using VELRINIX.PEIS.ClientInfrastructure.Common.RestServices;
using VELRINIX.PEIS.DTO.BookingSystem.PE;

namespace VELRINIX.PEIS.PEClient.PERes.HttpClinet
{
    public static class HttpUnit
    {
        public static async Task<List<UnitCodeDTO>> QueryListPost(string unitNumber)
        {
            if (unitNumber == "0")
                return await UnitClientServices.GetUnitCodeList();
            return (await new RestRepository<UnitCodeDTO>().SearchAsync(new { UnitNumber = unitNumber })).Where(u => u.UnitNumber == unitNumber).ToList();
        }
    }
}
