/*
 * Wraps the ERP service calls behind workers, construction site reports (staff, equipment,
 * supplies) and expense reports, so that view models work with mapped B-prefixed models instead of
 * service contracts. Every method sends its call through the one shared `_erpService` wrapper, and
 * most use AutoMapper to convert between the service types and the local models, in both
 * directions. Company and user ids come from `UserManager` at call time, so the user has to be set
 * before these methods are called. Failures are handled in three ways. Reads log and return null.
 * Worker and construction writes log and rethrow. Expense report methods rethrow `BusinessFault`
 * without logging, and log and swallow anything else.
 */
using ZALDATIX.ERP.Model.DTO;
using ZALDATIX.ERP.Model.Service;
using ZALDATIX.ERP.TabletApplication.ERPServiceReference;
using ZALDATIX.ERP.TabletApplication.ViewModel;
using ZALDATIX.ERP.UI.Shared.Configuration;
using ZALDATIX.ERP.UI.Shared.Model;
using ZALDATIX.ERP.UI.Shared.Model.Construction;
using ZALDATIX.ERP.UI.Shared.Model.Parameters;
using ZALDATIX.ERP.UI.Shared.Model.Studies;
using ZALDATIX.ERP.UI.Shared.Tools.Service;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

namespace ZALDATIX.ERP.TabletApplication.Managers
{
    internal class WorkerManager
    {
        /// <summary>
        /// Created once per manager and reused by every method, so all calls from one instance go
        /// through the same wrapper.
        /// </summary>
        private readonly ServiceWrapper<IERPService> _erpService;

        public WorkerManager()
        {
            // No parameters are given, so whatever the wrapper needs to set up the service must
            // come from its own defaults.
            _erpService = new ServiceWrapper<IERPService>();
        }

        /// <summary>
        /// Search entry point that returns a non-generic sequence. It always restricts results to
        /// active workers and passes no transaction. If the underlying select fails, the result is
        /// null, not an empty sequence.
        /// </summary>
        public async Task<System.Collections.IEnumerable> Worker_SearchAsync(string search)
        {
            return await Worker_SelectAsync(search, true);
        }


        #region Worker

        /// <summary>
        /// Builds the request from the filter and the current company. A null `transactionId`
        /// leaves the transaction criterion unset on the request. The service result is returned as
        /// is, without AutoMapper.
        /// </summary>
        internal async Task<IEnumerable<WorkerToList>> Worker_SelectAsync(string searchFilter, bool onlyActiveWorkers, int? transactionId = null)
        {
            var req = new Worker_SelectRequest()
            {
                CompanyId = UserManager.CompanyId,
                Filter = searchFilter,
                OnlyActiveWorkers = onlyActiveWorkers,
                TransactionId = transactionId,
            };
            try
            {
                return await _erpService.ExecuteAsync((service) => service.Worker_SelectAsync(req));
            }
            catch (Exception ex)
            {
                // The logged exception is the inner one when there is one, so for a wrapped fault
                // the log keeps the cause under the outer message.
                ViewModelLocator.Log.Error(ex.Message, ex.InnerException ?? ex);
            }

            // Reached only after an exception has been logged, so callers must check for null to
            // tell a failure apart from a real result.
            return null;
        }

        internal async Task<BWorkerToEdit> Worker_GetForEditAsync(int id)
        {
            try
            {
                var res = await _erpService.ExecuteAsync((service) => service.Worker_GetForEditAsync(id));
                // Maps the service's edit contract to the local `BWorkerToEdit`. A mapping error
                // is caught and logged like a service error, and also gives null.
                return AutoMapperConfiguration.Mapper.Map<BWorkerToEdit>(res);
            }
            catch(Exception ex)
            {
                ViewModelLocator.Log.Error(ex.Message, ex.InnerException ?? ex);
            }

            return null;
        }

