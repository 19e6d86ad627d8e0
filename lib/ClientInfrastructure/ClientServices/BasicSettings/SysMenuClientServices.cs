/*
 * Fetches the top menus and their children by posting the TopMenus action with no body. The
 * server's answer comes back unread, so callers must check success and read its data themselves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VELRINIX.Infrastructure.Common.DataResult;
using VELRINIX.PEIS.ClientInfrastructure.Common.RestServices;

namespace VELRINIX.PEIS.ClientInfrastructure.ClientServices.BasicSettings
{
    public class SysMenuClientServices : ClientServicesBase<SysMenuDTO>
    {
        public SysMenuClientServices(IRestRepository<SysMenuDTO> repository) : base(repository)
        {
        }

        /// <summary>顶部菜单及其子菜单</summary>
        public Task<JsonDataResult> GetDataResultTopMenus() => Repository.PostAsync("TopMenus", null);
    }
}
