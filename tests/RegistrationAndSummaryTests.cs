/*
 * Registration (saved, then found by its examination number) and the summary of a person's
 * examination (saved, then found by the criteria filled in), through the services their view models call.
 */
using System.Threading.Tasks;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.PE;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.Register;
using VELRINIX.PEIS.ClientInfrastructure.Common.RestServices;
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
            Assert.True((await server.Get<IRestRepository<RegisterInfoDTO>>().SaveAsync(new RegisterInfoDTO { PECode = "PE-R1", IdNumber = "110101199001011234", Age = 36 })).success);
            var registers = server.Get<PatientRegisterClientServices>();
            var found = await registers.GetPatientRegisterInfoByPECodeAsync("PE-R1");
            Assert.Equal("110101199001011234", found.IdNumber);
            Assert.Equal(36, found.Age);
            Assert.Null(await registers.GetPatientRegisterInfoByPECodeAsync("PE-R"));
            Assert.Null(await registers.GetPatientRegisterInfoByPECodeAsync(""));
        }

        [Fact]
        public async Task SavedSummaryIsSearchedByTheFilledCriteria()
        {
            var summaries = server.Get<MedicalSummaryClientServices>();
            Assert.True((await summaries.Sibra(new MedicalSummaryDTO { PECode = "PE-S1", CheckDoctor = "张医生", IsMedical = false })).success);
            Assert.True((await summaries.Sibra(new MedicalSummaryDTO { PECode = "PE-S2", CheckDoctor = "李医生" })).success);
            var found = await summaries.QueryListMedicalDiagnosis(new MedicalSummaryDTO { PECode = "PE-S1" });
            Assert.Equal("张医生", Assert.Single(found).CheckDoctor);
            Assert.Empty(await summaries.QueryListMedicalDiagnosis(new MedicalSummaryDTO { PECode = "PE-S1", CheckDoctor = "李医生" }));
        }
    }
}
