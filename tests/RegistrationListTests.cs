/*
 * Registration list (登记列表): a group's projects, read through the service that its project
 * search and pick use, each carry their own ProjectCode (the pick's duplicate check compares it).
 */
using System.Linq;
using System.Threading.Tasks;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.Unit;
using VELRINIX.PEIS.ClientInfrastructure.Common.RestServices;
using VELRINIX.PEIS.DTO.BookingSystem.PE;
using Xunit;

namespace PEIS.Tests
{
    [Collection("server")]
    public class RegistrationListTests
    {
        private readonly ServerFixture server;

        public RegistrationListTests(ServerFixture server) => this.server = server;

        [Fact]
        public async Task GroupProjectsEachCarryTheirOwnProjectCode()
        {
            await server.Get<IRestRepository<UnitGroupDetailsDTO>>().SaveAsync(new UnitGroupDetailsDTO { UnitNumber = "T23U1", UnitGroupNumber = "T23G1", ProjectCodeList = "XM0002,XM0005" });
            var projects = await UnitGroupClientServices.GetUnitGroupDetailsListByUnitGroupCode("T23G1");
            Assert.Equal(new[] { "XM0002", "XM0005" }, projects.Select(p => p.ProjectCode));
            Assert.All(projects, p => Assert.Equal(p.ProjectNumber, p.ProjectCode));
        }
    }
}
