/*
 * Asks for the user name, the old and the new password, and changes the password through the
 * login view model.
 */
using System.Windows;
using VELRINIX.PEIS.PEClient.ViewModel;

namespace VELRINIX.PEIS.PEClient.View.LoginComponentWindows
{
    public partial class ModifyPasswordWindow : Window
    {
        private readonly LoginViewModel viewModel;

        public ModifyPasswordWindow(LoginViewModel viewModel)
        {
            InitializeComponent();
            DataContext = this.viewModel = viewModel;
        }

        private async void Confirm_Click(object sender, RoutedEventArgs e)
        {
            if (await viewModel.ModifyPassword(OldPassword.Password, NewPassword.Password))
            {
                Close();
            }
        }
    }
}
