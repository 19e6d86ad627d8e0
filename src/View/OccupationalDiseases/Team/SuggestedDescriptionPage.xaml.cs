/*
 * Suggested description: lists medical advice texts, optionally filtered by department, and
 * selects one.
 */
using System.Windows;
using System.Windows.Controls;
using VELRINIX.PEIS.PEClient.ViewModel;
using VELRINIX.PEIS.PEClient.ViewModel.OccupationalDiseases.Team;

namespace VELRINIX.PEIS.PEClient.View.OccupationalDiseases.Team
{
    public partial class SuggestedDescriptionPage : Page
    {
        private readonly SuggestedDescriptionViewModel viewModel;
        private bool initialized;

        public SuggestedDescriptionPage()
        {
            InitializeComponent();
            DataContext = viewModel = ViewModelLocator.SuggestedDescriptionViewModel;
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Like the other pages, the flag stops a repeated Loaded event from calling Init again
            // for this page instance.
            if (initialized) return;
            initialized = true;
            // Init is called directly rather than through PageTasks.Run, so an exception from it
            // is not caught by a message box here.
            viewModel.Init();
        }
    }
}
