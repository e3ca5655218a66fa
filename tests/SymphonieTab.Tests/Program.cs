using System.ServiceModel;
using CommunityToolkit.Mvvm.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;
using ZALDATIX.ERP.TabletApplication.ERPServiceReference;
using ZALDATIX.ERP.TabletApplication.FileServiceReference;
using ZALDATIX.ERP.TabletApplication.SecurityServiceReference;
using ZALDATIX.ERP.UI.Shared.Configuration;

namespace SymphonieTab.Tests
{
    /// <summary>
    /// The program's start as ViewModelLocator makes it, once for all the tests: the service clients
    /// (given their address here, since Mono's WCF cannot read the program's client endpoints) and the maps.
    /// No service listens on that address: every call fails as when the server does not answer.
    /// </summary>
    internal static class Program
    {
        private const string Address = "http://localhost:9/ZALDATIX/";

        static Program()
        {
            var binding = new BasicHttpBinding();
            Ioc.Default.ConfigureServices(new ServiceCollection()
                .AddTransient<ISecurityService>(_ => new SecurityServiceClient(binding, new EndpointAddress(Address + "SecurityService")))
                .AddTransient<IERPService>(_ => new ERPServiceClient(binding, new EndpointAddress(Address + "ERPService")))
                .AddTransient<IFileService>(_ => new FileServiceClient(binding, new EndpointAddress(Address + "FileService")))
                .BuildServiceProvider());

            AutoMapperConfiguration.Configure();
        }

        public static void Start()
        {
        }
    }
}
