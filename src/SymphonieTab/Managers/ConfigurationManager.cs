/*
 * Wraps ERP service calls for articles, zones and providers, sending each one through a single
 * ServiceWrapper built in the constructor. The select and get-for-edit methods catch any
 * exception, log it and return null, so callers must treat null as failure. Delete and activate
 * log and then rethrow. Article edit objects are converted between the client BArticleToEdit and
 * the service ArticleToEdit with the shared AutoMapper configuration. Article selection reads
 * UserManager.CompanyId, so it expects a signed-in user to have set that value.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ZALDATIX.ERP.Model.DTO;
using ZALDATIX.ERP.UI.Shared.Configuration;
using ZALDATIX.ERP.UI.Shared.Model.Configuration;
using ZALDATIX.ERP.UI.Shared.Tools.Service;
using ZALDATIX.ERP.TabletApplication.ERPServiceReference;
using ZALDATIX.ERP.TabletApplication.ViewModel;
using ZALDATIX.ERP.Model.Service;

namespace ZALDATIX.ERP.TabletApplication.Managers
{
    internal class ConfigurationManager
    {
        /// <summary>
        /// One wrapper per manager instance, shared by every method below.
        /// </summary>
        private readonly ServiceWrapper<IERPService> _erpService;

        public ConfigurationManager()
        {
            _erpService = new ServiceWrapper<IERPService>();
        }

        #region Article

        /// <summary>
        /// The caller's request object is changed in place, because its CompanyId is overwritten
        /// whatever the caller set. A failed call returns null, not an empty list.
        /// </summary>
        internal async Task<IEnumerable<ArticleToList>> Article_SelectAsync(Article_SelectRequest req)
        {
            try
            {
                // Utilisation de l'ID de la société de l'utilisateur connecté
                req.CompanyId = UserManager.CompanyId;
                return await _erpService.ExecuteAsync(service => service.Article_SelectAsync(req));
            }
            catch (System.Exception ex)
            {
                // Logs the outer message together with the inner exception when there is one,
                // otherwise with the exception itself.
                ViewModelLocator.Log.Error(ex.Message, ex.InnerException ?? ex);
            }
            return null;
        }

        internal async Task<BArticleToEdit> Article_GetForEditAsync(int id)
        {
            try
            {
                var getResult = await _erpService.ExecuteAsync(service => service.Article_GetForEditAsync(id));
                // A failure in either the service call or the mapping ends in the catch below and
                // yields null.
                return AutoMapperConfiguration.Mapper.Map<BArticleToEdit>(getResult);
            }
            catch (System.Exception ex)
            {
                ViewModelLocator.Log.Error(ex.Message, ex.InnerException ?? ex);
            }
            return null;
        }

        internal async Task<int?> Article_EditAsync(BArticleToEdit article)
        {
            try
            {
                var mappedRequest = AutoMapperConfiguration.Mapper.Map<ArticleToEdit>(article);
                var result = await _erpService.ExecuteAsync(service => service.Article_EditAsync(mappedRequest));
                // The id the service returns is written back into the caller's object, so the
                // edited instance carries it after the call.
                article.Id = result;
                return result;
            }
            catch (System.Exception ex)
            {
                ViewModelLocator.Log.Error(ex.Message, ex.InnerException ?? ex);
            }
            return null;
        }
                            
        internal async Task Article_DeleteAsync(int id)
        {
            try
            {
                await _erpService.ExecuteAsync(service => service.Article_DeleteAsync(id));
            }
            catch (System.Exception ex)
            {
                ViewModelLocator.Log.Error(ex.Message, ex.InnerException ?? ex);
                // Unlike the select methods, the failure reaches the caller after logging, and
                // `throw;` keeps the original stack trace.
                throw;
            }
        }

        internal async Task Article_ActivateAsync(int id)
        {
            try
            {
                await _erpService.ExecuteAsync(service => service.Article_ActivateAsync(id));
            }
            catch (System.Exception ex)
            {
                ViewModelLocator.Log.Error(ex.Message, ex.InnerException ?? ex);
                // Same rule as delete: logged, then rethrown with its stack trace kept.
                throw;
            }
        }

        #endregion

        #region Zone        

        internal async Task<IEnumerable<ZoneToList>> Zone_SelectAsync(Zone_SelectRequest req)
        {
            try
            {
                // The request is passed unchanged; unlike articles, no company filter is added
                // here.
                return await _erpService.ExecuteAsync(service => service.Zone_SelectAsync(req));
            }
            catch (System.Exception ex)
            {
                ViewModelLocator.Log.Error(ex.Message, ex.InnerException ?? ex);
            }
            return null;
        }
   
        #endregion

        #region Provider

        internal async Task<IEnumerable<ProviderToList>> Provider_SelectAsync(Provider_SelectRequest req)
        {
            try
            {
                // Also passed unchanged; a failure is logged and gives null.
                return await _erpService.ExecuteAsync(service => service.Provider_SelectAsync(req));
            }
            catch (System.Exception ex)
            {
                ViewModelLocator.Log.Error(ex.Message, ex.InnerException ?? ex);
            }
            return null;
        }

        #endregion
    }
}