        internal async Task<BWorkerToEdit> Worker_EditAsync(BWorkerToEdit worker)
        {
            try
            {
                // Maps the local model back to the service's `WorkerToEdit` contract before
                // sending it.
                var mappedRequest = AutoMapperConfiguration.Mapper.Map<WorkerToEdit>(worker);
                int? res = await _erpService.ExecuteAsync((service) => service.Worker_EditAsync(mappedRequest));
                // The id is written back only when the service returns one. Example: a new worker
                // with `Id` 0 and a result of 57 leaves with `Id` 57. A null result keeps the
                // caller's `Id`.
                if (res.HasValue)
                    worker.Id = res.Value;

                // Returns the same instance the caller passed in, changed in place, not a copy.
                return worker;
            }
            catch (Exception ex)
            {
                ViewModelLocator.Log.Error(ex.Message, ex.InnerException ?? ex);
            }
            return null;
        }
        /// <summary>
        /// Unlike the read methods, this one logs and then rethrows, so callers must handle the
        /// failure themselves.
        /// </summary>
        internal async Task Worker_DeleteAsync(int id)
        {
            try
            {
                await _erpService.ExecuteAsync((service) => service.Worker_DeleteAsync(id));
            }
            catch (Exception ex)
            {
                ViewModelLocator.Log.Error(ex.Message, ex.InnerException ?? ex);
                throw;
            }
        }
        /// <summary>
        /// Links an existing worker to a transaction. Failures are logged and rethrown, so the
        /// caller learns the link was not made.
        /// </summary>
        internal async Task Worker_AddInTransactionAsync(int workerId, int transactionId)
        {
            try
            {
                await _erpService.ExecuteAsync((service) => service.Worker_AddInTransactionAsync(workerId, transactionId));
            }
            catch (Exception ex)
            {
                ViewModelLocator.Log.Error(ex.Message, ex.InnerException ?? ex);
                throw;
            }
        }
        /// <summary>
        /// Failures are logged and rethrown, as in the other worker writes.
        /// </summary>
        internal async Task Worker_ActivateAsync(int id)
        {
            try
            {
                await _erpService.ExecuteAsync((service) => service.Worker_ActivateAsync(id));
            }
            catch (Exception ex)
            {
                ViewModelLocator.Log.Error(ex.Message, ex.InnerException ?? ex);
                throw;
            }
        }


        #endregion

        #region Reports

        /// <summary>
        /// Sends the caller's request unchanged, then maps the staff report lines to
        /// `BConstructionReportStaffToEdit`. Gives null on any failure.
        /// </summary>
        internal async Task<IEnumerable<BConstructionReportStaffToEdit>> ConstructionReportStaff_SelectAsync(ConstructionReportStaff_SelectRequest req)
        {
            try
            {
                var report = await _erpService.ExecuteAsync((service) => service.ConstructionReportStaff_SelectAsync(req));
                return AutoMapperConfiguration.Mapper.Map<IEnumerable<BConstructionReportStaffToEdit>>(report);
            }
            catch (Exception ex)
            {
                ViewModelLocator.Log.Error(ex.Message, ex.InnerException ?? ex);
            }
            return null;
        }

        internal async Task ConstructionReportStaff_EditAsync(BConstructionReportStaffToEdit edit)
        {
            try
            {
                var mappedEdit = AutoMapperConfiguration.Mapper.Map<ConstructionReportStaffToEdit>(edit);
                // Set after mapping, so the current user id replaces whatever the mapping put in
                // `UserId`. It may be null if no user is set.
                mappedEdit.UserId = UserManager.UserId;
                // The service's returned report id is stored on the caller's object, so after the
                // await `edit.ReportId` holds the saved report's id.
                edit.ReportId = await _erpService.ExecuteAsync((service) => service.ConstructionReportStaff_EditAsync(mappedEdit));
            }
            catch (Exception ex)
            {
                ViewModelLocator.Log.Error(ex.Message, ex.InnerException ?? ex);
                throw;
            }
        }

        internal async Task ConstructionReportStaff_CopyLastWorkingDayAsync(int transactionId, DateTime dateFor)
        {
            try
            {
                // With no current user the method does nothing and returns normally: no call is
                // made and nothing is logged, so the caller cannot tell it was skipped.
                if (UserManager.UserId != null)
                {
                    await _erpService.ExecuteAsync((service) => service.ConstructionReportStaff_CopyLastWorkingDayAsync(transactionId, dateFor, UserManager.UserId.Value));
                }
            }
            catch (Exception ex)
            {
                ViewModelLocator.Log.Error(ex.Message, ex.InnerException ?? ex);
                throw;
            }
        }
                
        /// <summary>
        /// Deletes by report id. Errors are logged and rethrown.
        /// </summary>
        internal async Task ConstructionReportStaff_DeleteAsync(int reportId)
        {
            try
            {
                await _erpService.ExecuteAsync((service) => service.ConstructionReportStaff_DeleteAsync(reportId));
            }
            catch (Exception ex)
            {
                ViewModelLocator.Log.Error(ex.Message, ex.InnerException ?? ex);
                throw;
            }
        }


