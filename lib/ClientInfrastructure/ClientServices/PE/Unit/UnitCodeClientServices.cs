/*
 * Client service of a unit's examination groups, looked up by the unit's number.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VELRINIX.PEIS.ClientInfrastructure.Common.RestServices;
using VELRINIX.PEIS.DTO;

namespace VELRINIX.PEIS.ClientInfrastructure.ClientServices.PE.Unit
{
    /// <summary>单位（分组）</summary>
    public class UnitCodeClientServices : ClientServicesBase<UnitGroupDTO>
    {
        public UnitCodeClientServices(IRestRepository<UnitGroupDTO> repository) : base(repository)
        {
        }

        /// <summary>某单位未删除的分组</summary>
        public Task<List<UnitGroupDTO>> GetUnitGroup(string unitNumber) =>
            WhereAsync(g => g.UnitNumber == unitNumber && g.IsDelete != true, new { UnitNumber = unitNumber });
    }
}
