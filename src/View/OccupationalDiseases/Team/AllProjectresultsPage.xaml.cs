/*
 * All project results: lists every project result of one PE code.
 */
using System.Windows;
using System.Windows.Controls;
using VELRINIX.PEIS.PEClient.ViewModel;

namespace VELRINIX.PEIS.PEClient.View.OccupationalDiseases.Team
{
    public partial class AllProjectresultsPage : Page
    {
        /// <summary>
        /// The page keeps the view model that ViewModelLocator hands it and binds the page to that
        /// same instance.
        /// </summary>
        private readonly AllProjectresultsModel viewModel;

        public AllProjectresultsPage()
        {
            InitializeComponent();
            DataContext = viewModel = ViewModelLocator.AllProjectresultsModel;
        }

        /// <summary>
        /// Hands Init the PE code exactly as typed in the box, empty text included; nothing here
        /// checks or trims it.
        /// </summary>
        private void Search_Click(object sender, RoutedEventArgs e)
        {
            viewModel.Init(PECodeBox.Text);
        }
    }
}
