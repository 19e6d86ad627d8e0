/*
 * Client service of the employees (doctors and staff, resource HREmployee).
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VELRINIX.PEIS.ClientInfrastructure.Common.RestServices;
using VELRINIX.PEIS.DTO;

namespace VELRINIX.PEIS.ClientInfrastructure.ClientServices.HR
{
    /// <summary>职员</summary>
    public class EmployeeClientServices : ClientServicesBase<HREmployeeDTO>
    {
        /// <summary>
        /// Query sends IsEnabled only when onlyEnabled is true. GetEmployeeInfoByCode sends the
        /// code as criteria, rechecks it here and returns the first match or null. The static
        /// GetEmployeeList makes a new instance on a fresh repository and asks for enabled
        /// employees only.
        /// </summary>
        public EmployeeClientServices(IRestRepository<HREmployeeDTO> repository) : base(repository)
        {
        }

        /// <summary>职员；onlyEnabled 时只要在职（启用）的</summary>
        public Task<List<HREmployeeDTO>> Query(bool onlyEnabled) => Repository.SearchAsync(onlyEnabled ? new { IsEnabled = true } : null);

        /// <summary>按职员编码取职员，没有时为 null</summary>
        public async Task<HREmployeeDTO> GetEmployeeInfoByCode(string employeeCode) =>
            (await WhereAsync(e => e.EmployeeCode == employeeCode, new { EmployeeCode = employeeCode })).FirstOrDefault();

        /// <summary>在职职员（无注入实例时）</summary>
        public static Task<List<HREmployeeDTO>> GetEmployeeList() => new EmployeeClientServices(NewRepository()).Query(true);
    }
}
