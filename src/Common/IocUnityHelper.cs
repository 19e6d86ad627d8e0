/*
 * Resolves a view model from the application's container, as ViewModelLocator does.
 */
using VELRINIX.PEIS.PEClient.ViewModel;

namespace VELRINIX.PEIS.PEClient.Common
{
    public static class IocUnityHelper
    {
        public static T Resolve<T>() => ViewModelLocator.Resolve<T>();
    }
}