        /// <summary>
        /// Same pattern as the staff select, for equipment lines mapped to
        /// `BConstructionReportEquipmentToEdit`.
        /// </summary>
        internal async Task<IEnumerable<BConstructionReportEquipmentToEdit>> ConstructionReportEquipment_SelectAsync(ConstructionReportEquipment_SelectRequest req)
        {
            try
            {
                var report = await _erpService.ExecuteAsync((service) => service.ConstructionReportEquipment_SelectAsync(req));
                return AutoMapperConfiguration.Mapper.Map<IEnumerable<BConstructionReportEquipmentToEdit>>(report);
            }
            catch (Exception ex)
            {
                ViewModelLocator.Log.Error(ex.Message, ex.InnerException ?? ex);
            }
            return null;
        }

        internal async Task ConstructionReportEquipment_EditAsync(BConstructionReportEquipmentToEdit edit)
        {
            try
            {
                var mappedEdit = AutoMapperConfiguration.Mapper.Map<ConstructionReportEquipmentToEdit>(edit);
                //Se il materiale non è in affitto, imposto i parametri di affitto a null
                if (mappedEdit.Rented == false)
                {
                    // Only the mapped request is cleared. The caller's `edit` object keeps its
                    // rental values even though they are not sent.
                    mappedEdit.ProviderName = null;
                    mappedEdit.DocRef = null;
                    mappedEdit.UnitPrice = null;
                    mappedEdit.Amount = null;
                }
                // The user id is stamped after the rental fields are cleared and before the call,
                // in the same order as the staff edit.
                mappedEdit.UserId = UserManager.UserId;
                // The returned id goes back onto the caller's model, as in the other report edits.
                edit.ReportId = await _erpService.ExecuteAsync((service) => service.ConstructionReportEquipment_EditAsync(mappedEdit));
            }
            catch (Exception ex)
            {
                ViewModelLocator.Log.Error(ex.Message, ex.InnerException ?? ex);
                throw;
            }
        }

        /// <summary>
        /// Copies the equipment entries forward for `dateFor`. It is skipped silently when no user
        /// id is available.
        /// </summary>
        internal async Task ConstructionReportEquipment_CopyLastWorkingDayAsync(int transactionId, DateTime dateFor)
        {
            try
            {
                if (UserManager.UserId != null)
                {
                    await _erpService.ExecuteAsync((service) => service.ConstructionReportEquipment_CopyLastWorkingDayAsync(transactionId, dateFor, UserManager.UserId.Value));
                }
            }
            catch (Exception ex)
            {
                ViewModelLocator.Log.Error(ex.Message, ex.InnerException ?? ex);
                throw;
            }
        }

        /// <summary>
        /// Errors are logged and rethrown.
        /// </summary>
        internal async Task ConstructionReportEquipment_DeleteAsync(int reportId)
        {
            try
            {
                await _erpService.ExecuteAsync((service) => service.ConstructionReportEquipment_DeleteAsync(reportId));
            }
            catch (Exception ex)
            {
                ViewModelLocator.Log.Error(ex.Message, ex.InnerException ?? ex);
                throw;
            }
        }


        /// <summary>
        /// Same select pattern for supply lines, mapped to `BConstructionReportSupplyToEdit`. Null
        /// on any failure.
        /// </summary>
        internal async Task<IEnumerable<BConstructionReportSupplyToEdit>> ConstructionReportSupply_SelectAsync(ConstructionReportSupply_SelectRequest req)
        {
            try
            {
                var report = await _erpService.ExecuteAsync((service) => service.ConstructionReportSupply_SelectAsync(req));
                return AutoMapperConfiguration.Mapper.Map<IEnumerable<BConstructionReportSupplyToEdit>>(report);
            }
            catch (Exception ex)
            {
                ViewModelLocator.Log.Error(ex.Message, ex.InnerException ?? ex);
            }
            return null;
        }

        internal async Task ConstructionReportSupply_EditAsync(BConstructionReportSupplyToEdit edit)
        {
            try
            {
                // Supply edits send every mapped field, with no clearing step like the one in the
                // equipment edit.
                var mappedEdit = AutoMapperConfiguration.Mapper.Map<ConstructionReportSupplyToEdit>(edit);
                mappedEdit.UserId = UserManager.UserId;
                // Stores the saved report id on the caller's object.
                edit.ReportId = await _erpService.ExecuteAsync((service) => service.ConstructionReportSupply_EditAsync(mappedEdit));
            }
            catch (Exception ex)
            {
                ViewModelLocator.Log.Error(ex.Message, ex.InnerException ?? ex);
                throw;
            }
        }

