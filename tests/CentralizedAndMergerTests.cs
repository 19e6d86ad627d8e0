/*
 * Centralized management's abandoned items (the group's projects and the person's live ones) and
 * the personnel merger's load and save of one person's archives, through the services their view
 * models call.
 */
using System.Linq;
using System.Threading.Tasks;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.MedicalArchive;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.PE;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.Unit;
using VELRINIX.PEIS.ClientInfrastructure.Common.RestServices;
using VELRINIX.PEIS.DTO;
using VELRINIX.PEIS.DTO.BookingSystem.PE;
using Xunit;

namespace PEIS.Tests
{
    /// <summary>
    /// Tests in the "server" collection do not run in parallel with one another, so their calls to
    /// the server never interleave.
    /// </summary>
    [Collection("server")]
    public class CentralizedAndMergerTests
    {
        private readonly ServerFixture server;

        public CentralizedAndMergerTests(ServerFixture server) => this.server = server;

        [Fact]
        public async Task AbandonedItemsAreTheGroupsProjectsAndThePersonsLiveOnes()
        {
            var projects = server.Get<IRestRepository<TJProjectCodeDTO>>();
            // XM0002's DelFlag "1" must keep it out of the person's departments below, and
            // "T28C10" contains "T28C1", so XM0003 is left out only if the PE code is matched
            // whole, not by the containment that DataStore.Search applies to text.
            await projects.SaveAsync(new TJProjectCodeDTO { PECode = "T28C1", ProjectCode = "XM0001" });
            await projects.SaveAsync(new TJProjectCodeDTO { PECode = "T28C1", ProjectCode = "XM0002", DelFlag = "1" });
            await projects.SaveAsync(new TJProjectCodeDTO { PECode = "T28C10", ProjectCode = "XM0003" });

            Assert.Equal(3, (await UnitGroupClientServices.GetUnitGroupDetailsListByUnitGroupCode("G0001")).Count);
            var departments = server.Get<GeneralMedicalExaminationContentClientServices>();
            // Single holds only when both exclusions above hold, leaving XM0001.
            Assert.Equal("XM0001", Assert.Single(await departments.GetPEDepartmentsAsync("T28C1")).ProjectCode);
            // No project carries T28C9, so the list is empty rather than null.
            Assert.Empty(await departments.GetPEDepartmentsAsync("T28C9"));
        }

        [Fact]
        public async Task MergedArchivesAreSavedInPlaceAndReloaded()
        {
            var archives = server.Get<MedicalArchiveClientServices>();
            // Both archives share the PID "T28PID", and the array is saved record by record.
            await server.Get<IRestRepository<MedicalArchiveDTO>>().SaveAsync(new[]
            {
                new MedicalArchiveDTO { MedicalNo = "T28A1", PID = "T28PID", ReservationNumber = "R1" },
                new MedicalArchiveDTO { MedicalNo = "T28A2", PID = "T28PID" },
            });
            var loaded = await archives.GetMedicalArchiveListAsync("T28PID");
            Assert.Equal(2, loaded.Count);

            // Only the second archive changes and only it is sent, so reloading shows whether the
            // update replaced it in place: two rows, both with "T28A1", not three.
            loaded[1].MedicalNo = "T28A1";
            Assert.True((await archives.UpdatePhysicianVisitsDtoAsync(loaded.Skip(1).ToList())).Success);

            var reloaded = await archives.GetMedicalArchiveListAsync("T28PID");
            Assert.Equal(new[] { "T28A1", "T28A1" }, reloaded.Select(a => a.MedicalNo));
            // "T28PI" is a prefix of "T28PID", so this passes only if archives are found by the
            // whole PID.
            Assert.Empty(await archives.GetMedicalArchiveListAsync("T28PI"));
        }
    }
}
