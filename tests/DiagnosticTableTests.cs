/*
 * Diagnostic table: a seeded person's summaries, result rows and registration load by barcode, a
 * person's advices are theirs alone (not the catalogue), an abandoned summary is saved in place and
 * the reload by it lists all of its examination's summaries, and billing confirms and withdraws the
 * person's projects, through the services its view model calls.
 */
using System.Linq;
using System.Threading.Tasks;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.PE;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.Register;
using VELRINIX.PEIS.ClientInfrastructure.Common.RestServices;
using VELRINIX.PEIS.DTO;
using VELRINIX.PEIS.DTO.BookingSystem.PE;
using Xunit;

namespace PEIS.Tests
{
    /// <summary>
    /// Tests in this collection share the server and do not run in parallel.
    /// </summary>
    [Collection("server")]
    public class DiagnosticTableTests
    {
        private readonly ServerFixture server;

        public DiagnosticTableTests(ServerFixture server) => this.server = server;

        [Fact]
        public async Task BarcodeLoadsTheSummariesAbandoningSavesInPlaceAndBillingAddsAndReverses()
        {
            var summaries = server.Get<MedicalSummaryClientServices>();
            // T27001 is seeded with two summaries, one of them for project XM0002, which is used
            // below.
            var found = await summaries.QueryListMedicalDiagnosis(new MedicalSummaryDTO { PECode = "T27001" });
            Assert.Equal(2, found.Count);
            var registers = server.Get<PatientRegisterClientServices>();
            // The registration is looked up by the summary's TJBH, which for this seed leads back
            // to T27001.
            var shown = await registers.QueryEntityRegisterInfo(found[0].TJBH);
            Assert.Equal(("T27001", "赵德明", 39), (shown.PECode, shown.Name, shown.Age));
            // An unknown barcode gives null, not an empty record.
            Assert.Null(await registers.QueryEntityRegisterInfo("T27-NONE"));
            Assert.Equal(2, (await server.Get<MedicalRecordDetailClientServices>().QueryListMedicalRecordDetail(new MedicalRecordDetailDTO { TJBH = "T27001" })).Count);
            Assert.Contains(await summaries.GetAllProjectresults("T27001"), r => r.ItemName == "双耳高频平均听阈(dB)" && r.ActualValue == "45");
            Assert.Empty(await summaries.QueryListMedicalDiagnosis(new MedicalSummaryDTO { PECode = "T27-NONE" }));
            // A summary filter with no fields set matches nothing, not every row.
            Assert.Empty(await summaries.QueryListMedicalDiagnosis(new MedicalSummaryDTO()));
            var advices = server.Get<MedicalAdvicesClientServices>();
            Assert.Empty(await advices.Query(new MedicalAdviceDTO { TJBH = "T27001" }));
            // Saving an advice for T36A makes it the single advice found for that TJBH.
            await server.Get<IRestRepository<MedicalAdviceDTO>>().SaveAsync(new MedicalAdviceDTO { TJBH = "T36A", MedicalAdvices = "复查" });
            Assert.Equal("复查", Assert.Single(await advices.Query(new MedicalAdviceDTO { TJBH = "T36A" })).MedicalAdvices);

            var abandoned = found.Single(s => s.RecordcardNumbers == "XM0002");
            // Clearing IsMedical and saving must update this row: the reload still counts 2, and
            // the row with the same Id now holds null.
            abandoned.IsMedical = null;
            Assert.True((await summaries.SaveAbandonedSummary(abandoned)).success);
            // The summary itself is passed as the filter for the reload.
            var again = await summaries.QueryListMedicalDiagnosis(abandoned);
            Assert.Equal(2, again.Count);
            Assert.Null(again.Single(s => s.Id == abandoned.Id).IsMedical);

            var projects = server.Get<ProjectCodeClientServices>();
            // Audits confirms XM0002 and Reverses withdraws XM0001 for the same person and batch
            // (Pici 1); a person with no such project gets false.
            Assert.True(await projects.Audits(new TJProjectCodeDTO { PECode = "T27001", Pici = "1", Projectcode = "XM0002" }));
            Assert.True(await projects.Reverses(new TJProjectCodeDTO { PECode = "T27001", Pici = "1", Projectcode = "XM0001" }));
            Assert.False(await projects.Audits(new TJProjectCodeDTO { PECode = "T27-NONE", Pici = "1", Projectcode = "XM0001" }));
            // After both calls the billed list holds only the confirmed XM0002, whose name is the
            // one checked; IsDimple false is part of the filter.
            var billed = await projects.GetExaminationProjects(new MedicalAdviceDTO { TJBH = "T27001", IsDimple = false });
            Assert.Equal("纯音听阈测试", Assert.Single(billed).ProjectName);
        }
    }
}
