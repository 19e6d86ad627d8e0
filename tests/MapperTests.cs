/*
 * The client's AutoMapper profile on the paths the registration screen takes: the server's answer
 * (a JSON object) read into the registration on screen, and a search row copied into it.
 */
using AutoMapper;
using Newtonsoft.Json.Linq;
using VELRINIX.PEIS.ClientInfrastructure.Common.IocMapper;
using VELRINIX.PEIS.DTO.BookingSystem.PE;
using Xunit;

namespace PEIS.Tests
{
    public class MapperTests
    {
        private readonly IMapper mapper = new MapperConfiguration(c => c.AddProfile<HqMapper>()).CreateMapper();

        [Fact]
        public void ServerAnswerAndSearchRowFillTheRegistrationOnScreen()
        {
            var onScreen = new RegisterInfoDTO { PECode = "PE-M1", IdNumber = "110101199001011234" };
            object answer = JObject.FromObject(new { PECode = "PE-M1", Age = 41, UnitNumber = "U01" });
            Assert.Same(onScreen, mapper.Map(answer, onScreen));
            Assert.Equal((41, "U01", "110101199001011234"), (onScreen.Age, onScreen.UnitNumber, onScreen.IdNumber));

            var copied = mapper.Map(new RegisterInfoSearchDTO { PECode = "PE-M2", PatientStatus = "2" }, new RegisterInfoDTO());
            Assert.Equal(("PE-M2", "2"), (copied.PECode, copied.PatientStatus));
        }
    }
}
