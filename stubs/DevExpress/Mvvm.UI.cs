/*
 * Stand-in for DevExpress.Mvvm.UI: the base of a toast notification activator, whose OnActivate
 * is called with the arguments and input data of an activated notification.
 */
using System.Collections.Generic;

namespace DevExpress.Mvvm.UI
{
    public abstract class ToastNotificationActivator
    {
        public abstract void OnActivate(string arguments, Dictionary<string, string> data);
    }
}
