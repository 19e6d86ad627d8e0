/*
 * Work and past history of a person (physician visits): saved records are read back by the examination number.
 */
using System.Threading.Tasks;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.OccupationalDiseases;
using VELRINIX.PEIS.ClientInfrastructure.Common.RestServices;
using VELRINIX.PEIS.DTO.BookingSystem.MedicalHistory;
using Xunit;

namespace PEIS.Tests
{
    [Collection("server")]
    public class HistoryTests
    {
        private readonly ServerFixture server;

        public HistoryTests(ServerFixture server) => this.server = server;

        [Fact]
        public async Task SavedWorkAndPastHistoryAreReadBackForTheirPersonOnly()
        {
            await server.Get<IRestRepository<WorkHistoryRecordDTO>>().SaveAsync(new WorkHistoryRecordDTO { PECode = "PE-H1", CompanyName = "矿业公司", WorkHazardFactor = "矽尘" });
            await server.Get<IRestRepository<PastHistoryRecordDTO>>().SaveAsync(new PastHistoryRecordDTO { PECode = "PE-H1" });
            var work = await server.Get<WorkHistoryClientServices>().GetOccupationalDiseasesWorkHistoryRecordAsync("PE-H1");
            Assert.Equal("矽尘", Assert.Single(work).WorkHazardFactor);
            Assert.Single(await server.Get<PastHistoryClientServices>().GetOccupationalDiseasesPastHisihistoryRecordAsync("PE-H1"));
            Assert.Empty(await server.Get<WorkHistoryClientServices>().GetOccupationalDiseasesWorkHistoryRecordAsync("PE-H2"));
        }
    }
}
