/*
 * Login and the main window's top menus, through the services their view models call.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.BasicSettings;
using VELRINIX.PEIS.PEClient.Model;
using Xunit;

namespace PEIS.Tests
{
    [Collection("server")]
    public class LoginAndMenuTests
    {
        private readonly ServerFixture server;

        public LoginAndMenuTests(ServerFixture server) => this.server = server;

        [Fact]
        public async Task LoginAcceptsTheRightPasswordOnlyAndIsLogged()
        {
            var users = server.Get<SysUserClientServices>();
            // A wrong password, an empty user code and an unknown user each fail; only the seeded
            // user with its right password succeeds below.
            Assert.False((await users.LoginAsync("admin", "wrong")).success);
            Assert.False((await users.LoginAsync("", "admin123")).success);
            Assert.False((await users.LoginAsync("nobody", "admin123")).success);
            Assert.True((await users.LoginAsync("admin", "admin123")).success);
            // The login log is a separate call from the login itself and reports its own success.
            Assert.True((await server.Get<SysLogClientServices>().AddLogAsync("admin", "登录", "用户登录")).success);
        }

        [Fact]
        public void UserInfoLineNamesTheSignedInUser()
        {
            // UserInstanceModel holds the user in static properties, so the values set here stay
            // for the rest of the test run.
            UserInstanceModel.UserCode = "admin";
            UserInstanceModel.UserName = "管理员";
            // GetUserInfo renders the fields as Key=value pairs, each followed by a semicolon.
            Assert.Contains("UserCode=admin;", UserInstanceModel.GetUserInfo());
            Assert.Contains("UserName=管理员;", UserInstanceModel.GetUserInfo());
        }

        [Fact]
        public async Task ChangedPasswordReplacesTheOldOne()
        {
            var users = server.Get<SysUserClientServices>();
            // A wrong old password is refused, so the next call still changes from the original
            // one.
            Assert.False((await users.ModifyPasswordAsync("doctor", "bad", "new1")).success);
            Assert.True((await users.ModifyPasswordAsync("doctor", "doctor123", "new1")).success);
            // After the change the old password no longer logs in.
            Assert.False((await users.LoginAsync("doctor", "doctor123")).success);
            Assert.True((await users.LoginAsync("doctor", "new1")).success);
        }

        [Fact]
        public async Task TopMenusCarryTheirScreensAsSubItems()
        {
            var result = await server.Get<SysMenuClientServices>().GetDataResultTopMenus();
            // The data is read as raw JSON objects, so the fields are looked up by name.
            var menus = result.DataAs<List<JObject>>();
            Assert.True(result.success);
            Assert.Equal("登记", (string)menus[0]["MenuName"]);
            Assert.All(menus, m => Assert.NotEmpty(m["SubItems"]));
            // Every sub item across all menus has a MenuUrl ending in Page.
            Assert.All(menus.SelectMany(m => m["SubItems"]), s => Assert.EndsWith("Page", (string)s["MenuUrl"]));
        }
    }
}
