/*
 * The diagnosis conclusion (a person's conclusions saved, then replaced by the next save; its
 * dictionaries from the seed) and the
 * search of abandoned and centralized registrations by arrival date and examination number, through
 * the services their view models call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.Dict;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.OccupationalDiseases;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.PE;
using VELRINIX.PEIS.ClientInfrastructure.Common.RestServices;
using VELRINIX.PEIS.DTO.BookingSystem.PE;
using Xunit;

namespace PEIS.Tests
{
    /// <summary>
    /// Tests in one named xUnit collection do not run in parallel, so their saves to the shared
    /// server do not interleave.
    /// </summary>
    [Collection("server")]
    public class ConclusionAndAbandonedTests
    {
        private readonly ServerFixture server;

        public ConclusionAndAbandonedTests(ServerFixture server) => this.server = server;

        [Fact]
        public async Task ConclusionsOfAPersonAreReplacedByTheNextSave()
        {
            var conclusions = server.Get<BadrsnsResultClientServices>();
            // A conclusion for a second person is saved first, so that the assertion on PE-D2
            // below shows the later saves for PE-D1 replace only PE-D1's rows.
            await conclusions.SaveTBadrsnsResultAsync(new List<BadrsnsResultDTO> { new BadrsnsResultDTO { PECode = "PE-D2", Badrsnsresultdict = "OTHERS" } });
            Assert.NotNull(await conclusions.SaveTBadrsnsResultAsync(new List<BadrsnsResultDTO> { new BadrsnsResultDTO { PECode = "PE-D1", Badrsnsresultdict = "OTHERS" } }));
            // This save of two rows replaces the single row saved just above: the lookup
            // afterwards holds only these two dictionaries and not the earlier one.
            var saved = await conclusions.SaveTBadrsnsResultAsync(new List<BadrsnsResultDTO>
            {
                new BadrsnsResultDTO { PECode = "PE-D1", Badrsnsresultdict = "CONTRAINDICATIONS", Badrsnsresultex = "高血压" },
                new BadrsnsResultDTO { PECode = "PE-D1", Badrsnsresultdict = "SUSPECTED" },
            });
            Assert.Equal(2, saved.Count);
            var found = await conclusions.GetTbBadrsnsResultListAsync("PE-D1");
            // Sorting before the comparison means only the set of dictionaries is checked, not the
            // order the service returns them in.
            Assert.Equal(new[] { "CONTRAINDICATIONS", "SUSPECTED" }, found.Select(r => r.Badrsnsresultdict).OrderBy(d => d));
            Assert.Single(await conclusions.GetTbBadrsnsResultListAsync("PE-D2"));
            // An empty list yields null rather than an empty result, so a caller has to check for
            // null.
            Assert.Null(await conclusions.SaveTBadrsnsResultAsync(new List<BadrsnsResultDTO>()));
        }

        [Fact]
        public async Task ConclusionDictionariesComeFromTheSeedByTypeAndDepartment()
        {
            var dictionaries = server.Get<PECodeDictClientServices>();
            var types = await dictionaries.GetPECodeDictClientListAsync("DIAGNOSIS_TYPE");
            // At least one seeded type is a root, marked by a SuperiorCode of -1.
            Assert.Contains(types, t => t.SuperiorCode == "-1");
            Assert.All(types, t => Assert.Equal("DIAGNOSIS_TYPE", t.DictType));
            var items = await dictionaries.GetTestDiagnosisBookMarkAsync(7, "DIAGNOSIS_ITEM");
            // The conclusion's save names each ticked tree node by the item of the same code.
            Assert.All(types.Where(t => t.SuperiorCode != "-1"), t => Assert.Contains(items, i => i.Code == t.Code));
            // An unknown department gives an empty list, not null.
            Assert.Empty(await dictionaries.GetTestDiagnosisBookMarkAsync(99, "DIAGNOSIS_ITEM"));
        }

        [Fact]
        public async Task RegistrationsAreFoundByArrivalDateAndCodePatternWithTheirLiveProjects()
        {
            var registers = server.Get<IRestRepository<RegisterInfoDTO>>();
            // ZY-A1 is on the lower bound's day but has a time of day; the query turns RealityDate
            // into a yyyy-mm-dd string with style 23, which drops the time, so the row is kept.
            await registers.SaveAsync(new { PECode = "ZY-A1", RealityDate = new DateTime(2024, 6, 3, 9, 0, 0) });
            // PT-A2 lies in the date range but fails the LIKE 'ZY%' filter; ZY-A3 lies after the
            // upper bound.
            await registers.SaveAsync(new { PECode = "PT-A2", RealityDate = new DateTime(2024, 6, 3) });
            await registers.SaveAsync(new { PECode = "ZY-A3", RealityDate = new DateTime(2024, 6, 9) });
            var projects = server.Get<IRestRepository<TJProjectCodeDTO>>();
            await projects.SaveAsync(new TJProjectCodeDTO { PECode = "ZY-A1", ProjectCode = "P1", DelFlag = "0" });
            // Only the project with DelFlag 0 is returned for ZY-A1 below; the one flagged 1 is
            // left out.
            await projects.SaveAsync(new TJProjectCodeDTO { PECode = "ZY-A1", ProjectCode = "P2", DelFlag = "1" });

            var search = server.Get<GeneralMedicalExaminationContentClientServices>();
            // The whole query is passed as text; both date bounds are inclusive.
            var found = await search.GetAllRegisterInfoAsync("SELECT * FROM [dbo].[RegisterInfo_OccupationalDiseaseView] WHERE (CONVERT(VARCHAR(100),RealityDate, 23)>='2024-06-03') AND (CONVERT(VARCHAR(100),RealityDate, 23)<='2024-06-04') AND PECode LIKE 'ZY%'");
            Assert.Equal("ZY-A1", Assert.Single(found).PECode);
            Assert.Equal("P1", Assert.Single(await search.GetPEDepartmentsAsync("ZY-A1")).ProjectCode);
        }
    }
}
