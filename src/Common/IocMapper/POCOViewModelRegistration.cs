/*
 * Has the container build each view model as its ViewModelSource subclass, so that the view
 * model's public virtual auto-properties raise PropertyChanged when a command replaces them.
 * RegisterInterface calls it once all view models are registered.
 */
using System.ComponentModel;
using DevExpress.Mvvm.POCO;
using Microsoft.Extensions.DependencyInjection;

namespace VELRINIX.PEIS.ClientInfrastructure.Common.IocMapper
{
    public static class POCOViewModelRegistration
    {
        /// <summary>
        /// Each notifying type registered as itself is served, with the same lifetime, by its
        /// ViewModelSource subclass, which the container builds with the same constructor services.
        /// </summary>
        public static IServiceCollection AddPOCOViewModels(this IServiceCollection services)
        {
            for (int i = 0; i < services.Count; i++)
            {
                ServiceDescriptor descriptor = services[i];
                if (descriptor.ImplementationType == descriptor.ServiceType && typeof(INotifyPropertyChanged).IsAssignableFrom(descriptor.ServiceType))
                {
                    services[i] = new ServiceDescriptor(descriptor.ServiceType, ViewModelSource.GetPOCOType(descriptor.ServiceType), descriptor.Lifetime);
                }
            }
            return services;
        }
    }
}
