/*
 * Actions of the system users (resource SysUser): the login check and the password change, both
 * against the stored user records (UserName or UserCode, Password, IsEnable, IsSuper).
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace PE.WebAPI
{
    public static partial class Actions
    {
        private static string FieldText(JObject record, string name) => (string)record?.GetValue(name, StringComparison.OrdinalIgnoreCase);

        /// <summary>The user whose UserName or UserCode is the given name (case aside), or null.</summary>
        private static JObject FindUser(DataStore store, string userName) =>
            store.All("SysUser").FirstOrDefault(u => (int?)u["IsDel"] != 1
                && (string.Equals(FieldText(u, "UserName"), userName, StringComparison.OrdinalIgnoreCase) || string.Equals(FieldText(u, "UserCode"), userName, StringComparison.OrdinalIgnoreCase)));

        /// <summary>登录：body 为 UserName、Password；成功时 data 为用户（不含密码）</summary>
        public static Result SysUser_Login(DataStore store, JObject body)
        {
            string userName = FieldText(body, "UserName")?.Trim(), password = FieldText(body, "Password");
            if (string.IsNullOrEmpty(userName)) return Result.Fail("请输入用户名");
            if (string.IsNullOrEmpty(password)) return Result.Fail("请输入密码");
            var user = FindUser(store, userName);
            if (user == null) return Result.Fail("用户不存在");
            if ((int?)user["IsEnable"] == 0 || (int?)user["IsSuper"] == 2) return Result.Fail("用户已停用");
            if (FieldText(user, "Password") != password) return Result.Fail("密码错误");
            var answer = (JObject)user.DeepClone();
            answer.Remove("Password");
            answer["LastLoginDate"] = user["LastLoginDate"] = DateTime.Now;
            return Result.Ok(answer, 1, "登录成功");
        }

        /// <summary>修改密码：body 为 UserName、OldPassword、NewPassword</summary>
        public static Result SysUser_ModifyPassword(DataStore store, JObject body)
        {
            string newPassword = FieldText(body, "NewPassword");
            var user = FindUser(store, FieldText(body, "UserName")?.Trim() ?? string.Empty);
            if (user == null) return Result.Fail("用户不存在");
            if (FieldText(user, "Password") != FieldText(body, "OldPassword")) return Result.Fail("原密码错误");
            if (string.IsNullOrEmpty(newPassword)) return Result.Fail("新密码不能为空");
            if (newPassword == FieldText(body, "OldPassword")) return Result.Fail("新密码不能与原密码相同");
            user["Password"] = newPassword;
            user["ModifiedDate"] = DateTime.Now;
            return Result.Ok(null, 1, "密码修改成功");
        }
    }
}
