/*
 * The wait panel a screen shows while it works: IsBusy turns it on, Message is the text shown.
 */
using GalaSoft.MvvmLight;

namespace VELRINIX.PEIS.PEClient.ViewModel
{
    public class WaitPanelViewModel : ObservableObject
    {
        private bool isBusy;
        private string message;

        public bool IsBusy
        {
            get { return isBusy; }
            set { Set(ref isBusy, value); }
        }

        public string Message
        {
            get { return message; }
            set { Set(ref message, value); }
        }
    }
}
