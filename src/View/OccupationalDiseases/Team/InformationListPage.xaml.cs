/*
 * Registration list: the register list, the current record's key fields, search, detail, add,
 * save and delete, plans and project codes, department mode and ID-card lookup.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using VELRINIX.PEIS.DTO.BookingSystem.PE;
using VELRINIX.PEIS.PEClient.ViewModel;
using VELRINIX.PEIS.PEClient.ViewModel.OccupationalDiseases;

namespace VELRINIX.PEIS.PEClient.View.OccupationalDiseases.Team
{
    public partial class InformationListPage : Page
    {
        private readonly InformationListViewModel viewModel;
        /// <summary>
        /// Set on the first Loaded event; WPF can raise Loaded again each time the page is put back
        /// into a visual tree, and InitAsync should run once per page instance.
        /// </summary>
        private bool initialized;

        public InformationListPage()
        {
            InitializeComponent();
            viewModel = ViewModelLocator.InformationListViewModel;
            // ChoiceMedicalPlanCmd adds to this list and expects it assigned.
            viewModel.MedicalPlanDtolist ??= new ObservableCollection<MedicalPlanTypeDTO>();
            DataContext = viewModel;
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            if (initialized) return;
            initialized = true;
            // Going through PageTasks.Run turns a failure of InitAsync into a message box instead
            // of letting it escape the async handler.
            PageTasks.Run(() => viewModel.InitAsync());
        }

        private void Refresh_Click(object sender, RoutedEventArgs e)
        {
            // Refresh reloads only the register list; it leaves the initialized flag and the other
            // lists as they are.
            PageTasks.Run(() => viewModel.GetAllRegisterInfo());
        }

        private void RegisterGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Double-clicking with no row selected does nothing; otherwise the selected row object
            // itself goes to the command as its parameter.
            if (RegisterGrid.SelectedItem != null) viewModel.DetailedCmd.Execute(RegisterGrid.SelectedItem);
        }

        private void CombinationGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Same rule as the register grid: the picked combination row is the command parameter.
            if (CombinationGrid.SelectedItem != null) viewModel.ChoiceProjectCodeCmd.Execute(CombinationGrid.SelectedItem);
        }

        private void MedicalPlanGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The picked plan row is the command parameter, and ChoiceMedicalPlanCmd adds to the
            // list assigned in the constructor.
            if (MedicalPlanGrid.SelectedItem != null) viewModel.ChoiceMedicalPlanCmd.Execute(MedicalPlanGrid.SelectedItem);
        }

        private void IdNumber_KeyDown(object sender, KeyEventArgs e)
        {
            // Every key press, not only Enter, is passed on with its event args as the command
            // parameter; no key is filtered here.
            viewModel.CertificatesNoCommand.Execute(e);
        }

        private void UnitNumber_KeyDown(object sender, KeyEventArgs e)
        {
            // As with the ID box, each key press reaches the command unfiltered.
            viewModel.EnterSelectCommand.Execute(e);
        }
    }
}
