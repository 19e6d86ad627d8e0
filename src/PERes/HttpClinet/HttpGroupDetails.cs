/* The project codes of one examination group. */
using System.Collections.Generic;
using System.Threading.Tasks;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.Unit;
using VELRINIX.PEIS.DTO.BookingSystem.PE;

namespace VELRINIX.PEIS.PEClient.PERes.HttpClinet
{
    public static class HttpGroupDetails
    {
        public static Task<List<TJProjectCodeDTO>> QueryList(string groupNumber) => UnitGroupClientServices.GetUnitGroupDetailsListByUnitGroupCode(groupNumber);
    }
}
