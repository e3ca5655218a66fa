using System.ServiceModel;
using System.Threading;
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
    /// No service listens on that address: every call that no test answers (<see cref="Erp"/>) fails as when the server does not answer.
    /// </summary>
    internal static class Program
    {
        internal const string Address = "http://localhost:9/ZALDATIX/";

        /// <summary>
        /// The ERP service that a test sets for its own calls; without one, the address where no service listens.
        /// </summary>
        public static readonly AsyncLocal<ErpAnswers> Erp = new AsyncLocal<ErpAnswers>();

        /// <summary>
        /// A static constructor runs once per test run, whichever test touches Program first.
        /// </summary>
        static Program()
        {
            var binding = new BasicHttpBinding();
            // Transient means each resolve reads Erp.Value again. A view model built after a test
            // sets Erp gets that test's service, and otherwise a plain client to the dead address.
            Ioc.Default.ConfigureServices(new ServiceCollection()
                .AddTransient<ISecurityService>(_ => new SecurityServiceClient(binding, new EndpointAddress(Address + "SecurityService")))
                .AddTransient<IERPService>(_ => (IERPService)Erp.Value ?? new ERPServiceClient(binding, new EndpointAddress(Address + "ERPService")))
                .AddTransient<IFileService>(_ => new FileServiceClient(binding, new EndpointAddress(Address + "FileService")))
                .BuildServiceProvider());

            AutoMapperConfiguration.Configure();
        }

        /// <summary>
        /// This method is empty. Calling it only guarantees that the static constructor has run.
        /// </summary>
        public static void Start()
        {
        }
    }
}
