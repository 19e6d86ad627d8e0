/*
 * Client service of the examination departments (resource DepartmentCode) and, for a unit, of
 * the unit's own departments.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VELRINIX.PEIS.ClientInfrastructure.Common.RestServices;
using VELRINIX.PEIS.DTO;

namespace VELRINIX.PEIS.ClientInfrastructure.ClientServices.Dict
{
    /// <summary>科室</summary>
    public class DepartmentCodeClientServices : ClientServicesBase<DepartmentCodeDTO>
    {
        /// <summary>
        /// Query sends an IsEnabled criterion only when onlyEnabled is true, and otherwise sends no
        /// criteria. The static GetDepartmentCodeList builds its own instance on a new repository,
        /// for callers that have no injected one.
        /// </summary>
        public DepartmentCodeClientServices(IRestRepository<DepartmentCodeDTO> repository) : base(repository)
        {
        }

        /// <summary>科室；onlyEnabled 时只要启用的</summary>
        public Task<List<DepartmentCodeDTO>> Query(bool onlyEnabled) => Repository.SearchAsync(onlyEnabled ? new { IsEnabled = true } : null);

        /// <summary>启用的科室（无注入实例时）</summary>
        public static Task<List<DepartmentCodeDTO>> GetDepartmentCodeList() => new DepartmentCodeClientServices(NewRepository()).Query(true);

        /// <summary>某单位的科室</summary>
        public async Task<List<UnitDeptCodeDTO>> GetUnitDeptCode(string unitNumber)
        {
            // Posts to the UnitDeptCode resource instead of this service's own, with the unit
            // number wrapped in a Where criterion.
            var result = await Repository.PostAsync("UnitDeptCode", "Search", new { Where = new { UnitNumber = unitNumber } });
            var depts = result.success ? result.DataAs<List<UnitDeptCodeDTO>>() : null;
            // Rows are filtered again by UnitNumber here. For unit "U1", a reply holding rows of
            // U1 and U2 keeps only U1's. A failure or missing data gives an empty list, never
            // null.
            return depts?.Where(d => d.UnitNumber == unitNumber).ToList() ?? new List<UnitDeptCodeDTO>();
        }
    }
}
