/*
 * A modal message prompt: BaseViewModel.ShowMessage sets the text and shows it as a dialog. The
 * button is both default and cancel, so it, Enter and Esc close the prompt.
 */
using System.Windows;

namespace VELRINIX.PEIS.PEClient.View
{
    public partial class QuantityPrompt : Window
    {
        public QuantityPrompt()
        {
            InitializeComponent();
        }

        public void SetMessage(string message)
        {
            MessageText.Text = message;
        }

        /// <summary>
        /// Shows the given window as a dialog, owned by the application's main window when that
        /// one is visible.
        /// </summary>
        public bool? ShowDialogWinow(Window window)
        {
            Window owner = Application.Current?.MainWindow;
            if (owner != null && owner != window && owner.IsVisible)
            {
                window.Owner = owner;
                window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            return window.ShowDialog();
        }
    }
}
