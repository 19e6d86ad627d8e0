/*
 * Group appointment registration: the imported persons saved as bookings of a unit, as the save
 * command does, are found again by unit, by name and on the registered list, through the service
 * its view model calls.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.Register;
using VELRINIX.PEIS.DTO;
using Xunit;

namespace PEIS.Tests
{
    [Collection("server")]
    public class GroupAppointmentTests
    {
        private readonly ServerFixture server;

        public GroupAppointmentTests(ServerFixture server) => this.server = server;

        /// <summary>
        /// Every booking from this helper has the same unit, group, department, unit type,
        /// registered flag and risk factors; only the name, ID card and sex differ, so the searches
        /// below can tell the two apart by those fields.
        /// </summary>
        private static MedicalAppointmentDTO Booking(string name, string idCard, string sex) => new MedicalAppointmentDTO
        {
            Name = name, IDCard = idCard, Sex = sex, PEUnitNumber = "T22U1", UnitGroupNumber = "T22G1", UnitGroupName = "T22噪声组",
            DepartmentsCode = "T22D1", IndividualOrUnit = "Unit", IsRegister = true, RiskFactors = "噪声;粉尘", AppointmentDate = System.DateTime.Now,
        };

        [Fact]
        public async Task SavedBookingsAreFoundByUnitAndName()
        {
            var bookings = server.Get<MedicalAppointmentClientServices>();
            // Both persons go in one save call, as a list.
            Assert.True((await bookings.SaveAsync(new List<MedicalAppointmentDTO> { Booking("T22张伟", "T22000019900101001X", "1"), Booking("T22李娜", "T220000199002020020", "0") })).success);

            var byUnit = await bookings.GetListAsync(new MedicalAppointmentSearchOption { PEUnitNumber = "T22U1" });
            Assert.Equal(2, byUnit.Count);
            // The risk factors come back as the same semicolon-joined string that was saved.
            Assert.All(byUnit, b => Assert.Equal("噪声;粉尘", b.RiskFactors));
            Assert.Equal("T220000199002020020", Assert.Single(await bookings.GetListAsync(new MedicalAppointmentSearchOption { PEUnitNumber = "T22U1", Name = "T22李娜" })).IDCard);
            // Sex 1, together with the shared unit type and flag, selects only the first booking.
            Assert.Equal("T22张伟", Assert.Single(await bookings.GetListAsync(new MedicalAppointmentSearchOption { PEUnitNumber = "T22U1", Sex = "1", IndividualOrUnit = "Unit", IsRegister = true })).Name);
            // A unit number that is only a prefix of T22U1 finds nothing, so the unit is matched
            // in full.
            Assert.Empty(await bookings.GetListAsync(new MedicalAppointmentSearchOption { PEUnitNumber = "T22U" }));
        }
    }
}
