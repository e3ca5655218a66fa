// Stand-in for the ERP server: hosts SecurityService, ERPService and FileService on the addresses of
// App.config until Enter or Ctrl+C.
using System;
using System.Configuration;
using System.ServiceModel;
using System.Threading;

namespace ErpServices
{
    public static class Program
    {
        public static void Main()
        {
            var data = Data.Seed(DateTime.Today);
            var hosts = new[]
            {
                Open(new SecurityService(data), typeof(ISecurityService), "SecurityServiceAddress"),
                Open(new ERPService(data), typeof(IERPService), "ERPServiceAddress"),
                Open(new FileService(), typeof(IFileService), "FileServiceAddress")
            };

            Console.WriteLine("ERP stub server running; Enter or Ctrl+C stops it.");
            var stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                stop.Set();
            };
            // Without a console input (started in the background), only Ctrl+C or a signal stops it
            if (Console.ReadLine() == null)
                stop.WaitOne();

            foreach (var host in hosts)
                host.Close();
        }

        private static ServiceHost Open(object service, Type contract, string addressKey)
        {
            var address = ConfigurationManager.AppSettings[addressKey];
            var host = new ServiceHost(service);
            host.AddServiceEndpoint(contract, new BasicHttpBinding { MaxReceivedMessageSize = 64 * 1024 * 1024 }, address);
            host.Open();
            Console.WriteLine($"{contract.Name} on {address}");
            return host;
        }
    }
}
