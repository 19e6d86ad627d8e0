/*
 * Carries a notification's caption and content; the virtual properties let the DevExpress POCO
 * machinery add change notification.
 */
using DevExpress.Mvvm.DataAnnotations;

namespace DXSampleNotificationSevice.ViewModel
{
    /// <summary>
    /// 自定义通知 分配窗体
    /// </summary>
    [POCOViewModel]
    public class CustomNotificationViewModel
    {
        public virtual string Caption { get; set; }
        public virtual string Content { get; set; }
    }
}
