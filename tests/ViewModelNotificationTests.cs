/*
 * A view model resolved as the client resolves it (registered as itself, then served by
 * AddPOCOViewModels) tells its page when a command replaces a list held in a virtual property.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Microsoft.Extensions.DependencyInjection;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.BasicSettings;
using VELRINIX.PEIS.ClientInfrastructure.Common.IocMapper;
using VELRINIX.PEIS.ClientInfrastructure.Common.RestServices;
using Xunit;

namespace PEIS.Tests
{
    /// <summary>Shaped as the client's view models: notifying base, a service in the constructor, a virtual list.</summary>
    public class MenuListViewModel : INotifyPropertyChanged
    {
        public MenuListViewModel(SysMenuClientServices menuService) => MenuService = menuService;

        public event PropertyChangedEventHandler PropertyChanged;

        public SysMenuClientServices MenuService { get; }

        public virtual List<string> TopMenus { get; set; }

        public virtual void RaisePropertyChanged([CallerMemberName] string propertyName = null) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        public void Load() => TopMenus = new List<string> { "登记" };
    }

    public class ViewModelNotificationTests
    {
        [Fact]
        public void ResolvedViewModelRaisesChangeWhenItsListIsReplaced()
        {
            var services = new ServiceCollection();
            services.AddTransient<MenuListViewModel>();
            services.AddClientServices();
            var viewModel = services.AddPOCOViewModels().BuildServiceProvider().GetRequiredService<MenuListViewModel>();
            var changed = new List<string>();
            viewModel.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

            viewModel.Load();

            Assert.NotNull(viewModel.MenuService);
            Assert.Equal(new[] { "TopMenus" }, changed);
        }
    }
}
