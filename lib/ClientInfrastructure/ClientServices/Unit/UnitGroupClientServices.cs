/*
 * Client services of a unit's records: the unit record itself, its examination groups and the
 * details (project lists) of each group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VELRINIX.PEIS.ClientInfrastructure.Common.RestServices;
using VELRINIX.PEIS.DTO;

namespace VELRINIX.PEIS.ClientInfrastructure.ClientServices.Unit
{
    /// <summary>单位分组</summary>
    public class UnitGroupClientServices : ClientServicesBase<UnitGroupDTO>
    {
        /// <summary>
        /// The static GetUnitGroupDetailsListByUnitGroupCode builds its own instance from
        /// NewRepository. It calls ListAsync with the Projects action and the group code sent as
        /// UnitGroupNumber, and reads the answer as project records rather than groups.
        /// </summary>
        public UnitGroupClientServices(IRestRepository<UnitGroupDTO> repository) : base(repository)
        {
        }

        /// <summary>
        /// The predicate is handed to WhereAsync without server criteria, so it is the only filter
        /// given.
        /// </summary>
        public Task<List<UnitGroupDTO>> GetListAsync(Func<UnitGroupDTO, bool> predicate) => WhereAsync(predicate);

        /// <summary>分组（团队编号）所含的项目</summary>
        public static Task<List<TJProjectCodeDTO>> GetUnitGroupDetailsListByUnitGroupCode(string unitGroupCode) =>
            new UnitGroupClientServices(NewRepository()).ListAsync<TJProjectCodeDTO>("Projects", new { UnitGroupNumber = unitGroupCode });
    }

    /// <summary>单位档案</summary>
    public class UnitRecordClientServices : ClientServicesBase<UnitCodeDTO>
    {
        /// <summary>
        /// Reads the UnitCode resource, the same record type that UnitClientServices serves.
        /// </summary>
        public UnitRecordClientServices(IRestRepository<UnitCodeDTO> repository) : base(repository)
        {
        }

        /// <summary>第一个满足条件的单位，没有时为 null</summary>
        public async Task<UnitCodeDTO> GetCondtionAsync(Func<UnitCodeDTO, bool> predicate) => (await WhereAsync(predicate)).FirstOrDefault();
    }

    /// <summary>单位分组明细（分组的项目、体检地点）</summary>
    public class UnitGroupDetailsClientServices : ClientServicesBase<UnitGroupDetailsDTO>
    {
        public UnitGroupDetailsClientServices(IRestRepository<UnitGroupDetailsDTO> repository) : base(repository)
        {
        }

        /// <summary>
        /// As with the other GetEntities and GetListAsync methods, only the caller's predicate is
        /// passed, with no criteria for the server.
        /// </summary>
        public Task<List<UnitGroupDetailsDTO>> GetEntities(Func<UnitGroupDetailsDTO, bool> predicate) => WhereAsync(predicate);
    }
}
