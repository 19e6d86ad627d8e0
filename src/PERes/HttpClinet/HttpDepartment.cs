/* The enabled departments of the examination centre. */
using System.Collections.Generic;
using System.Threading.Tasks;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.Dict;
using VELRINIX.PEIS.DTO.BookingSystem.PE.Dict;

namespace VELRINIX.PEIS.PEClient.PERes.HttpClinet
{
    public static class HttpDepartment
    {
        public static Task<List<DepartmentCodeDTO>> QueryList() => DepartmentCodeClientServices.GetDepartmentCodeList();
    }
}
