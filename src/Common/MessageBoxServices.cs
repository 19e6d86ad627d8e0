/*
 * Shows a plain information message to the user on the UI thread, with an OK button; the task
 * ends when the user closes the box.
 */
using System.Threading.Tasks;
using System.Windows;

namespace VELRINIX.PEIS.PEClient.Common
{
    public static class MessageBoxServices
    {
        public static Task ShowMessage(string message)
        {
            return Application.Current.Dispatcher.InvokeAsync(() =>
                MessageBox.Show(message, "提示", MessageBoxButton.OK, MessageBoxImage.Information)).Task;
        }
    }
}
