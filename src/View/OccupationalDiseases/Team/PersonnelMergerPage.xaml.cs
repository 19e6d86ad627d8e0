/*
 * Personnel merger: a person's archives loaded by ID-card number, editable in place, and the save
 * that hands the modified ones on.
 */
using System.Windows;
using System.Windows.Controls;
using VELRINIX.PEIS.PEClient.ViewModel;
using VELRINIX.PEIS.PEClient.ViewModel.OccupationalDiseases.Team;

namespace VELRINIX.PEIS.PEClient.View.OccupationalDiseases.Team
{
    public partial class PersonnelMergerPage : Page
    {
        private readonly PersonnelMergerViewModel viewModel;
        private bool initialized;

        public PersonnelMergerPage()
        {
            InitializeComponent();
            DataContext = viewModel = ViewModelLocator.PersonnelMergerViewModel;
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            if (initialized) return;
            initialized = true;
            PageTasks.Run(() => viewModel.InitAsync());
        }

        private void Load_Click(object sender, RoutedEventArgs e)
        {
            PageTasks.Run(() => viewModel.LoadMedicalArchivesAsync(viewModel.ArchivePID));
        }
    }
}
