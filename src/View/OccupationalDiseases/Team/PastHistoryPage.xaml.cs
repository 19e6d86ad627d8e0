/*
 * Past history: edits the view model's current past-history record, or adds a new one when none
 * is loaded. SaveCmd closes the window it is given once the save succeeds; here that is a window
 * that is never shown, whose closing tells the page the save went through and closes the window
 * the page is shown in, if it is one's content.
 */
using System.Windows;
using System.Windows.Controls;
using VELRINIX.PEIS.PEClient.ViewModel;
using VELRINIX.PEIS.PEClient.ViewModel.OccupationalDiseases.History;

namespace VELRINIX.PEIS.PEClient.View.OccupationalDiseases.Team
{
    public partial class PastHistoryPage : Page
    {
        private readonly PastHistoryViewModel viewModel;
        private bool initialized;

        public PastHistoryPage()
        {
            InitializeComponent();
            DataContext = viewModel = ViewModelLocator.PastHistoryViewModel;
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            if (initialized) return;
            initialized = true;
            PageTasks.Run(() => viewModel.InitAsync());
        }

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            PageTasks.SaveThenClose(this, viewModel.SaveCmd);
        }
    }
}
