/*
 * Runs one call against a service client resolved from the Ioc container and releases that client
 * afterwards. The overload without a result wraps the call, so both overloads share one
 * close-or-abort path.
 */
using System;
using System.ServiceModel;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.DependencyInjection;

namespace ZALDATIX.ERP.UI.Shared.Tools.Service
{
    /// <summary>
    /// Calls a service through a new client taken from <see cref="Ioc.Default"/>, then closes the client,
    /// or aborts it when the call or the closing fails.
    /// </summary>
    public class ServiceWrapper<TService> where TService : class
    {
        public async Task<TResult> ExecuteAsync<TResult>(Func<TService, Task<TResult>> call)
        {
            var service = Ioc.Default.GetRequiredService<TService>();
            try
            {
                var result = await call(service);
                // Close runs only after a successful call, and it catches a failure while closing
                // by aborting, so the result is still returned.
                Close(service);
                return result;
            }
            catch
            {
                // A failed call aborts the client and rethrows the same exception with its stack
                // trace kept.
                Abort(service);
                throw;
            }
        }

        public async Task ExecuteAsync(Func<TService, Task> call)
        {
            await ExecuteAsync(async service =>
            {
                await call(service);
                return true;
            });
        }

        internal static void Close(TService service)
        {
            if (service is ICommunicationObject client)
            {
                try
                {
                    // A faulted channel cannot be closed gracefully, so it is aborted; a service
                    // that is not an ICommunicationObject is left as it is.
                    if (client.State == CommunicationState.Faulted)
                        client.Abort();
                    else
                        client.Close();
                }
                catch
                {
                    client.Abort();
                }
            }
        }

        internal static void Abort(TService service)
        {
            (service as ICommunicationObject)?.Abort();
        }
    }
}
