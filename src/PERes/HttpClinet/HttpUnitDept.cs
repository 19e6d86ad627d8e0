/* The departments of one unit. */
using System.Collections.Generic;
using System.Threading.Tasks;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.Dict;
using VELRINIX.PEIS.ClientInfrastructure.Common.RestServices;
using VELRINIX.PEIS.DTO.BookingSystem.PE.Dict;
using VELRINIX.PEIS.DTO.BookingSystem.PE;

namespace VELRINIX.PEIS.PEClient.PERes.HttpClinet
{
    public static class HttpUnitDept
    {
        public static Task<List<UnitDeptCodeDTO>> GetByUnitNumber(string unitNumber) =>
            new DepartmentCodeClientServices(new RestRepository<DepartmentCodeDTO>()).GetUnitDeptCode(unitNumber);
    }
}
