/*
 * Examination result: loads one examinee by PE code and shows the person, the archive and the examination-result entries as a tree.
 */
using System.Windows;
using System.Windows.Controls;
using VELRINIX.PEIS.PEClient.ViewModel;
using VELRINIX.PEIS.PEClient.ViewModel.OccupationalDiseases;

namespace VELRINIX.PEIS.PEClient.View.OccupationalDiseases.Team
{
    public partial class ExaminationResultPage : Page
    {
        private readonly ExaminationResultViewModel viewModel;

        public ExaminationResultPage()
        {
            InitializeComponent();
            DataContext = viewModel = ViewModelLocator.ExaminationResultViewModel;
        }

        private void Search_Click(object sender, RoutedEventArgs e)
        {
            PageTasks.Run(() => viewModel.InitAsync());
        }
    }
}
