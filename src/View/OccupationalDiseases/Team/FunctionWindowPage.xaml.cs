/*
 * Function window: search registrations, load one by PE code, look up a combination's items and
 * add or remove items for one person or a range of PE codes; the items chosen among the listed ones
 * become the items to add, and a double-click shows the person's case beside the list.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using VELRINIX.PEIS.DTO.BookingSystem.PE;
using VELRINIX.PEIS.PEClient.ViewModel;
using VELRINIX.PEIS.PEClient.ViewModel.OccupationalDiseases.Team;

namespace VELRINIX.PEIS.PEClient.View.OccupationalDiseases.Team
{
    public partial class FunctionWindowPage : Page
    {
        private readonly FunctionWindowViewModle viewModel;

        public FunctionWindowPage()
        {
            InitializeComponent();
            DataContext = viewModel = ViewModelLocator.FunctionWindowViewModle;
        }

        private void Search_KeyDown(object sender, KeyEventArgs e)
        {
            viewModel.EnterSelectCommand.Execute(e);
        }

        private void Search_Click(object sender, RoutedEventArgs e)
        {
            PageTasks.Run(() => viewModel.GetAllRegisterInfo());
        }

        private void LoadPECode_Click(object sender, RoutedEventArgs e)
        {
            string peCode = viewModel.PECode;
            PageTasks.Run(() => viewModel.InitOccupationalDiseaseSearchDtoAsync(peCode));
        }

        private void ChooseProjects_Click(object sender, RoutedEventArgs e)
        {
            var chosen = SelectedItemsGrid.SelectedItems.Cast<TJProjectCodeDTO>().ToList();
            PageTasks.Run(() => viewModel.ChooseProjectCodeDtos(chosen));
        }

        private void RegisterGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            viewModel.OccupationalDiseaseSearchDtoList = new ObservableCollection<RegisterInfoSearchDTO>(RegisterGrid.SelectedItems.Cast<RegisterInfoSearchDTO>());
        }

        private void RegisterGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (RegisterGrid.SelectedItem != null) viewModel.DetailedCmd.Execute(RegisterGrid.SelectedItem);
        }
    }
}
