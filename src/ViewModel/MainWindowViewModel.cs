/*
 * Drives the main window: the open function tabs, the top-level menus fetched from the server, the
 * left menu chosen among them, and the signed-in user and time text. CloseCommand removes a tab
 * and GetTopMenus loads TopMenus asynchronously. GetLeftMenus searches that list by name, so it
 * finds a menu only after the load has completed. Closing the window clears the shared examination
 * context.
 */
using GalaSoft.MvvmLight;
using Newtonsoft.Json;
using VELRINIX.Infrastructure.Common.DataResult;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.BasicSettings;
using VELRINIX.PEIS.ClientInfrastructure.Common;
using VELRINIX.PEIS.ClientInfrastructure.Common.RestServices;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using System.Collections.ObjectModel;
using VELRINIX.PEIS.PEClient.Model;
using System.Collections.Generic;
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using System;
using System.Linq;
using VELRINIX.PEIS.ClientInfrastructure.SystemParams;
using VELRINIX.PEIS.PEClient.View.OccupationalDiseases;
using VELRINIX.PEIS.PEClient.View.OccupationalDiseases.Team;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.PE;
using VELRINIX.PEIS.DTO.BookingSystem.PE;

namespace VELRINIX.PEIS.PEClient.ViewModel
{
    /// <summary>
    /// The DevExpress attribute makes virtual auto-properties raise change notifications only on
    /// instances created through ViewModelSource, as the container builds them (RegisterInterface).
    /// Instances built with new get no generated notification.
    /// </summary>
    [POCOViewModel]
    public class MainWindowViewModel : BaseViewModel
    {
        private SysMenuClientServices _menuService;

        public virtual ObservableCollection<TabControlModel> TabList { get; set; }
        public RelayCommand<TabControlModel> CloseCommand { get; internal set; }

        /// <summary>
        /// 切换左侧菜单名称
        /// </summary>
        public virtual int TabSelectedIndex { get; set; }


        public virtual List<SysMenuModel> TopMenus { get; set; }

        /// <summary>
        /// 左侧一级菜单栏
        /// </summary>
        public virtual SysMenuModel LeftMenus { get; set; }

        /// <summary>
        /// 左侧菜单
        /// </summary>
        public virtual List<SysMenuModel> Menus { get; set; }

        /// <summary>
        /// 菜单切换
        /// </summary>
        public virtual string selectMenus { get; set; }

        /// <summary>
        /// 当前登录人
        /// </summary>
        public virtual string User { get; set; }

        /// <summary>
        /// 时间
        /// </summary>
        public virtual string Time { get; set; }

        /// <summary>
        /// 实例化类
        /// </summary>
        /// <param name="menuService"></param>
        public MainWindowViewModel(SysMenuClientServices menuService)
        {
            _menuService = menuService;
            TabList = new ObservableCollection<TabControlModel>() { };
            CloseCommand = new RelayCommand<TabControlModel>(CloseTab);
        }


        /// <summary>
        /// 简易的关闭页面处理
        /// </summary>
        /// <param name="param"></param>
        void CloseTab(TabControlModel param)
        {
            // A null tab or one not in the list leaves TabList unchanged, and Remove drops only
            // the first matching entry.
            if (param != null)
            {
                TabList.Remove(param);
            }
        }

        /// <summary>
        /// Async void, so callers cannot await it. TopMenus keeps its old value, null at first,
        /// until the response arrives, and keeps it for good when success is false.
        /// </summary>
        public  async void GetTopMenus()
        {
            JsonDataResult resulttop = await _menuService.GetDataResultTopMenus();
            if (resulttop.success)
            {
                // The response data arrives loosely typed, so it is serialized back to JSON and
                // deserialized as a list of SysMenuModel.
                TopMenus = JsonConvert.DeserializeObject<List<SysMenuModel>>(JsonConvert.SerializeObject(resulttop.data));
            }
        }

        public SysMenuModel GetLeftMenus(string Name)
        {
            // Returns the first menu whose Name matches exactly, or null, also while TopMenus is
            // still null (not loaded yet, or the load failed).
            return TopMenus?.Where(t => t.MenuName == Name).FirstOrDefault();
        }

        public override void OnWindowClosed()
        {
            // Resetting these shared SystemContext values keeps values set during this window's
            // session from carrying into the next one.
            SystemContext.Tags = string.Empty;
            SystemContext.EPE_ID = string.Empty;
            base.OnWindowClosed();
        }
    }
}
