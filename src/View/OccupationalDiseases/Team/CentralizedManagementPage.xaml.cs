/*
 * Centralized management: search occupational registrations by date and load one person's
 * summaries, result details and projects.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using VELRINIX.PEIS.DTO.BookingSystem.PE;
using VELRINIX.PEIS.PEClient.ViewModel;
using VELRINIX.PEIS.PEClient.ViewModel.OccupationalDiseases.Team;

namespace VELRINIX.PEIS.PEClient.View.OccupationalDiseases.Team
{
    public partial class CentralizedManagementPage : Page
    {
        private readonly CentralizedManagementViewModel viewModel;

        public CentralizedManagementPage()
        {
            InitializeComponent();
            viewModel = ViewModelLocator.CentralizedManagementViewModel;
            // The search clears these lists first and expects them assigned.
            viewModel.MedicalSummaryDtos ??= new ObservableCollection<MedicalSummaryDTO>();
            viewModel.MedicalRecordDetailDtos ??= new ObservableCollection<MedicalRecordDetailDTO>();
            // 弃检项目 adds the group's projects to this list, which a double-click otherwise assigns first.
            viewModel.ProjectInformationList ??= new ObservableCollection<TJProjectCodeDTO>();
            DataContext = viewModel;
        }

        private void Search_KeyDown(object sender, KeyEventArgs e)
        {
            viewModel.EnterSelectCommand.Execute(e);
        }

        private void Search_Click(object sender, RoutedEventArgs e)
        {
            PageTasks.Run(() => viewModel.InitOccupationalDiseaseSearch());
        }

        private void RegisterGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (RegisterGrid.SelectedItem != null) viewModel.DetailedCmd.Execute(RegisterGrid.SelectedItem);
        }
    }
}
