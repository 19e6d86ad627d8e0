/*
 * View model behind the sign-in window. It holds the typed user name and password, the flags and
 * visibilities that drive the login progress and buttons, and whether the triage view is shown. It
 * receives the user, system log and function configuration client services from the container.
 * Init must be called with the login window before anything uses Window. It hides that window in
 * both branches and turns the triage view off only for one configured project name.
 */
using GalaSoft.MvvmLight.Command;
using VELRINIX.Infrastructure.Common.DataResult;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.BasicSettings;
using VELRINIX.PEIS.ClientInfrastructure.Common;
using VELRINIX.PEIS.ClientInfrastructure.SystemParams;
using VELRINIX.PEIS.PEClient.View;
using VELRINIX.PEIS.PEClient.View.LoginComponentWindows;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using VELRINIX.PEIS.PEClient.View.OccupationalDiseases;

namespace VELRINIX.PEIS.PEClient.ViewModel
{
    public class LoginViewModel : BaseViewModel
    {
        /// <summary>
        /// Public with a setter, so callers may replace the user service after construction.
        /// </summary>
        public SysUserClientServices _userClientServices { get; set; }

        private SysLogClientServices _sysLogService;
        private FunctionConfigsClientServices _functionConfigsService;
        private string userName;
        private string password;

        public LoginViewModel(SysUserClientServices userClientServices, SysLogClientServices sysLogService, FunctionConfigsClientServices functionConfigsService)
        {
            _userClientServices = userClientServices;
            _sysLogService = sysLogService;
            _functionConfigsService = functionConfigsService;
            LoginCommand = new RelayCommand<Window>(async window => await Login(window));
            EnterPasswordCommand = new RelayCommand<KeyEventArgs>(async e =>
            {
                if (e != null && e.Key == Key.Enter) await Login(System.Windows.Window.GetWindow((DependencyObject)e.Source));
            });
            EnterFirstCommand = new RelayCommand<object>(next => (next as UIElement)?.Focus());
            ModifyPasswordCommand = new RelayCommand(() => new ModifyPasswordWindow(this).ShowDialog());
        }

        /// <summary>
        /// 登录：checks the user name and password with the server, logs the login, hides the
        /// login window and opens the main window; an empty or wrong password is refused with a
        /// message.
        /// </summary>
        public async Task Login(Window window)
        {
            if (string.IsNullOrWhiteSpace(UserName) || string.IsNullOrEmpty(Password))
            {
                ShowMessage("请输入用户名和密码");
                return;
            }
            Processing = true;
            Enable = false;
            IsShowLoginProgress = Visibility.Visible;
            try
            {
                JsonDataResult result = await _userClientServices.LoginAsync(UserName, Password);
                if (!result.Success)
                {
                    ShowMessage(result.Message);
                    return;
                }
                await _sysLogService.AddLogAsync(UserName, "登录", "用户登录");
                Init(window);
                var main = new MainWindow();
                if (main.DataContext is MainWindowViewModel mainViewModel)
                {
                    mainViewModel.User = UserName;
                    mainViewModel.Time = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
                }
                Application.Current.MainWindow = main;
                main.Show();
            }
            catch (Exception ex)
            {
                ShowMessage("登录失败：" + ex.Message);
            }
            finally
            {
                Processing = false;
                Enable = true;
                IsShowLoginProgress = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// 修改密码：the old password must be the stored one.
        /// </summary>
        public async Task<bool> ModifyPassword(string oldPassword, string newPassword)
        {
            if (string.IsNullOrEmpty(newPassword))
            {
                ShowMessage("新密码不能为空");
                return false;
            }
            JsonDataResult result = await _userClientServices.ModifyPasswordAsync(UserName, oldPassword, newPassword);
            ShowMessage(result.Message);
            return result.Success;
        }

        /// <summary>
        /// Field initializers run before the constructor body, so the project name is read once per
        /// instance at creation, and Init does not see later changes to the configuration.
        /// </summary>
        string SoftName = ClientInfrastructure.SystemParams.ProjectConfiguration.Instance.ProjectName;
        bool _IsShowTriageView = true;

        public bool IsShowTriageView
        {
            get { return _IsShowTriageView; }
            set
            {
                _IsShowTriageView = value;
                // With no argument, the MVVM Light call fills in the calling property name, here
                // IsShowTriageView. The same holds for the other setters in this class, which
                // raise the event even when the value is unchanged.
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// This property hides BaseViewModel.Window. Init sets this one and, through SetWindow,
        /// the base one that CloseWindow reads.
        /// </summary>
        public virtual Window Window { get; set; }

        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName
        {
            get { return userName; }
            set
            {
                userName = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 密码
        /// </summary>
        public string Password
        {
            get { return password; }
            set
            {
                password = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 登录进度：正在登录
        /// </summary>
        public const string ProcessingPropertyName = "Processing";
        private bool _processing;
        public bool Processing
        {
            get { return _processing; }
            set
            {
                _processing = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// 登录进度：进度条显示
        /// </summary>
        public const string IsShowLoginProgressPropertyName = "IsShowLoginProgress";
        /// <summary>
        /// The default Visibility value is Visible, so the progress bar and IsShow start visible
        /// until set.
        /// </summary>
        private Visibility _isShowLoginProgress;
        public Visibility IsShowLoginProgress
        {
            get { return _isShowLoginProgress; }
            set
            {
                _isShowLoginProgress = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// 按钮1
        /// </summary>
        public const string IsShowPropertyName = "IsShow";
        private Visibility _isShow;
        public Visibility IsShow
        {
            get { return _isShow; }
            set
            {
                _isShow = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 按钮2
        /// </summary>
        public const string EnablePropertyName = "Enable";
        private bool _enable;
        public bool Enable
        {
            get { return _enable; }
            set
            {
                _enable = value;
                RaisePropertyChanged();
            }
        }

        public void Init(Window window)
        {
            Window = window;
            SetWindow(window);
            // Throws NullReferenceException if the configured name is null. A null window argument
            // makes Window.Hide throw in either branch.
            if (SoftName.Equals("0"))
            {
                IsShowTriageView = false;
                Window.Hide();
            }
            else
            {
               
                    Window.Hide();
            };
        }

        /// <summary>
        /// 密码框Enter切换到用户名
        /// </summary>
        public RelayCommand<object> EnterFirstCommand
        {
            get; private set;
        }
        //登录
        public RelayCommand<Window> LoginCommand
        {
            get; private set;
        }

        //修改密码
        public RelayCommand ModifyPasswordCommand
        {
            get; private set;
        }

        //键盘登录
        public RelayCommand<KeyEventArgs> EnterPasswordCommand
        {
            get; private set;
        }


    }
}
