/*
 * Diagnostic table: Enter in the barcode box loads one examination; the summary list, result
 * details, summary projects and advices are shown with the commands that rebuild, clear, abandon
 * or refresh them and open the diagnosis selection window.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using VELRINIX.PEIS.PEClient.ViewModel;
using VELRINIX.PEIS.PEClient.ViewModel.OccupationalDiseases.Team;

namespace VELRINIX.PEIS.PEClient.View.OccupationalDiseases.Team
{
    public partial class DiagnosticTablePage : Page
    {
        private readonly DiagnosticTableViewModel viewModel;
        private bool initialized;

        public DiagnosticTablePage()
        {
            InitializeComponent();
            DataContext = viewModel = ViewModelLocator.DiagnosticTableViewModel;
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            if (initialized) return;
            initialized = true;
            PageTasks.Run(() => viewModel.InitAsync());
        }

        private void Barcode_KeyDown(object sender, KeyEventArgs e)
        {
            // The command reads the code from the event's text box and does not check the key.
            if (e.Key == Key.Enter)
            {
                viewModel.DetailedCmd.Execute(e);
            }
        }

        private void SummaryGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (SummaryGrid.SelectedItem != null) viewModel.DetailedProjectCmd.Execute(SummaryGrid.SelectedItem);
        }

        private void DetailGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (DetailGrid.SelectedItem != null) viewModel.DetailedResultCmd.Execute(DetailGrid.SelectedItem);
        }
    }
}
