/*
 * Base class shared by the client view models. It adds loading and notification flags that views
 * bind to, a modal message prompt, reflective calls to private methods, and tracking of the window
 * a view model drives. SetWindow stores the window that CloseWindow later closes. OnWindowClosed
 * is an empty hook that subclasses such as MainWindowViewModel override to clear shared state.
 */
using GalaSoft.MvvmLight;
using VELRINIX.PEIS.PEClient.Common;
using VELRINIX.PEIS.PEClient.View;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

namespace VELRINIX.PEIS.PEClient.ViewModel
{
    public class BaseViewModel : ViewModelBase, IUINotification
    {
        #region 通知
        /// <summary>
        /// These constants hold the same names the two notification properties pass when they raise
        /// change events.
        /// </summary>
        public const string IsShowNotificationPropertyName = "IsShowNotification";
        public const string NotificationContentPropertyName = "NotificationContent";
        /// <summary>
        /// Static, so one list is shared by every instance of every derived view model for the life
        /// of the process.
        /// </summary>
        public static List<BaseViewModel> OpenViewModelList { get; } = new List<BaseViewModel>();

        /// <summary>The base class's change event, so a subscriber through this type hears the changes too.</summary>
        public new event PropertyChangedEventHandler PropertyChanged { add => base.PropertyChanged += value; remove => base.PropertyChanged -= value; }

        private bool isLoading;
        private bool isShowNotification;
        private string notificationContent;

        /// <summary>
        /// 通知属性已更改
        /// </summary>
        /// <param name="propertyName"></param>
        public virtual void RaisePropertyChangedEvent(string propertyName)
        {
            RaisePropertyChanged(propertyName);
        }

        /// <summary>Sets the field and raises the change when the value differs.</summary>
        protected bool SetProperty<T>(ref T field, T value, string propertyName) => Set(propertyName, ref field, value);

        /// <summary>
        /// 正在加载中
        /// </summary>
        public bool IsLoading
        {
            get { return isLoading; }
            set { SetProperty(ref isLoading, value, "IsLoading"); }
        }

        /// <summary>
        /// 是否展示通知
        /// </summary>
        public bool IsShowNotification
        {
            get { return isShowNotification; }
            set { SetProperty(ref isShowNotification, value, nameof(IsShowNotification)); }
        }
        /// <summary>
        /// 通知内容
        /// </summary>
        public string NotificationContent
        {
            get { return notificationContent; }
            set { SetProperty(ref notificationContent, value, nameof(NotificationContent)); }
        }

        public Window Window { get; set; }

        /// <summary>
        /// 弹窗显示内容
        /// </summary>
        /// <param name="message"></param>
        public void ShowMessage(string message)
        {
            // A new prompt is built on each call, so each message gets its own prompt instance.
            QuantityPrompt prompt = new QuantityPrompt();
            prompt.SetMessage(message);
            prompt.ShowDialogWinow(prompt);
        }

        /// <summary>反射调用对应pirvate方法</summary>
        /// <param name="funcName">方法名称</param>
        public virtual void InvokePirvateMethod(string funcName, params object[] paramInfos)
        {
            VELRINIX.PEIS.PEClient.Extend.ReflectionExtension.InvokePirvateMethod(this, funcName, paramInfos);
        }
        #endregion

        /// <summary>
        /// 当前窗体
        /// </summary>
        /// <param name="window"></param>

        public void SetWindow(Window window)
        {
            // A null window is ignored, so an earlier window stays stored rather than being
            // cleared.
            if (window != null)
            {
                Window = window;
            }
        }

        /// <summary>
        /// 关闭窗体
        /// </summary>
        public void CloseWindow()
        {
            // Does nothing when no window was ever set.
            if (Window != null)
            {
                Window.Close();
            }
        }

        /// <summary>
        /// 窗体关闭后
        /// </summary>
        public virtual void OnWindowClosed()
        {
        }

        #region 等待面板、提示与日志
        /// <summary>等待面板：忙碌标志与提示文字</summary>
        public WaitPanelViewModel waitPanelVM { get; } = new WaitPanelViewModel();

        /// <summary>最近一次操作的状态（Saved / Revocation / Denied / Save failed）</summary>
        public string strState { get; set; }

        /// <summary>错误日志</summary>
        protected static readonly ClientLog Log = new ClientLog("Error");

        /// <summary>操作日志</summary>
        protected static readonly ClientLog ELog = new ClientLog("Operation");

        /// <summary>错误提示</summary>
        public void ShowError(string message) => ShowBox(message, "错误", MessageBoxButton.OK, MessageBoxImage.Error);

        /// <summary>信息提示</summary>
        public void ShowTipMesage(string message) => ShowBox(message, "提示", MessageBoxButton.OK, MessageBoxImage.Information);

        /// <summary>警告提示</summary>
        public void ShowWarning(string message) => ShowBox(message, "警告", MessageBoxButton.OK, MessageBoxImage.Warning);

        /// <summary>不阻塞调用方的错误提示</summary>
        public System.Threading.Tasks.Task ErrorNotificationAsync(string message) =>
            Application.Current.Dispatcher.InvokeAsync(() => ShowError(message)).Task;

        /// <summary>确定/取消提问，返回所按的按钮</summary>
        public MessageBoxResult ShowMessageBoxYesOrNo(string title, string message) =>
            ShowBox(message, title, MessageBoxButton.OKCancel, MessageBoxImage.Question);

        private static MessageBoxResult ShowBox(string message, string title, MessageBoxButton button, MessageBoxImage image) =>
            Application.Current.Dispatcher.Invoke(() => MessageBox.Show(message, title, button, image));
        #endregion
    }
}
