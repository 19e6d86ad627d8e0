/*
 * What a view model offers its view for loading and notification display.
 */
namespace VELRINIX.PEIS.PEClient.ViewModel
{
    public interface IUINotification
    {
        bool IsLoading { get; set; }

        bool IsShowNotification { get; set; }

        string NotificationContent { get; set; }

        void ShowMessage(string message);
    }
}
