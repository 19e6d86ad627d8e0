/*
 * Stand-in for MahApps.Metro.Controls.Dialogs: the message dialog, shown here as WPF's modal
 * message box owned by the window. Affirmative gives an OK button, AffirmativeAndNegative OK and
 * Cancel. The settings' button texts are kept but not shown, as WPF's box has fixed buttons.
 */
using System.Threading.Tasks;
using System.Windows;
using MahApps.Metro.Controls;

namespace MahApps.Metro.Controls.Dialogs
{
    public enum MessageDialogStyle
    {
        Affirmative = 0,
        AffirmativeAndNegative = 1
    }

    public enum MessageDialogResult
    {
        Negative = 0,
        Affirmative = 1
    }

    public class MetroDialogSettings
    {
        public string AffirmativeButtonText { get; set; } = "OK";

        public string NegativeButtonText { get; set; } = "Cancel";
    }

    public static class DialogManager
    {
        /// <summary>
        /// Shows the message and returns, once it is closed, Affirmative for OK and Negative for
        /// Cancel (or for closing the box when it has a Cancel button).
        /// </summary>
        public static Task<MessageDialogResult> ShowMessageAsync(this MetroWindow window, string title, string message,
            MessageDialogStyle style = MessageDialogStyle.Affirmative, MetroDialogSettings settings = null)
        {
            MessageBoxButton buttons = style == MessageDialogStyle.Affirmative ? MessageBoxButton.OK : MessageBoxButton.OKCancel;
            MessageBoxResult answer = window != null
                ? MessageBox.Show(window, message, title, buttons)
                : MessageBox.Show(message, title, buttons);
            return Task.FromResult(answer == MessageBoxResult.OK ? MessageDialogResult.Affirmative : MessageDialogResult.Negative);
        }
    }
}
