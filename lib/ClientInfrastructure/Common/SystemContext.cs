/*
 * Process-wide client state: the service collection that RegisterInterface fills and that then
 * resolves what was registered in it, and the shared examination context values.
 */
using System;
using Microsoft.Extensions.DependencyInjection;

namespace VELRINIX.PEIS.ClientInfrastructure.Common
{
    public static class SystemContext
    {
        public static ServiceContainer ServiceProvider { get; } = new ServiceContainer();

        public static string Tags { get; set; } = string.Empty;

        public static string EPE_ID { get; set; } = string.Empty;
    }

    /// <summary>
    /// A ServiceCollection that is also its own provider: the provider is built at the first
    /// GetService and built again when registrations were added since.
    /// </summary>
    public class ServiceContainer : ServiceCollection, IServiceProvider
    {
        private ServiceProvider provider;
        private int builtCount = -1;

        public object GetService(Type serviceType)
        {
            if (provider == null || builtCount != Count)
            {
                provider = this.BuildServiceProvider();
                builtCount = Count;
            }
            return provider.GetService(serviceType);
        }
    }
}
