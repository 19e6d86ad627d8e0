/*
 * Physical examination inquiry: lists the check-ups between two dates (today by default).
 */
using System;
using System.Windows.Controls;
using VELRINIX.PEIS.PEClient.ViewModel;
using VELRINIX.PEIS.PEClient.ViewModel.OccupationalDiseases.Team;

namespace VELRINIX.PEIS.PEClient.View.OccupationalDiseases.Team
{
    public partial class PhysicalExaminationInquiryPage : Page
    {
        private readonly PhysicalExaminationInquiryViewModle viewModel;

        public PhysicalExaminationInquiryPage()
        {
            InitializeComponent();
            viewModel = ViewModelLocator.PhysicalExaminationInquiryViewModle;
            // DateTime.MinValue is what an unset DateTime holds, so only an unset date becomes
            // today; a date the view model already holds, for example from an earlier search, is
            // kept.
            if (viewModel.StartDateTime == DateTime.MinValue) viewModel.StartDateTime = DateTime.Today;
            // The end date follows the same rule on its own, so a set start date with an unset end
            // date gives a range from that start through today.
            if (viewModel.EndDateTime == DateTime.MinValue) viewModel.EndDateTime = DateTime.Today;
            DataContext = viewModel;
        }
    }
}
