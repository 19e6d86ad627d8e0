/*
 * Forwards login and password-change requests as actions of the user resource. The client checks
 * nothing and returns the server's answer unread, so callers must test success before using its
 * data.
 */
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
        /// <summary>
        /// Both calls send the values exactly as given, under the field names shown in their
        /// bodies.
        /// </summary>
        public SysUserClientServices(IRestRepository<SysUserDTO> repository) : base(repository)
        {
        }

        /// <summary>登录：用户名、密码由服务端核对</summary>
        public Task<JsonDataResult> LoginAsync(string userName, string password) =>
            Repository.PostAsync("Login", new { UserName = userName, Password = password });

        /// <summary>修改密码</summary>
        public Task<JsonDataResult> ModifyPasswordAsync(string userName, string oldPassword, string newPassword) =>
            Repository.PostAsync("ModifyPassword", new { UserName = userName, OldPassword = oldPassword, NewPassword = newPassword });
    }
}
