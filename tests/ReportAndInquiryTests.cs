/*
 * The group report's search, project list and report data, the personal report's records and
 * report names, the physical-examination inquiry of a period and the document file of an
 * examination, through the services their view models call.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.PE;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.PE.PhysicalExaminationInquiry;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.Picture;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.System;
using VELRINIX.PEIS.ClientInfrastructure.Common.RestServices;
using VELRINIX.PEIS.DTO.BookingSystem.PE;
using Xunit;

namespace PEIS.Tests
{
    /// <summary>
    /// Tests in one named collection run one at a time against the shared server.
    /// </summary>
    [Collection("server")]
    public class ReportAndInquiryTests
    {
        private readonly ServerFixture server;

        public ReportAndInquiryTests(ServerFixture server) => this.server = server;

        [Fact]
        public async Task ReportSearchFindsTheUnitsRegistrationsAndTheirProjects()
        {
            var registers = server.Get<IRestRepository<RegisterInfoDTO>>();
            await registers.SaveAsync(new RegisterInfoDTO { PECode = "PE-G1", UnitNumber = "U-REP" });
            // A registration in another unit, with its own project, shows that the search below
            // filters by unit.
            await registers.SaveAsync(new RegisterInfoDTO { PECode = "PE-G2", UnitNumber = "U-OTHER" });
            var projects = server.Get<IRestRepository<TJProjectCodeDTO>>();
            await projects.SaveAsync(new TJProjectCodeDTO { PECode = "PE-G1", ProjectNumber = "P01" });
            await projects.SaveAsync(new TJProjectCodeDTO { PECode = "PE-G2", ProjectNumber = "P02" });

            // The report search and the project list are static calls, not services taken from the
            // fixture.
            var found = await PEClientService.GetOccupationalDiseaseSearch(new RegisterInfoDTO { UnitNumber = "U-REP" });
            Assert.Equal("PE-G1", Assert.Single(found).PECode);
            // Only PE-G1's project comes back, not the one saved for PE-G2.
            Assert.Equal("P01", Assert.Single(await ProjectCodeClientServices.GetProjectInformationList("PE-G1")).ProjectNumber);
        }

        [Fact]
        public async Task PrintedReportHasThePersonsProjectsAndSummaryAndTheSeededReports()
        {
            // An anonymous object sets only the code and name of the registration.
            await server.Get<IRestRepository<RegisterInfoDTO>>().SaveAsync(new { PECode = "T28R1", Name = "王五" });
            await server.Get<IRestRepository<TJProjectCodeDTO>>().SaveAsync(new TJProjectCodeDTO { PECode = "T28R1", ProjectNumber = "XM0001" });
            await server.Get<IRestRepository<MedicalSummaryDTO>>().SaveAsync(new MedicalSummaryDTO { PECode = "T28R1", CombinationName = "血常规" });

            Assert.Equal("T28R1", Assert.Single(await PEClientService.GetOccupationalDiseaseSearch(new RegisterInfoDTO { PECode = "T28R1" })).PECode);
            Assert.Equal("XM0001", Assert.Single(await ProjectCodeClientServices.GetProjectInformationList("T28R1")).ProjectNumber);
            // The summary list by code returns the one summary saved for T28R1.
            Assert.Equal("血常规", Assert.Single(await MedicalSummaryClientServices.GetMedicalSummaryList("T28R1")).CombinationName);
            // A code with no projects gives an empty list, not null.
            Assert.Empty(await ProjectCodeClientServices.GetProjectInformationList("T28R9"));
            // The query is an anonymous object with the codes as QueryPECodeList; exactly two
            // reports come back, one of them the occupational health examination report with a
            // template.
            var reports = await SysReportClientServices.GetSysReportBy(new { QueryPECodeList = "T28R1" });
            Assert.Contains(reports, r => r.ReportName == "职业健康检查报告" && r.ReportTemplate != null);
            Assert.Equal(2, reports.Count);
        }

        [Fact]
        public async Task PersonalReportRecordsCarryTheirReportIds()
        {
            var registers = server.Get<IRestRepository<RegisterInfoDTO>>();
            // ReportInformationName holds report ids as a comma-separated string; the second
            // person has none.
            await registers.SaveAsync(new { PECode = "T28P1", ReportInformationName = "1,2" });
            await registers.SaveAsync(new { PECode = "T28P2" });

            // T28P is part of both saved codes and matches both, so this search does not need the
            // full code, unlike the document link lookup.
            var records = await PEClientService.GetOccupationalDiseaseSearch(new RegisterInfoDTO { PECode = "T28P" });
            // Ordering by PECode puts T28P1 first; a person without report ids gives null.
            Assert.Equal(new[] { "1,2", null }, records.OrderBy(r => r.PECode).Select(r => r.ReportInformationName));
            // The seeded T27001 also carries report ids 1 and 2.
            Assert.Equal("1,2", Assert.Single(await PEClientService.GetOccupationalDiseaseSearch(new RegisterInfoDTO { PECode = "T27001" })).ReportInformationName);
            // Only the reports with ids up to 2 are compared, which are the ids the records above
            // refer to.
            var names = (await ReportInformationClientServices.GetReportInformationList()).Where(r => r.Id <= 2).Select(r => r.ReportName);
            Assert.Equal(new[] { "职业健康检查报告", "复查通知书" }, names);
        }

        [Fact]
        public async Task InquiryRowsCarryThePersonAndProgress()
        {
            var day = new DateTime(2024, 11, 28);
            // The unit DW0001 is seeded, and the inquiry row shows its name in UnitName.
            await server.Get<IRestRepository<RegisterInfoDTO>>().SaveAsync(new { PECode = "T28Q1", Name = "赵六", Sex = "男", Age = 40, UnitNumber = "DW0001", RegsiterDate = day });
            var projects = server.Get<IRestRepository<TJProjectCodeDTO>>();
            await projects.SaveAsync(new TJProjectCodeDTO { PECode = "T28Q1", ProjectNumber = "XM0001" });
            await projects.SaveAsync(new TJProjectCodeDTO { PECode = "T28Q1", ProjectNumber = "XM0002" });
            // One result detail for XM0001 marks one of the two projects as finished, so the row
            // counts 2 and 1 and its status is in progress.
            await server.Get<IRestRepository<MedicalRecordDetailDTO>>().SaveAsync(new { PECode = "T28Q1", TJBH = "T28Q1", ProjectNumber = "XM0001" });

            // Single with a predicate asserts one row for this code without limiting the other
            // rows of the day.
            var row = Assert.Single(await PhysicalExaminationInquiryClientServices.GetPhysicalExaminationInquiryList(day, day), r => r.PECode == "T28Q1");
            Assert.Equal(("赵六", "男", 40, "华东精密机械制造有限公司", day), (row.Name, row.Sex, row.Age, row.UnitName, row.RegsiterDate));
            Assert.Equal((2, 1, "在检"), (row.ProjectCount, row.FinishedCount, row.Status));
        }

        [Fact]
        public async Task InquiryListsTheRegistrationsOfThePeriodOnly()
        {
            var registers = server.Get<IRestRepository<RegisterInfoDTO>>();
            await registers.SaveAsync(new { PECode = "PE-Q1", RegsiterDate = new DateTime(2025, 3, 2, 10, 0, 0) });
            // The second registration falls at midnight on the day after the first range ends.
            await registers.SaveAsync(new { PECode = "PE-Q2", RegsiterDate = new DateTime(2025, 4, 1) });

            // A range ending the day before leaves the second registration out, while a range
            // ending on its day includes it, so the end day is included.
            Assert.Single(await PhysicalExaminationInquiryClientServices.GetPhysicalExaminationInquiryList(new DateTime(2025, 3, 1), new DateTime(2025, 3, 31)));
            Assert.Equal(2, (await PhysicalExaminationInquiryClientServices.GetPhysicalExaminationInquiryList(new DateTime(2025, 3, 1), new DateTime(2025, 4, 1))).Count);
        }

        [Fact]
        public async Task DocumentFileOfAnExaminationIsFoundThroughItsLink()
        {
            // The file content is saved as a Base64 string and compared as that same string.
            await server.Get<IRestRepository<DOCFilesDTO>>().SaveAsync(new { Id = "F-DOC1", FILE_BASE64 = "aGVsbG8=" });
            var links = server.Get<IRestRepository<DOCFilesRelaDTO>>();
            await links.SaveAsync(new { PECode = "PE-F1", COMBINATION_NUMBER = "TC01", DOC_FILES_ID = "F-DOC1" });
            // The second link points to a file Id that is never saved.
            await links.SaveAsync(new { PECode = "PE-F2", COMBINATION_NUMBER = "TC01", DOC_FILES_ID = "F-DOC2" });

            var link = Assert.Single(await server.Get<DOCFilesRelaClientServices>().GetDOCFilesRelaList("PE-F1"));
            var files = server.Get<DOCFilesClientServices>();
            // The link found by PECode yields the file Id, and the file is fetched by it.
            Assert.Equal("aGVsbG8=", (await files.GetDOCFiles(link.DOC_FILES_ID)).FILE_BASE64);
            // A file Id with no saved file gives null.
            Assert.Null(await files.GetDOCFiles("F-DOC2"));
        }

        [Fact]
        public async Task DocumentLinksMatchThePECodeExactly()
        {
            await server.Get<IRestRepository<DOCFilesRelaDTO>>().SaveAsync(new { PECode = "T28F1", COMBINATION_NUMBER = "TC01", DOC_FILES_ID = "T28-DOC" });
            var links = server.Get<DOCFilesRelaClientServices>();

            Assert.Single(await links.GetDOCFilesRelaList("T28F1"));
            // A prefix of the code and an empty code both find no link, so only the exact PECode
            // matches.
            Assert.Empty(await links.GetDOCFilesRelaList("T28F"));
            Assert.Empty(await links.GetDOCFilesRelaList(""));
        }
    }
}
