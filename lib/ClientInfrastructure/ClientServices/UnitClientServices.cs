/*
 * Client service of the units (employers) that send people to examinations: the unit list and
 * the departments of a unit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VELRINIX.PEIS.ClientInfrastructure.Common.RestServices;
using VELRINIX.PEIS.DTO;

namespace VELRINIX.PEIS.ClientInfrastructure.ClientServices
{
    /// <summary>单位</summary>
    public class UnitClientServices : ClientServicesBase<UnitCodeDTO>
    {
        /// <summary>
        /// GetUnitAsync, and the static GetUnitCodeList through it, search with null criteria, so
        /// there is no Where filter. A failed call gives an empty list.
        /// </summary>
        public UnitClientServices(IRestRepository<UnitCodeDTO> repository) : base(repository)
        {
        }

        /// <summary>所有单位</summary>
        public Task<List<UnitCodeDTO>> GetUnitAsync() => Repository.SearchAsync(null);

        /// <summary>所有单位（无注入实例时）</summary>
        public static Task<List<UnitCodeDTO>> GetUnitCodeList() => new UnitClientServices(NewRepository()).GetUnitAsync();
    }

    /// <summary>单位科室</summary>
    public class UnitDeptCodeClientServices : ClientServicesBase<UnitDeptCodeDTO>
    {
        public UnitDeptCodeClientServices(IRestRepository<UnitDeptCodeDTO> repository) : base(repository)
        {
        }

        /// <summary>单位的科室，上级科室在前、下级随后（树形选择用）；单位无科室时为 null</summary>
        public async Task<List<UnitDeptCodeDTO>> GetUnitDeptCodeTreeSelectListAsync(string unitNumber)
        {
            // Tree is posted to the UnitDeptCode resource, which is the DTO name less its suffix,
            // with the unit number sent as UnitNumber.
            var result = await Repository.PostAsync("Tree", new { UnitNumber = unitNumber });
            // A failed call gives null instead of throwing.
            var depts = result.success ? result.DataAs<List<UnitDeptCodeDTO>>() : null;
            // An empty list is also turned into null, so a unit without departments and a failed
            // call look the same to callers.
            return depts == null || depts.Count == 0 ? null : depts;
        }

        /// <summary>
        /// Filters only by the caller's predicate through WhereAsync, with no server criteria.
        /// </summary>
        public Task<List<UnitDeptCodeDTO>> GetListAsync(Func<UnitDeptCodeDTO, bool> predicate) => WhereAsync(predicate);
    }
}
