/*
 * Group cancel: the unit list and the cancel command for a unit number.
 */
using System.Windows;
using System.Windows.Controls;
using VELRINIX.PEIS.PEClient.ViewModel;
using VELRINIX.PEIS.PEClient.ViewModel.OccupationalDiseases;

namespace VELRINIX.PEIS.PEClient.View.OccupationalDiseases.Team
{
    public partial class ReadPage : Page
    {
        private readonly ReadViewModel viewModel;
        private bool initialized;

        public ReadPage()
        {
            InitializeComponent();
            DataContext = viewModel = ViewModelLocator.ReadViewModel;
        }

        /// <summary>
        /// Loaded can fire more than once for the same page in WPF; the flag keeps InitAsync to a
        /// single run for each page instance.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            if (initialized) return;
            initialized = true;
            // Run through PageTasks so a failure in InitAsync shows as a message box.
            PageTasks.Run(() => viewModel.InitAsync());
        }
    }
}