        /// <summary>
        /// Works like the staff and equipment copies and needs a current user id to make any call.
        /// </summary>
        internal async Task ConstructionReportSupply_CopyLastWorkingDayAsync(int transactionId, DateTime dateFor)
        {
            try
            {
                if (UserManager.UserId != null)
                {
                    await _erpService.ExecuteAsync((service) => service.ConstructionReportSupply_CopyLastWorkingDayAsync(transactionId, dateFor, UserManager.UserId.Value));
                }
            }
            catch (Exception ex)
            {
                ViewModelLocator.Log.Error(ex.Message, ex.InnerException ?? ex);
                throw;
            }
        }

        /// <summary>
        /// Errors are logged and rethrown.
        /// </summary>
        internal async Task ConstructionReportSupply_DeleteAsync(int reportId)
        {
            try
            {
                await _erpService.ExecuteAsync((service) => service.ConstructionReportSupply_DeleteAsync(reportId));
            }
            catch (Exception ex)
            {
                ViewModelLocator.Log.Error(ex.Message, ex.InnerException ?? ex);
                throw;
            }
        }


        /// <summary>
        /// The service list is returned without mapping.
        /// </summary>
        public async Task<IEnumerable<ExpenseReportToList>> ExpenseReport_SelectAsync(ExpenseReport_SelectRequest req)
        {
            try
            {
                return await _erpService.ExecuteAsync((service) => service.ExpenseReport_SelectAsync(req));
            }
            catch (FaultException<Accecia.Framework.Exception.Faults.BusinessFault>)
            {
                // A business fault is passed to the caller without being logged. Any other
                // exception is logged below and gives null.
                throw;
            }
            catch (Exception ex)
            {
                ViewModelLocator.Log.Error(ex.Message, ex.InnerException ?? ex);
            }

            return null;
        }

        /// <summary>
        /// Maps the service result to `BExpenseReportToEdit`. A business fault propagates, and any
        /// other error gives null.
        /// </summary>
        public async Task<BExpenseReportToEdit> ExpenseReport_GetForEditAsync(int id)
        {
            try
            {
                var res = await _erpService.ExecuteAsync((service) => service.ExpenseReport_GetForEditAsync(id));
                return AutoMapperConfiguration.Mapper.Map<BExpenseReportToEdit>(res);
            }
            catch (FaultException<Accecia.Framework.Exception.Faults.BusinessFault>)
            {
                throw;
            }
            catch (Exception ex)
            {
                ViewModelLocator.Log.Error(ex.Message, ex.InnerException ?? ex);
            }

            return null;
        }

        internal async Task<int?> ExpenseReport_EditAsync(BExpenseReportToEdit itemToEdit)
        {
            try
            {
                var mappedRequest = AutoMapperConfiguration.Mapper.Map<ExpenseReportToEdit>(itemToEdit);
                // Returns the id from the service. Null here can mean either a null service result
                // or a logged non-business failure.
                return await _erpService.ExecuteAsync((service) => service.ExpenseReport_EditAsync(mappedRequest));
            }
            catch (FaultException<Accecia.Framework.Exception.Faults.BusinessFault>)
            {
                throw;
            }
            catch (Exception ex)
            {
                ViewModelLocator.Log.Error(ex.Message, ex.InnerException ?? ex);
            }
            return null;
        }

        /// <summary>
        /// Only business faults reach the caller. Any other exception is logged and swallowed, so
        /// the task completes as if the delete had succeeded.
        /// </summary>
        internal async Task ExpenseReport_DeleteAsync(int id)
        {
            try
            {
                await _erpService.ExecuteAsync((service) => service.ExpenseReport_DeleteAsync(id));
            }
            catch (FaultException<Accecia.Framework.Exception.Faults.BusinessFault>)
            {
                throw;
            }
            catch (Exception ex)
            {
                ViewModelLocator.Log.Error(ex.Message, ex.InnerException ?? ex);
            }
        }

        public async Task<IEnumerable<ExpenseReportCategoryToList>> ExpenseReport_GetCategoriesAsync()
        {
            try
            {
                // The category search is built inline and filtered only by the current company id.
                return await _erpService.ExecuteAsync((service) => service.ExpenseReportCategory_SearchAsync(new ExpenseReportCategorySearchRequest()
                {
                    CompanyId = UserManager.CompanyId,
                }));
            }
            catch (FaultException<Accecia.Framework.Exception.Faults.BusinessFault>)
            {
                throw;
            }
            catch (Exception ex)
            {
                ViewModelLocator.Log.Error(ex.Message, ex.InnerException ?? ex);
            }

            // Reached only after a non-business exception, which has been logged.
            return null;
        }
        #endregion
    }
}
