/*
 * Registers every client service of this library (each class named …ClientServices) and the
 * generic REST repository, so that view models receive them through their constructors.
 */
using System.Linq;
using Microsoft.Extensions.DependencyInjection;

namespace VELRINIX.PEIS.ClientInfrastructure.Common.RestServices
{
    public static class ClientServicesRegistration
    {
        public static IServiceCollection AddClientServices(this IServiceCollection services)
        {
            services.AddTransient(typeof(IRestRepository<>), typeof(RestRepository<>));
            foreach (var type in typeof(ClientServicesRegistration).Assembly.GetTypes()
                .Where(t => t.IsClass && !t.IsAbstract && t.Name.EndsWith("ClientServices")))
            {
                services.AddTransient(type);
            }
            return services;
        }
    }
}
