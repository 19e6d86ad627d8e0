using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VELRINIX.Infrastructure.Common.DataResult;
using VELRINIX.PEIS.ClientInfrastructure.Common.RestServices;

namespace VELRINIX.PEIS.ClientInfrastructure.ClientServices.BasicSettings
{
    public class SysUserClientServices : ClientServicesBase<SysUserDTO>
    {
        public SysUserClientServices(IRestRepository<SysUserDTO> repository) : base(repository)
        {
        }
    }
}
