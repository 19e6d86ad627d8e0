/*
 * Project detailed results: loads one PE code's summaries, result details and projects, and shows
 * the detailed result of a picked summary.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using VELRINIX.PEIS.PEClient.ViewModel;
using VELRINIX.PEIS.PEClient.ViewModel.OccupationalDiseases.Team;

namespace VELRINIX.PEIS.PEClient.View.OccupationalDiseases.Team
{
    public partial class ProjectDetailedResultsPage : Page
    {
        private readonly ProjectDetailedResultsViewModle viewModel;
        private bool initialized;

        public ProjectDetailedResultsPage()
        {
            InitializeComponent();
            DataContext = viewModel = ViewModelLocator.ProjectDetailedResultsViewModle;
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            if (initialized) return;
            initialized = true;
            PageTasks.Run(() => viewModel.InitAsync());
        }

        private void Search_Click(object sender, RoutedEventArgs e)
        {
            // The view model's search by PE code is private; it reads the bound PECode.
            try
            {
                viewModel.InvokePirvateMethod("Init", viewModel.PECode);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void SummaryGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (SummaryGrid.SelectedItem != null) viewModel.DetailedProjectCmd.Execute(SummaryGrid.SelectedItem);
        }
    }
}
