/*
 * Message sent on MessageTokens.ReadCardInformationToken: the registration matched by the card read.
 */
using VELRINIX.PEIS.DTO.BookingSystem.PE;

namespace VELRINIX.PEIS.ClientInfrastructure.Event.Messager
{
    public class ReadFromCardResponse
    {
        public MedicalRegisterDTO patientRegisterDto { get; set; }
    }
}
