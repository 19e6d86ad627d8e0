/*
 * Starts the REST server stand-in on a free port of 127.0.0.1 with its seed data, once for all
 * tests, and points the client library's setting at it. Services come from the same registration
 * the client uses.
 */
using System;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.Extensions.DependencyInjection;
using VELRINIX.PEIS.ClientInfrastructure.Common.RestServices;
using VELRINIX.PEIS.ClientInfrastructure.SystemParams;
using Xunit;

namespace PEIS.Tests
{
    public class ServerFixture : IDisposable
    {
        private readonly WebApplication app;

        public IServiceProvider Services { get; }

        public ServerFixture()
        {
            app = PE.WebAPI.Server.Build(new[] { "--urls", "http://127.0.0.1:0" });
            app.StartAsync().GetAwaiter().GetResult();
            ProjectConfiguration.Instance.ServerUrl = app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First();
            Services = new ServiceCollection().AddClientServices().BuildServiceProvider();
        }

        public T Get<T>() => Services.GetRequiredService<T>();

        public void Dispose() => app.StopAsync().GetAwaiter().GetResult();
    }

    [CollectionDefinition("server")]
    public class ServerCollection : ICollectionFixture<ServerFixture>
    {
    }
}
