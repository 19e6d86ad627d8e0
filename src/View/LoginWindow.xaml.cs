/*
 * The sign-in window: user name, password (copied into the login view model on every change),
 * login and modify-password buttons and a progress bar shown while the login runs. Enter in the
 * user box moves to the password box, Enter in the password box logs in.
 */
using System.Windows;
using System.Windows.Input;
using VELRINIX.PEIS.PEClient.ViewModel;

namespace VELRINIX.PEIS.PEClient.View
{
    public partial class LoginWindow : Window
    {
        private readonly LoginViewModel viewModel;

        public LoginWindow()
        {
            InitializeComponent();
            viewModel = ViewModelLocator.LoginViewModel;
            // Visibility's default is Visible and Enable's is false, so the window starts with
            // the progress bar hidden and the login button enabled.
            viewModel.IsShowLoginProgress = Visibility.Collapsed;
            viewModel.Enable = true;
            DataContext = viewModel;
            Loaded += (s, e) => UserNameBox.Focus();
        }

        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            viewModel.Password = PasswordBox.Password;
        }

        private void UserNameBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                viewModel.EnterFirstCommand.Execute(PasswordBox);
            }
        }

        private void PasswordBox_KeyDown(object sender, KeyEventArgs e)
        {
            // The command itself ignores every key but Enter.
            viewModel.EnterPasswordCommand.Execute(e);
        }
    }
}
