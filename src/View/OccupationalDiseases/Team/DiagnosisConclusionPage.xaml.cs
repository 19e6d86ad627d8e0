/*
 * Diagnosis conclusion: search occupational registrations by date, load one person's hazard
 * factors and conclusion, tick and fill the conclusion kinds and save.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using VELRINIX.PEIS.PEClient.ViewModel;
using VELRINIX.PEIS.PEClient.ViewModel.OccupationalDiseases.Team;

namespace VELRINIX.PEIS.PEClient.View.OccupationalDiseases.Team
{
    public partial class DiagnosisConclusionPage : Page
    {
        private readonly DiagnosisConclusionViewModel viewModel;

        public DiagnosisConclusionPage()
        {
            InitializeComponent();
            DataContext = viewModel = ViewModelLocator.Resolve<DiagnosisConclusionViewModel>();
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
