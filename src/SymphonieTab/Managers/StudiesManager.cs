/*
 * Gives the tablet UI access to remote quotation, transaction, construction and VAT operations
 * through one ServiceWrapper over IERPService, converting service contracts to and from UI models
 * with the shared AutoMapper configuration. Every method follows the same pattern: a
 * FaultException carrying a BusinessFault is rethrown to the caller, while any other exception is
 * logged and swallowed. The method then returns null or, for plain Task methods, completes as if
 * it had succeeded. Transaction and construction queries read the company and user from
 * UserManager's static session, which must be filled before they are called.
 */
using ZALDATIX.ERP.Model.DTO;
using ZALDATIX.ERP.Model.Enum;
using ZALDATIX.ERP.Model.Service;
using ZALDATIX.ERP.TabletApplication.ERPServiceReference;
using ZALDATIX.ERP.TabletApplication.ViewModel;
using ZALDATIX.ERP.UI.Shared.Configuration;
using ZALDATIX.ERP.UI.Shared.Model;
using ZALDATIX.ERP.UI.Shared.Model.Construction;
using ZALDATIX.ERP.UI.Shared.Model.Studies;
using ZALDATIX.ERP.UI.Shared.Tools.Service;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;

namespace ZALDATIX.ERP.TabletApplication.Managers
{
    internal class StudiesManager
    {
        /// <summary>
        /// Created once per manager and shared by every call; each request goes through its
        /// ExecuteAsync with a lambda that picks the service operation.
        /// </summary>
        private readonly ServiceWrapper<IERPService> _erpService;
        public StudiesManager()
        {
            _erpService = new ServiceWrapper<IERPService>();
        }
        public async Task<SimpleDecimalValueDisplay[]> GetVATsAsync()
        {
            try
            {
                return await _erpService.ExecuteAsync(service => service.VATs_GetAllAsync());
            }
            catch (FaultException<Accecia.Framework.Exception.Faults.BusinessFault>) { throw; }
            catch (Exception ex)
            {
                // The inner exception, when present, is passed as the logged exception so its
                // details are recorded, while the outer message is used as the text.
                ViewModelLocator.Log.Error(ex.Message, ex.InnerException ?? ex);
            }
            // Null here means a non-business failure that was already logged, so callers must
            // check for it.
            return null;
        }
        public async Task<IEnumerable<BQuotationToList>> Quotation_SelectAsync(Quotation_SelectRequest req)
        {
            try
            {
                // Unlike Transaction_SelectAsync, the request is sent as given, with no company id
                // filled in from the session.
                var selectResult = await _erpService.ExecuteAsync(service => service.Quotation_SelectAsync(req));
                return AutoMapperConfiguration.Mapper.Map<IEnumerable<BQuotationToList>>(selectResult);
            }
            catch (FaultException<Accecia.Framework.Exception.Faults.BusinessFault>) { throw; }
            catch (Exception ex)
            {
                ViewModelLocator.Log.Error(ex.Message, ex.InnerException ?? ex);
            }
            return null;
        }


        public async Task<Tuple<BQuotationToEdit, BTransactionToList>> Quotation_GetForEditAsync(int quotationId)
        {
            try
            {
                var getResult = await _erpService.ExecuteAsync(service => service.Quotation_GetForEditAsync(quotationId));
                // A missing Id marks a quotation that does not exist yet: it gets exactly one
                // blank line to start editing from, replacing any lines that came back. If
                // getResult or its Quotation is null, the NullReferenceException falls to the
                // general catch and the method returns null.
                if (!getResult.Quotation.Id.HasValue)
                {
                    getResult.Quotation.Lines = new List<QuotationLine>()
                    {
                        new QuotationLine()
                    };
                }
                else
                {
                    // Existing lines are sorted by LineIndex, so indexes 3, 1, 2 become 1, 2, 3; a
                    // null Lines list stays null because of the null-conditional operators.
                    getResult.Quotation.Lines = getResult.Quotation.Lines?.OrderBy(l => l.LineIndex)?.ToList();
                }
                var quoteToEdit = AutoMapperConfiguration.Mapper.Map<BQuotationToEdit>(getResult.Quotation);
                // Any state at or below zero, such as the enum's default of 0, is treated as
                // EnCours.
                if ((int)quoteToEdit.State <= 0)
                {
                    quoteToEdit.State = QuotationState.EnCours;
                }
                // The model is flagged as loaded before totals are recomputed, and RefreshCalculs
                // runs on the lines as ordered above.
                quoteToEdit.IsLoaded = true;
                quoteToEdit.RefreshCalculs();
                return new Tuple<BQuotationToEdit, BTransactionToList>(quoteToEdit, AutoMapperConfiguration.Mapper.Map<BTransactionToList>(getResult.Transaction));
            }
            catch (FaultException<Accecia.Framework.Exception.Faults.BusinessFault>) { throw; }
            catch (Exception ex)
            {
                ViewModelLocator.Log.Error(ex.Message, ex.InnerException ?? ex);
            }
            return null;
        }
        internal async Task<int?> Quotation_EditAsync(BQuotationToEdit itemToEdit)
        {
            try
            {
                // Mapping back to the service contract happens inside the try, so a mapping
                // failure is logged and yields null just like a service failure.
                var mappedRequest = AutoMapperConfiguration.Mapper.Map<QuotationToEdit>(itemToEdit);

                // The int? from the service is passed through, so a null result can come either
                // from the service or from a logged failure.
                return await _erpService.ExecuteAsync(service => service.Quotation_EditAsync(mappedRequest));
            }
            catch (FaultException<Accecia.Framework.Exception.Faults.BusinessFault>) { throw; }
            catch (Exception ex)
            {
                ViewModelLocator.Log.Error(ex.Message, ex.InnerException ?? ex);
            }
            return null;
        }
        internal async Task Quotation_SetStateAsync(int id, QuotationState newState)
        {
            try
            {
                // Apart from BusinessFault, a failure here is only logged, so the caller gets no
                // signal that the state change did not happen.
                await _erpService.ExecuteAsync(service => service.Quotation_SetStateAsync(id, newState));
            }
            catch (FaultException<Accecia.Framework.Exception.Faults.BusinessFault>) { throw; }
            catch (Exception ex)
            {
                ViewModelLocator.Log.Error(ex.Message, ex.InnerException ?? ex);
            }
        }
        internal async Task Quotation_DeleteAsync(int id)
        {
            try
            {
                await _erpService.ExecuteAsync(service => service.Quotation_DeleteAsync(id));
            }
            catch (FaultException<Accecia.Framework.Exception.Faults.BusinessFault>) { throw; }
            catch (Exception ex)
            {
                ViewModelLocator.Log.Error(ex.Message, ex.InnerException ?? ex);
            }
        }


