/*
 * Group appointment registration: load the groups and departments of the unit picked by name, import
 * personnel from Excel, search bookings (also by sex), tick hazard factors and save the
 * appointments to the group and department picked in their grids.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using VELRINIX.PEIS.PEClient.Model;
using VELRINIX.PEIS.PEClient.ViewModel;
using VELRINIX.PEIS.PEClient.ViewModel.Team;

namespace VELRINIX.PEIS.PEClient.View.OccupationalDiseases.Team
{
    public partial class GroupAppointmentRegistrationPage : Page
    {
        private readonly GroupAppointmentRegistrationModel viewModel;
        private bool initialized;

        public GroupAppointmentRegistrationPage()
        {
            InitializeComponent();
            viewModel = ViewModelLocator.GroupAppointmentRegistrationModel;
            // GetExcel and SelectRiskFactorsCmd add to these lists and expect them assigned.
            viewModel.ExcelImports ??= new ObservableCollection<ExcelImport>();
            viewModel.RiskFactorStrs ??= new List<CodeDictTreeModel>();
            DataContext = viewModel;
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            if (initialized) return;
            initialized = true;
            PageTasks.Run(() => viewModel.InitAsync());
        }

        private void LoadUnit_Click(object sender, RoutedEventArgs e)
        {
            string unitNumber = UnitNumberBox.SelectedValue as string;
            PageTasks.Run(async () =>
            {
                await viewModel.GetAllUnitGroup(unitNumber);
                await viewModel.GetAllDepartment(unitNumber);
            });
        }

        private void Search_Click(object sender, RoutedEventArgs e)
        {
            PageTasks.Run(() => viewModel.GetCondtionGroup());
        }

        private void SearchName_Click(object sender, RoutedEventArgs e)
        {
            string name = NameBox.Text;
            PageTasks.Run(() => viewModel.GetSearchName(name));
        }

        private void SearchSex_Click(object sender, RoutedEventArgs e)
        {
            string sex = SexBox.SelectedValue as string;
            PageTasks.Run(() => viewModel.GetCondtionGroupSex(sex));
        }

        private void SearchNameSex_Click(object sender, RoutedEventArgs e)
        {
            string name = NameBox.Text;
            string sex = SexBox.SelectedValue as string;
            PageTasks.Run(() => viewModel.GetSearchNameSex(name, sex));
        }
    }
}
