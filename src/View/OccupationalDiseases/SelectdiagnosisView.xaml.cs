/*
 * Lets the user pick one diagnosis advice. The caller sets DataContext to a
 * SelectdiagnosisViewModel; Enter in the pinyin box looks the code up, and the select button
 * passes this window to SelectCmd, which closes it.
 */
using System;
using System.Windows;
using System.Windows.Input;
using VELRINIX.PEIS.PEClient.ViewModel.OccupationalDiseases;

namespace VELRINIX.PEIS.PEClient.View.OccupationalDiseases
{
    public partial class SelectdiagnosisView : Window
    {
        public SelectdiagnosisView()
        {
            InitializeComponent();
        }

        private async void PinyinBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter && DataContext is SelectdiagnosisViewModel viewModel)
            {
                try
                {
                    await viewModel.PinyinCodeSelectAsync(PinyinBox.Text);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }
    }
}
