/*
 * Runs a view model's task from a page's event handler and shows a failure in a message box, so
 * an exception in an event handler does not end the program; and hands a history editor's save a
 * window that is never shown, whose closing (on a successful save) closes the page's own window.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace VELRINIX.PEIS.PEClient.View.OccupationalDiseases.Team
{
    internal static class PageTasks
    {
        public static async void Run(Func<Task> task)
        {
            try
            {
                await task();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        public static void SaveThenClose(Page page, ICommand saveCmd)
        {
            Window saved = new Window();
            saved.Closed += (s, args) =>
            {
                MessageBox.Show("保存成功");
                (page.Parent as Window)?.Close();
            };
            saveCmd.Execute(saved);
        }
    }
}
