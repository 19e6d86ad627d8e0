using DevExpress.Xpf.Core;
using VELRINIX.PEIS.ClientInfrastructure.Common;
using VELRINIX.PEIS.PEClient.ViewModel;
using VELRINIX.PEIS.PEClient.ViewModel.OccupationalDiseases;
using System;
using System.Windows;

namespace VELRINIX.PEIS.PEClient
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public class App : Application
    {
        [STAThread]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "5.0.6.0")]
        public static void Main()
        {
            App app = new App();
            app.InitializeComponent();
            app.Run();
        }

        /// <summary>
        /// Shows a message on the UI thread; a confirmation asks OK or Cancel, a warning shows OK.
        /// </summary>
        public static System.Threading.Tasks.Task<DevExpress.Xpf.Core.MessageBoxResult> ShowMessageAsync(string title, string message, Core.Enums.GrowlType type = Core.Enums.GrowlType.Confirm)
        {
            return Current.Dispatcher.InvokeAsync(() => (DevExpress.Xpf.Core.MessageBoxResult)MessageBox.Show(message, title,
                type == Core.Enums.GrowlType.Confirm ? MessageBoxButton.OKCancel : MessageBoxButton.OK,
                type == Core.Enums.GrowlType.Confirm ? MessageBoxImage.Question : MessageBoxImage.Warning)).Task;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "5.0.6.0")]
        public void InitializeComponent()
        {
            #region 注册服务
            try
            {
                ApplicationThemeHelper.ApplicationThemeName = Theme.MetropolisLight.Name;
                if (RegisterInterface.RegisterInterfaceHandle(SystemContext.ServiceProvider))
                {
                    SystemContext.ServiceProvider.GetService(typeof(LoginViewModel));
                    SystemContext.ServiceProvider.GetService(typeof(AllProjectresultsModel));
                    SystemContext.ServiceProvider.GetService(typeof(TreeModel));
                    SystemContext.ServiceProvider.GetService(typeof(ProgressBarViewModel));
                    SystemContext.ServiceProvider.GetService(typeof(ReadViewModel));
                    ViewModelLocator.Initialization();
                    MainWindow = new View.LoginWindow();
                    MainWindow.Show();
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
            #endregion


        }
    }
}
