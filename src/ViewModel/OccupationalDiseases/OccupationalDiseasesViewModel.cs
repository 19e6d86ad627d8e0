/*
 * The occupational-disease case that is open: the person (registration) whose detail, work history
 * and past history the screens edit, the title and content that the case's window shows, and
 * whether its side panel is open. One instance is shared by the screens.
 */
using System.Threading.Tasks;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.Register;
using VELRINIX.PEIS.ClientInfrastructure.Common.RestServices;
using VELRINIX.PEIS.DTO.BookingSystem.PE;

namespace VELRINIX.PEIS.PEClient.ViewModel.OccupationalDiseases
{
    public class OccupationalDiseasesViewModel : BaseViewModel
    {
        public static OccupationalDiseasesViewModel Instance { get; } =
            new OccupationalDiseasesViewModel(new PatientRegisterClientServices(new RestRepository<RegisterInfoDTO>()));

        private readonly PatientRegisterClientServices patientRegisterClientServices;
        private string title;
        private string contentName;
        private bool isOpen;
        private TCasePersonDTO tCasePersonDto;

        public OccupationalDiseasesViewModel(PatientRegisterClientServices patientRegisterClientServices)
        {
            this.patientRegisterClientServices = patientRegisterClientServices;
        }

        public string Title
        {
            get { return title; }
            set { SetProperty(ref title, value, nameof(Title)); }
        }

        /// <summary>The content (a NavigatorParameter) that the case's window shows.</summary>
        public string ContentName
        {
            get { return contentName; }
            set { SetProperty(ref contentName, value, nameof(ContentName)); }
        }

        public bool IsOpen
        {
            get { return isOpen; }
            set { SetProperty(ref isOpen, value, nameof(IsOpen)); }
        }

        /// <summary>The open case's person; its TCaseID links the histories to the registration.</summary>
        public TCasePersonDTO TCasePersonDto
        {
            get { return tCasePersonDto; }
            set { SetProperty(ref tCasePersonDto, value, nameof(TCasePersonDto)); }
        }

        /// <summary>Opens the case of a registration: loads it by its IdRegisterInfo.</summary>
        public async Task InitPeDetail(string registerId)
        {
            TCasePersonDto = new TCasePersonDTO
            {
                TCaseID = registerId,
                RegisterInfo = await patientRegisterClientServices.GetRegisterInfoAsync(registerId)
            };
        }
    }

    /// <summary>The person of an open case.</summary>
    public class TCasePersonDTO
    {
        public string TCaseID { get; set; }

        public RegisterInfoDTO RegisterInfo { get; set; }
    }

    /// <summary>The contents that the case's window can show.</summary>
    public static class NavigatorParameter
    {
        public const string IndividualProjectAdjustment = "IndividualProjectAdjustment";
    }

    /// <summary>The ways a screen is entered.</summary>
    public static class ParameterKeyWords
    {
        public const string IsDetail = "详情";
    }
}
