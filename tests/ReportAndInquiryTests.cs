/*
 * The group report's search and project list, the physical-examination inquiry of a period and
 * the document file of an examination,
 * through the services their view models call.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.PE;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.PE.PhysicalExaminationInquiry;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.Picture;
using VELRINIX.PEIS.ClientInfrastructure.Common.RestServices;
using VELRINIX.PEIS.DTO.BookingSystem.PE;
using Xunit;

namespace PEIS.Tests
{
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
            await registers.SaveAsync(new RegisterInfoDTO { PECode = "PE-G2", UnitNumber = "U-OTHER" });
            var projects = server.Get<IRestRepository<TJProjectCodeDTO>>();
            await projects.SaveAsync(new TJProjectCodeDTO { PECode = "PE-G1", ProjectNumber = "P01" });
            await projects.SaveAsync(new TJProjectCodeDTO { PECode = "PE-G2", ProjectNumber = "P02" });

            var found = await PEClientService.GetOccupationalDiseaseSearch(new RegisterInfoDTO { UnitNumber = "U-REP" });
            Assert.Equal("PE-G1", Assert.Single(found).PECode);
            Assert.Equal("P01", Assert.Single(await ProjectCodeClientServices.GetProjectInformationList("PE-G1")).ProjectNumber);
        }

        [Fact]
        public async Task InquiryListsTheRegistrationsOfThePeriodOnly()
        {
            var registers = server.Get<IRestRepository<RegisterInfoDTO>>();
            await registers.SaveAsync(new { PECode = "PE-Q1", RegsiterDate = new DateTime(2025, 3, 2, 10, 0, 0) });
            await registers.SaveAsync(new { PECode = "PE-Q2", RegsiterDate = new DateTime(2025, 4, 1) });

            Assert.Single(await PhysicalExaminationInquiryClientServices.GetPhysicalExaminationInquiryList(new DateTime(2025, 3, 1), new DateTime(2025, 3, 31)));
            Assert.Equal(2, (await PhysicalExaminationInquiryClientServices.GetPhysicalExaminationInquiryList(new DateTime(2025, 3, 1), new DateTime(2025, 4, 1))).Count);
        }

        [Fact]
        public async Task DocumentFileOfAnExaminationIsFoundThroughItsLink()
        {
            await server.Get<IRestRepository<DOCFilesDTO>>().SaveAsync(new { Id = "F-DOC1", FILE_BASE64 = "aGVsbG8=" });
            var links = server.Get<IRestRepository<DOCFilesRelaDTO>>();
            await links.SaveAsync(new { PECode = "PE-F1", COMBINATION_NUMBER = "TC01", DOC_FILES_ID = "F-DOC1" });
            await links.SaveAsync(new { PECode = "PE-F2", COMBINATION_NUMBER = "TC01", DOC_FILES_ID = "F-DOC2" });

            var link = Assert.Single(await server.Get<DOCFilesRelaClientServices>().GetDOCFilesRelaList("PE-F1"));
            var files = server.Get<DOCFilesClientServices>();
            Assert.Equal("aGVsbG8=", (await files.GetDOCFiles(link.DOC_FILES_ID)).FILE_BASE64);
            Assert.Null(await files.GetDOCFiles("F-DOC2"));
        }
    }
}
