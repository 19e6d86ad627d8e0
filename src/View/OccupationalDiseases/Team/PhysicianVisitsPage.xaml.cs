/*
 * Physician visits: search registrations, pick one to load its archive, work and past history,
 * open, revoke and save history entries. The page gives 查询 its criteria object, and the view
 * model answers its messages (editors, card) while the page is shown.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using VELRINIX.PEIS.DTO.BookingSystem.PE;
using VELRINIX.PEIS.PEClient.ViewModel;
using VELRINIX.PEIS.PEClient.ViewModel.OccupationalDiseases.Team;

namespace VELRINIX.PEIS.PEClient.View.OccupationalDiseases.Team
{
    public partial class PhysicianVisitsPage : Page
    {
        private readonly PhysicianVisitsViewModel viewModel;

        public PhysicianVisitsPage()
        {
            InitializeComponent();
            DataContext = viewModel = ViewModelLocator.PhysicianVisitsViewModel;
            viewModel.RegisterInfoSearchDto = new RegisterInfoDTO();
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            viewModel.RegisterMessages();
        }

        private void Page_Unloaded(object sender, RoutedEventArgs e)
        {
            viewModel.Cleanup();
        }

        private void PECode_KeyDown(object sender, KeyEventArgs e)
        {
            viewModel.EnterSelectCommand.Execute(e);
        }

        private void RegisterGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (RegisterGrid.SelectedItem != null) viewModel.DetailedCmd.Execute(RegisterGrid.SelectedItem);
        }
    }
}
