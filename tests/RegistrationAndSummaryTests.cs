/*
 * Registration (saved, then found by its examination number), the examination result's person and
 * archive, and the summary of a person's
 * examination (saved, then found by its examination code), through the services their view models call.
 */
using System.Threading.Tasks;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.MedicalArchive;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.PE;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.Register;
using VELRINIX.PEIS.ClientInfrastructure.Common.RestServices;
using VELRINIX.PEIS.DTO;
using VELRINIX.PEIS.DTO.BookingSystem.PE;
using Xunit;

namespace PEIS.Tests
{
    [Collection("server")]
    public class RegistrationAndSummaryTests
    {
        private readonly ServerFixture server;

        public RegistrationAndSummaryTests(ServerFixture server) => this.server = server;

        [Fact]
        public async Task SavedRegistrationIsFoundByItsExaminationNumberOnly()
        {
            // The registration is saved through the generic repository, not through the
            // registration service that reads it back.
            Assert.True((await server.Get<IRestRepository<RegisterInfoDTO>>().SaveAsync(new RegisterInfoDTO { PECode = "PE-R1", IdNumber = "110101199001011234", Age = 36 })).success);
            var registers = server.Get<PatientRegisterClientServices>();
            var found = await registers.GetPatientRegisterInfoByPECodeAsync("PE-R1");
            Assert.Equal("110101199001011234", found.IdNumber);
            Assert.Equal(36, found.Age);
            // A prefix of the saved code and an empty code both give null, so only an exact code
            // matches.
            Assert.Null(await registers.GetPatientRegisterInfoByPECodeAsync("PE-R"));
            Assert.Null(await registers.GetPatientRegisterInfoByPECodeAsync(""));
        }

        [Fact]
        public async Task ExaminationResultFindsThePersonAndTheArchiveOfThatReservation()
        {
            // A MedicalRegisterDTO goes through the repository typed for RegisterInfoDTO and is
            // found below by MedicalNo.
            await server.Get<IRestRepository<RegisterInfoDTO>>().SaveAsync(new MedicalRegisterDTO { MedicalNo = "EX-1", ReservationNumber = "R1", Name = "王五", Age = 50 });
            var archives = server.Get<IRestRepository<MedicalArchiveDTO>>();
            // Two archives share the MedicalNo and differ only in ReservationNumber; the R0 one
            // must not be the one returned.
            await archives.SaveAsync(new MedicalArchiveDTO { MedicalNo = "EX-1", ReservationNumber = "R0", PID = "old" });
            await archives.SaveAsync(new MedicalArchiveDTO { MedicalNo = "EX-1", ReservationNumber = "R1", PID = "110101197501011234" });

            // The lookup takes a predicate and returns a single registration.
            var person = await server.Get<PatientRegisterClientServices>().GetCondtionAsync(p => p.MedicalNo == "EX-1");
            Assert.Equal(("王五", 50), (person.Name, person.Age));
            // Filtering on the person's ReservationNumber as well picks the R1 archive, whose PID
            // is checked.
            var archive = await server.Get<MedicalArchiveClientServices>().GetCondtionAsync(a => a.MedicalNo == "EX-1" && a.ReservationNumber == person.ReservationNumber);
            Assert.Equal("110101197501011234", archive.PID);
        }

        [Fact]
        public async Task SavedSummaryIsFoundByItsExaminationCode()
        {
            var summaries = server.Get<MedicalSummaryClientServices>();
            // SaveAbandonedSummary also adds a summary when none exists for the code.
            Assert.True((await summaries.SaveAbandonedSummary(new MedicalSummaryDTO { PECode = "PE-S1", CheckDoctor = "张医生", IsMedical = false })).success);
            // A second person's summary is saved so that the lookup by PE-S1 is shown to leave it
            // out.
            Assert.True((await summaries.SaveAbandonedSummary(new MedicalSummaryDTO { PECode = "PE-S2", CheckDoctor = "李医生" })).success);
            var found = await summaries.QueryListMedicalDiagnosis(new MedicalSummaryDTO { PECode = "PE-S1" });
            // Exactly one summary matches PE-S1, the one with its doctor.
            Assert.Equal("张医生", Assert.Single(found).CheckDoctor);
        }
    }
}
