/*
 * Runs a view model's task from a page's event handler and shows a failure in a message box, so
 * an exception in an event handler does not end the program.
 */
using System;
using System.Threading.Tasks;
using System.Windows;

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
    }
}
