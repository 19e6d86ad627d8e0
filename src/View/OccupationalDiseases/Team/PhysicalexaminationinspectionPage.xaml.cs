/*
 * Document files: shows the picture stored for one PE code and combination number.
 */
using System.Windows;
using System.Windows.Controls;
using VELRINIX.PEIS.PEClient.ViewModel;

namespace VELRINIX.PEIS.PEClient.View.OccupationalDiseases.Team
{
    public partial class PhysicalexaminationinspectionPage : Page
    {
        private readonly PhysicalexaminationinspectionModel viewModel;

        public PhysicalexaminationinspectionPage()
        {
            InitializeComponent();
            DataContext = viewModel = ViewModelLocator.PhysicalexaminationinspectionModel;
        }

        private void Show_Click(object sender, RoutedEventArgs e)
        {
            // Both texts are read here on the UI thread before the task starts, so the lambda
            // captures plain strings rather than touching the boxes later.
            string peCode = PECodeBox.Text;
            string combinationNumber = CombinationBox.Text;
            // Empty boxes pass empty strings through unchanged; a failure of GetPictures shows up
            // as a message box.
            PageTasks.Run(() => viewModel.GetPictures(peCode, combinationNumber));
        }
    }
}
