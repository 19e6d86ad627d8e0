/*
 * Keeps the logged-in user's identity, role and system settings in static properties, so one copy
 * is shared by the whole process and is read without an instance. GetUserInfo turns the public
 * properties it finds into a text line.
 */
using VELRINIX.PEIS.DTO;
using System.Collections.Generic;
using System.Reflection;

namespace VELRINIX.PEIS.PEClient.Model
{
    public class UserInstanceModel
    {
        public static string UserId { get; set; }
        public static string UserCode { get; set; }
        public static string UserPwd { get; set; }
        public static string UserName { get; set; }
        public static string JobType { get; set; }
        /// <summary>
        /// Being nullable and static, IsSuper is null until it is assigned.
        /// </summary>
        public static UserType? IsSuper { get; set; }
        public static List<SystemSettingDTO> SystemConfigs { get; set; }
        public enum UserType
        {
            /// <summary>
            /// Explicit values fix the mapping, so casting a stored 0, 1 or 2 gives these members.
            /// </summary>
            Normal=0,
            Super=1,
            DisableUser=2
        }

        /// <summary>
        /// 打印登录用户信息
        /// </summary>
        public static string GetUserInfo()
        {
            string userInfo = "";
            PropertyInfo[] properties = typeof(UserInstanceModel).GetProperties();
            foreach(var property in properties)
            {
                // GetValue(null) works only for static properties; an instance property would throw
                // for lack of a target.
                var value= property.GetValue(null);
                // Each property adds "Name=value;", for example "X=5;"; a null value adds "X=;".
                userInfo+=property.Name +"="+value+";";
            }
            return userInfo;
        }
    }
}
