/*
 * The function window's batch add and remove of a person's projects, through the service its view
 * model calls: a project the person already has is refused, a removed one is gone; a project chosen
 * from the catalogue is added to each person of a range under that person's number.
 */
using System.Threading.Tasks;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.PE;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.TJ.Param;
using VELRINIX.PEIS.DTO.BookingSystem.PE;
using Xunit;

namespace PEIS.Tests
{
    [Collection("server")]
    public class FunctionWindowTests
    {
        private readonly ServerFixture server;

        public FunctionWindowTests(ServerFixture server) => this.server = server;

        [Fact]
        public async Task ProjectsAreAddedOnceAndRemovedPerPerson()
        {
            var projects = server.Get<TJProjectCodeClientServices>();
            Assert.Equal(0, (await projects.Add(new TJProjectCodeDTO { PEID = 901, ProjectNumber = "P10", ProjectName = "血常规" })).ResultCode);
            Assert.Equal(0, (await projects.Add(new TJProjectCodeDTO { PEID = 902, ProjectNumber = "P10", ProjectName = "血常规" })).ResultCode);
            var again = await projects.Add(new TJProjectCodeDTO { PEID = 901, ProjectNumber = "P10", ProjectName = "血常规" });
            Assert.Equal(-1, again.ResultCode);
            Assert.Contains("血常规", again.ResultMessage);

            Assert.True((await projects.DeleteTJProjectCode(new TJProjectCodeDTO { ProjectNumber = "P10" }, 901)).success);
            Assert.Empty(await projects.GetTJProjectCodeByPeid(901));
            Assert.Equal("P10", Assert.Single(await projects.GetTJProjectCodeByPeid(902)).ProjectNumber);
            Assert.False((await projects.DeleteTJProjectCode(new TJProjectCodeDTO { ProjectNumber = "P10" }, 901)).success);
        }

        [Fact]
        public async Task ChosenProjectIsAddedToEachPersonOfTheRange()
        {
            var projects = server.Get<TJProjectCodeClientServices>();
            var projectCode = await server.Get<ProjectCodeClientServices>().GetProjectInfo("XM0002", null);
            foreach (var item in new long[] { 2401, 2402 })
            {
                projectCode.PEID = item;
                Assert.Equal(0, (await projects.Add(projectCode)).ResultCode);
            }
            foreach (var item in new long[] { 2401, 2402 })
                Assert.Equal("纯音听阈测试", Assert.Single(await projects.GetTJProjectCodeByPeid(item)).ProjectName);
        }
    }
}
