/*
 * Work and past history of a person (physician visits): saved records are read back by the examination number,
 * and revoked once; a revoked record is left out of the lists.
 */
using System.Threading.Tasks;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.OccupationalDiseases;
using VELRINIX.PEIS.DTO.BookingSystem.MedicalHistory;
using Xunit;

namespace PEIS.Tests
{
    /// <summary>
    /// Tests in one named collection run one at a time against the shared server.
    /// </summary>
    [Collection("server")]
    public class HistoryTests
    {
        private readonly ServerFixture server;

        public HistoryTests(ServerFixture server) => this.server = server;

        [Fact]
        public async Task SavedWorkAndPastHistoryAreReadBackForTheirPersonOnly()
        {
            // A ResultCode of 0 marks a successful add.
            Assert.Equal(0, (await server.Get<WorkHistoryClientServices>().Add(new WorkHistoryRecordDTO { PECode = "PE-H1", CompanyName = "矿业公司", WorkHazardFactor = "矽尘" })).ResultCode);
            // A past-history record needs nothing but the PECode here.
            Assert.Equal(0, (await server.Get<PastHistoryClientServices>().Add(new PastHistoryRecordDTO { PECode = "PE-H1" })).ResultCode);
            var work = await server.Get<WorkHistoryClientServices>().GetOccupationalDiseasesWorkHistoryRecordAsync("PE-H1");
            Assert.Equal("矽尘", Assert.Single(work).WorkHazardFactor);
            Assert.Single(await server.Get<PastHistoryClientServices>().GetOccupationalDiseasesPastHistoryRecordAsync("PE-H1"));
            // Another person's code finds none of PE-H1's records, and the list is empty rather
            // than null.
            Assert.Empty(await server.Get<WorkHistoryClientServices>().GetOccupationalDiseasesWorkHistoryRecordAsync("PE-H2"));
        }

        [Fact]
        public async Task HistoryIsRevokedOnceAndAMissingOneIsRefused()
        {
            var histories = server.Get<WorkHistoryClientServices>();
            await histories.Add(new WorkHistoryRecordDTO { PECode = "PE-H3", CompanyName = "化工厂" });
            // Assert.Single both checks that exactly one record exists and yields it, so its Id
            // can be revoked.
            long id = Assert.Single(await histories.GetOccupationalDiseasesWorkHistoryRecordAsync("PE-H3")).Id;
            var revoke = server.Get<OccupationalDiseasesClientServices>();
            // The revoke call takes the record's Id as text in FixesToClearText.
            Assert.True((await revoke.EditOccupationalDiseasesWorkHistoryRecordRevokeAsync(new WorkHistoryRecordDTO { FixesToClearText = id.ToString() })).Success);
            // A second revoke of the same Id answers with the message that the record is already
            // revoked.
            Assert.Equal("该记录已撤销", (await revoke.EditOccupationalDiseasesWorkHistoryRecordRevokeAsync(new WorkHistoryRecordDTO { FixesToClearText = id.ToString() })).ErrorMessage);
            // An Id that matches no record gives Success false.
            Assert.False((await revoke.EditOccupationalDiseasesWorkHistoryRecordRevokeAsync(new WorkHistoryRecordDTO { FixesToClearText = "999999" })).Success);
        }

        [Fact]
        public async Task EditorSavesShowInTheListsUntilRevoked()
        {
            // The editors save the grid's new row (the person's PECode, Id 0) through Update.
            var work = server.Get<WorkHistoryClientServices>();
            var past = server.Get<PastHistoryClientServices>();
            // Update with the Id left at 0 adds a new row; the single rows read back below show
            // that one record of each kind was stored.
            Assert.Equal(0, (await work.Update(new WorkHistoryRecordDTO { PECode = "T26-1", CompanyName = "钢厂", WorkHazardFactor = "噪声" })).ResultCode);
            Assert.Equal(0, (await past.Update(new PastHistoryRecordDTO { PECode = "T26-1", OccupationalDisease = "高血压" })).ResultCode);
            var workRow = Assert.Single(await work.GetOccupationalDiseasesWorkHistoryRecordAsync("T26-1"));
            var pastRow = Assert.Single(await past.GetOccupationalDiseasesPastHistoryRecordAsync("T26-1"));
            Assert.Equal(("噪声", "高血压"), (workRow.WorkHazardFactor, pastRow.OccupationalDisease));

            var revoke = server.Get<OccupationalDiseasesClientServices>();
            // Each record is revoked by its own Id, taken from the rows just read.
            Assert.True((await revoke.EditOccupationalDiseasesWorkHistoryRecordRevokeAsync(new WorkHistoryRecordDTO { FixesToClearText = workRow.Id.ToString() })).Success);
            // The same revoke method also accepts a past-history record.
            Assert.True((await revoke.EditOccupationalDiseasesWorkHistoryRecordRevokeAsync(new PastHistoryRecordDTO { FixesToClearText = pastRow.Id.ToString() })).Success);
            // Revoked records drop out of both lists, which come back empty.
            Assert.Empty(await work.GetOccupationalDiseasesWorkHistoryRecordAsync("T26-1"));
            Assert.Empty(await past.GetOccupationalDiseasesPastHistoryRecordAsync("T26-1"));
        }
    }
}
