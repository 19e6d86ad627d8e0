/*
 * Abandoned registration: the person's booked items that 弃检 chooses among come from the services
 * its view model calls, one person's live items only, each told apart by its project code; items
 * that the function window adds by the person's PEID are found by the registration's PE code.
 */
using System.Linq;
using System.Threading.Tasks;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.PE;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.TJ.Param;
using VELRINIX.PEIS.ClientInfrastructure.Common.RestServices;
using VELRINIX.PEIS.DTO.BookingSystem.PE;
using Xunit;

namespace PEIS.Tests
{
    [Collection("server")]
    public class AbandonedRegistrationTests
    {
        private readonly ServerFixture server;

        public AbandonedRegistrationTests(ServerFixture server) => this.server = server;

        [Fact]
        public async Task BookedItemsOfOnePersonAreTheOnesToChooseFrom()
        {
            await server.Get<IRestRepository<RegisterInfoDTO>>().SaveAsync(new { PECode = "T25ZY1", PEID = 2501 });
            var projects = server.Get<IRestRepository<TJProjectCodeDTO>>();
            var added = server.Get<TJProjectCodeClientServices>();
            await added.Add(new TJProjectCodeDTO { PEID = 2501, ProjectNumber = "T25A", ProjectName = "内科" });
            await added.Add(new TJProjectCodeDTO { PEID = 2501, ProjectNumber = "T25B", ProjectName = "血常规" });
            await projects.SaveAsync(new TJProjectCodeDTO { PECode = "T25ZY1", ProjectCode = "T25C", ProjectName = "心电图", DelFlag = "1" });
            await projects.SaveAsync(new TJProjectCodeDTO { PECode = "T25ZY2", ProjectCode = "T25D", ProjectName = "胸片", DelFlag = "0" });

            var search = server.Get<GeneralMedicalExaminationContentClientServices>();
            Assert.Equal(2501, (await search.GetPERegisterInfoAsync("T25ZY1")).PEID);
            var booked = await search.GetPEDepartmentsAsync("T25ZY1");
            Assert.Equal(new[] { "T25A", "T25B" }, booked.Select(p => p.ProjectCode).OrderBy(c => c));
        }
    }
}
