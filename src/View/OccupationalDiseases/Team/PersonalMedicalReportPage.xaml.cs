/*
 * Personal report: the check-up records with their report names, search and export.
 */
using System.Collections.ObjectModel;
using System.Windows.Controls;
using VELRINIX.PEIS.DTO.BookingSystem.PE;
using VELRINIX.PEIS.PEClient.ViewModel;
using VELRINIX.PEIS.PEClient.ViewModel.OccupationalDiseases.Team;

namespace VELRINIX.PEIS.PEClient.View.OccupationalDiseases.Team
{
    public partial class PersonalMedicalReportPage : Page
    {
        private readonly PersonalMedicalReportViewModel viewModel;

        public PersonalMedicalReportPage()
        {
            InitializeComponent();
            viewModel = ViewModelLocator.PersonalMedicalReportViewModel;
            // The search walks the record list and expects it assigned.
            viewModel.RegisterInfoSearchDto ??= new RegisterInfoDTO();
            viewModel.RegisterInfoSearchDtoList ??= new ObservableCollection<RegisterInfoSearchDTO>();
            DataContext = viewModel;
        }
    }
}