        public async Task<IEnumerable<BTransactionToList>> Transaction_SelectAsync(Transaction_SelectRequest req)
        {
            // Overwrites the caller's request with the session company id before sending; this
            // runs outside the try, so a null req throws to the caller instead of being logged.
            req.CompanyId = UserManager.CompanyId;
            try
            {
                var selectResult = await _erpService.ExecuteAsync(service => service.Transaction_SelectAsync(req));
                return AutoMapperConfiguration.Mapper.Map<IEnumerable<BTransactionToList>>(selectResult);
            }
            catch (FaultException<Accecia.Framework.Exception.Faults.BusinessFault>) { throw; }
            catch (Exception ex)
            {
                ViewModelLocator.Log.Error(ex.Message, ex.InnerException ?? ex);
            }
            return null;
        }
        public async Task<BTransactionToEdit> GetTransactionToEditAsync(int transactionId)
        {
            try
            {
                var selectResult = await _erpService.ExecuteAsync(service => service.Transaction_GetForEditAsync(transactionId));
                return AutoMapperConfiguration.Mapper.Map<BTransactionToEdit>(selectResult);
            }
            catch (FaultException<Accecia.Framework.Exception.Faults.BusinessFault>) { throw; }
            catch (Exception ex)
            {
                ViewModelLocator.Log.Error(ex.Message, ex.InnerException ?? ex);
            }
            return null;
        }
        internal async Task<int?> Transaction_EditAsync(BTransactionToEdit itemToEdit)
        {
            try
            {
                var mappedRequest = AutoMapperConfiguration.Mapper.Map<TransactionToEdit>(itemToEdit);

                return await _erpService.ExecuteAsync(service => service.Transaction_EditAsync(mappedRequest));
            }
            catch (FaultException<Accecia.Framework.Exception.Faults.BusinessFault>) { throw; }
            catch (Exception ex)
            {
                ViewModelLocator.Log.Error(ex.Message, ex.InnerException ?? ex);
            }
            return null;
        }
        internal async Task Transaction_DeleteAsync(int transactionId)
        {
            try
            {
                await _erpService.ExecuteAsync(service => service.Transaction_DeleteAsync(transactionId));
            }
            catch (FaultException<Accecia.Framework.Exception.Faults.BusinessFault>) { throw; }
            catch (Exception ex)
            {
                ViewModelLocator.Log.Error(ex.Message, ex.InnerException ?? ex);
            }
        }

        /// <summary>
        /// The request is built from the filter and states plus the session's company and user;
        /// after UserManager.Disconnect, UserId is null while CompanyId keeps its last value.
        /// </summary>
        public async Task<IEnumerable<BConstructionToList>> Construction_SelectAsync(string filter, int states)
        {
            Construction_SelectRequest req = new Construction_SelectRequest
            {
                Filter = filter,
                States = states,
                CompanyId = UserManager.CompanyId,
                UserId = UserManager.UserId
            };
            try
            {
                var selectResult = await _erpService.ExecuteAsync(service => service.Construction_SelectAsync(req));
                return AutoMapperConfiguration.Mapper.Map<IEnumerable<BConstructionToList>>(selectResult);
            }
            catch (FaultException<Accecia.Framework.Exception.Faults.BusinessFault>) { throw; }
            catch (Exception ex)
            {
                ViewModelLocator.Log.Error(ex.Message, ex.InnerException ?? ex);
            }
            return null;
        }
    }
}
