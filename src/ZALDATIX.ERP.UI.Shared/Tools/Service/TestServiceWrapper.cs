using System;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.DependencyInjection;

namespace ZALDATIX.ERP.UI.Shared.Tools.Service
{
    /// <summary>
    /// Pings a service (its PingAsync operation) through a client taken from <see cref="Ioc.Default"/>.
    /// </summary>
    public class TestServiceWrapper<TService> where TService : class
    {
        /// <summary>
        /// Returns the service's answer to Ping, or null when none of the tries gets one.
        /// </summary>
        public async Task<string> TestAsync(int nbRetries)
        {
            for (int i = 0; i < Math.Max(1, nbRetries); i++)
            {
                TService service = null;
                try
                {
                    service = Ioc.Default.GetRequiredService<TService>();
                    var answer = await (Task<string>)typeof(TService).GetMethod("PingAsync").Invoke(service, null);
                    ServiceWrapper<TService>.Close(service);
                    return answer;
                }
                catch
                {
                    ServiceWrapper<TService>.Abort(service);
                }
            }

            return null;
        }
    }
}
