/*
 * One person registered through the registration list's own call (HttpGroupRegister.Insert), then
 * found by the later screens' services: the function window (today's registrations, by PEID and
 * registration id, and the group given as the list's GroupNumber: its location and projects), the
 * abandoned registration (the group's projects by TeamCode), the examination result (by MedicalNo)
 * and the physician visits (the person and their archive); an unknown PE code stays not found.
 * Saving the record again keeps what was given.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using PE.WebAPI.Models;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.MedicalArchive;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.OccupationalDiseases;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.PE;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.Register;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.Unit;
using VELRINIX.PEIS.DTO;
using VELRINIX.PEIS.DTO.BookingSystem.PE;
using VELRINIX.PEIS.PEClient.PERes.HttpClinet;
using Xunit;

namespace PEIS.Tests
{
    /// <summary>
    /// Tests in one named collection run one at a time against the shared server.
    /// </summary>
    [Collection("server")]
    public class RegistrationForLaterScreensTests
    {
        private readonly ServerFixture server;

        public RegistrationForLaterScreensTests(ServerFixture server) => this.server = server;

        [Fact]
        public async Task RegisteredPersonIsFoundByTheLaterScreens()
        {
            // No PECode is given, so the server assigns one; the ID number is kept to compare
            // against the archive's PID below.
            var person = new RegisterInfoDTO { Name = "T21赵六", Age = 45, IdNumber = "T21-110101198001011234", IsOccupationalDiseases = true, UnitNumber = "DW0001", GroupNumber = "G0002" };
            // Insert is a static call and sends an empty list of outpatient rows with the person.
            var inserted = await HttpGroupRegister.Insert(new POSTRegisterModel { RegisterInfoDto = person, OutpatientData = new List<MedicalRecordDetailDTO>() });
            var saved = inserted.DataAs<RegisterInfoSearchDTO>();
            // The assigned code starts with ZY followed by today's date as yyyyMMdd.
            Assert.StartsWith("ZY" + DateTime.Today.ToString("yyyyMMdd"), saved.PECode);

            // The search window runs from today to tomorrow as yyyy-MM-dd strings and is filtered
            // by the person's name.
            var today = new Dictionary<string, string> { ["Name"] = "T21赵六", ["BeginDate"] = DateTime.Today.ToString("yyyy-MM-dd"), ["EndDate"] = DateTime.Today.AddDays(1).ToString("yyyy-MM-dd") };
            var row = Assert.Single(await server.Get<TeamClientServices>().SearchFindListAsync(today));
            Assert.Equal((saved.PECode, saved.PEID), (row.PECode, row.PEID));
            var registers = server.Get<PatientRegisterClientServices>();
            // The row's RegsiterID leads back to the same registration.
            Assert.Equal(saved.PECode, (await registers.GetRegisterInfoAsync(row.RegsiterID)).PECode);

            // The same answer is read again as RegisterInfoDTO, whose UnitNumber and
            // UnitGroupNumber select the group.
            var stored = inserted.DataAs<RegisterInfoDTO>();
            var group = await server.Get<UnitGroupDetailsClientServices>().GetEntities(p => p.UnitNumber == stored.UnitNumber && p.UnitGroupNumber == stored.UnitGroupNumber);
            Assert.Equal("本院体检中心一楼", Assert.Single(group).Location);
            // The TeamCode of the saved registration names the group whose projects are listed.
            var teamCode = (await server.Get<GeneralMedicalExaminationContentClientServices>().GetPERegisterInfoAsync(saved.PECode)).TeamCode;
            Assert.Contains(await UnitGroupClientServices.GetUnitGroupDetailsListByUnitGroupCode(teamCode), p => p.ProjectNumber == "XM0005");

            // The MedicalNo of the examination result is the registration's PECode.
            var found = await registers.GetCondtionAsync(p => p.MedicalNo == saved.PECode);
            Assert.Equal(("T21赵六", 45), (found.Name, found.Age));
            // An unknown MedicalNo gives null.
            Assert.Null(await registers.GetCondtionAsync(p => p.MedicalNo == "T21-NONE"));

            var visits = server.Get<OccupationalDiseasesClientServices>();
            // The visits record is fetched with the list row and bundles the registration and the
            // person; the person's PID is the ID number that was sent.
            var record = await visits.GetOccupationalDiseasesRegisterInfoRecordAsync(row);
            Assert.Equal((saved.PECode, person.IdNumber), (record.PatientRegister.PECode, record.Person.PID));
            // The archive found by that PID points back to the registration through MedicalNo.
            var archive = await server.Get<MedicalArchiveClientServices>().GetOccupationalDiseasesMedicalArchiveAsync(record.Person.PID);
            Assert.Equal(saved.PECode, archive.MedicalNo);
            Assert.Null(await visits.GetOccupationalDiseasesRegisterInfoRegisterInfoRecordAsync("T21-NONE"));

            // Sending the stored answer again, PEID included, succeeds, and the search still finds
            // one row with the same PEID, so no second registration is made.
            Assert.True((await HttpGroupRegister.Insert(new POSTRegisterModel { RegisterInfoDto = inserted.DataAs<RegisterInfoDTO>() })).Success);
            Assert.Equal(saved.PEID, Assert.Single(await server.Get<TeamClientServices>().SearchFindListAsync(today)).PEID);
        }
    }
}
