/*
 * Group report: search by the criteria record, list a person's unfinished projects, load the
 * report definitions and print.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using VELRINIX.PEIS.DTO.BookingSystem.PE;
using VELRINIX.PEIS.PEClient.ViewModel;
using VELRINIX.PEIS.PEClient.ViewModel.OccupationalDiseases.Team;

namespace VELRINIX.PEIS.PEClient.View.OccupationalDiseases.Team
{
    public partial class PEReportPage : Page
    {
        private readonly PEReportViewModel viewModel;

        public PEReportPage()
        {
            InitializeComponent();
            viewModel = ViewModelLocator.PEReportViewModel;
            // The search and the report load read the criteria record and expect it assigned.
            viewModel.RegisterInfoSearchDto ??= new RegisterInfoDTO();
            DataContext = viewModel;
        }

        private void Reports_Click(object sender, RoutedEventArgs e)
        {
            PageTasks.Run(() => viewModel.Init());
        }

        private void RegisterGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (RegisterGrid.SelectedItem != null) viewModel.DetailedCmd.Execute(RegisterGrid.SelectedItem);
        }
    }
}
