/*
 * Shows a warning to the user in a message box.
 */
using System.Windows;

namespace VELRINIX.PEIS.Core.Helper
{
    public static class PopupMessageHelper
    {
        public static void ShowWarnMessage(string message) => MessageBox.Show(message, "警告", MessageBoxButton.OK, MessageBoxImage.Warning);
    }
}
