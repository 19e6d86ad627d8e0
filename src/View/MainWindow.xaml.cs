/*
 * The main window: top menus loaded from the server, the left menu of the chosen top menu, and a
 * tab per opened screen. A left menu's MenuUrl is the full type name of a Page in this assembly;
 * the page is created, put in a Frame and added to the view model's TabList. Closing the window
 * clears the shared state and ends the program (the hidden login window is still open).
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using VELRINIX.PEIS.PEClient.Model;
using VELRINIX.PEIS.PEClient.ViewModel;

namespace VELRINIX.PEIS.PEClient.View
{
    public partial class MainWindow : Window
    {
        private readonly MainWindowViewModel viewModel;

        public MainWindow()
        {
            InitializeComponent();
            DataContext = viewModel = ViewModelLocator.MainWindowViewModel;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            viewModel.GetTopMenus();
        }

        private void TopMenu_Click(object sender, RoutedEventArgs e)
        {
            if (((FrameworkElement)sender).DataContext is SysMenuModel top)
            {
                viewModel.LeftMenus = viewModel.GetLeftMenus(top.MenuName);
                viewModel.Menus = viewModel.LeftMenus?.SubItems;
                viewModel.RaisePropertyChangedEvent(nameof(MainWindowViewModel.Menus));
            }
        }

        private void LeftMenu_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (LeftMenu.SelectedItem is SysMenuModel menu)
            {
                OpenTab(menu);
                // Cleared so that clicking the same menu again opens or selects its tab again.
                LeftMenu.SelectedItem = null;
            }
        }

        private void OpenTab(SysMenuModel menu)
        {
            TabControlModel tab = viewModel.TabList.FirstOrDefault(t => t.Header == menu.MenuName);
            if (tab == null)
            {
                Type pageType = string.IsNullOrEmpty(menu.MenuUrl) ? null : Type.GetType(menu.MenuUrl);
                if (pageType == null)
                {
                    MessageBox.Show("找不到页面：" + menu.MenuUrl);
                    return;
                }
                object page;
                try
                {
                    page = Activator.CreateInstance(pageType);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("打开页面失败：" + (ex.InnerException ?? ex).Message);
                    return;
                }
                Frame frame = new Frame { Content = page, NavigationUIVisibility = NavigationUIVisibility.Hidden };
                tab = new TabControlModel { Header = menu.MenuName, Content = frame };
                viewModel.TabList.Add(tab);
            }
            Tabs.SelectedItem = tab;
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            viewModel.OnWindowClosed();
            Application.Current.Shutdown();
        }
    }
}
