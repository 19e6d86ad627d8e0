/*
 * Abandoned registration: search occupational registrations by date, load one person's booked
 * items and mark the items chosen among them as abandoned.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using VELRINIX.PEIS.DTO.BookingSystem.PE;
using VELRINIX.PEIS.PEClient.ViewModel;
using VELRINIX.PEIS.PEClient.ViewModel.OccupationalDiseases.Team;

namespace VELRINIX.PEIS.PEClient.View.OccupationalDiseases.Team
{
    public partial class AbandonedRegistrationPage : Page
    {
        private readonly AbandonedRegistrationViewModel viewModel;

        public AbandonedRegistrationPage()
        {
            InitializeComponent();
            viewModel = ViewModelLocator.AbandonedRegistrationViewModel;
            // BatchBeductionCmd walks this list and expects it assigned.
            viewModel.SelectedItems ??= new ObservableCollection<TJProjectCodeDTO>();
            DataContext = viewModel;
        }

        private void Search_KeyDown(object sender, KeyEventArgs e)
        {
            viewModel.EnterSelectCommand.Execute(e);
        }

        private void BookedGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            viewModel.SelectedItems = new ObservableCollection<TJProjectCodeDTO>(BookedGrid.SelectedItems.Cast<TJProjectCodeDTO>());
        }

        private void RegisterGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (RegisterGrid.SelectedItem != null) viewModel.DetailedCmd.Execute(RegisterGrid.SelectedItem);
        }
    }
}
