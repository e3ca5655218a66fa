// Stand-in for the ERP server: the ERP operations that SymphonieTab calls, computed from the server's data.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using ZALDATIX.ERP.Model.DTO;
using ZALDATIX.ERP.Model.Service;

namespace ErpServices
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class ERPService : IERPService
    {
        private readonly Data _data;

        public ERPService(Data data)
        {
            _data = data;
        }

        public string Ping() => "ERPService " + DateTime.Now.ToString("O");

        private static bool Matches(string filter, params string[] values)
        {
            return string.IsNullOrWhiteSpace(filter)
                || values.Any(v => v != null && v.IndexOf(filter.Trim(), StringComparison.OrdinalIgnoreCase) >= 0);
        }

        private static bool InRange(DateTime day, DateTime? begin, DateTime? end)
        {
            return (begin == null || day.Date >= begin.Value.Date) && (end == null || day.Date <= end.Value.Date);
        }

        public ConstructionToList[] Construction_Select(Construction_SelectRequest req)
        {
            lock (_data)
                return _data.Constructions
                    .Where(c => c.CompanyId == req.CompanyId
                        && (req.States == 0 || (c.State & req.States) != 0)
                        && Matches(req.Filter, c.Code, c.Title))
                    .OrderBy(c => c.Code)
                    .Select(c => new ConstructionToList { TransactionId = c.TransactionId, Code = c.Code, Title = c.Title })
                    .ToArray();
        }

        public WorkerToList[] Worker_Select(Worker_SelectRequest req)
        {
            lock (_data)
                return _data.Workers
                    .Where(w => w.CompanyId == req.CompanyId
                        && (!req.OnlyActiveWorkers || w.IsActive)
                        && (req.TransactionId == null || w.TransactionIds.Contains(req.TransactionId.Value))
                        && Matches(req.Filter, w.FirstName, w.LastName))
                    .Select(w => new WorkerToList { Id = w.Id, FirstName = w.FirstName, LastName = w.LastName, UserId = w.UserId })
                    .ToArray();
        }

        public ZoneToList[] Zone_Select(Zone_SelectRequest req)
        {
            lock (_data)
                return _data.Zones.ToArray();
        }

        public ArticleToList[] Article_Select(Article_SelectRequest req)
        {
            lock (_data)
                return _data.Articles
                    .Where(a => a.CompanyId == req.CompanyId
                        && (a.Category & req.Categories) != 0
                        && (!req.OnlyActives || a.IsActive))
                    .Select(a => new ArticleToList { Id = a.Id, Name = a.Name })
                    .ToArray();
        }

        public ProviderToList[] Provider_Select(Provider_SelectRequest req)
        {
            lock (_data)
                return _data.Providers.ToArray();
        }

        public ExpenseReportCategoryToList[] ExpenseReportCategory_Search(ExpenseReportCategorySearchRequest req)
        {
            lock (_data)
                return _data.ExpenseCategories
                    .Where(c => c.CompanyId == req.CompanyId)
                    .Select(c => new ExpenseReportCategoryToList { Id = c.Id, Name = c.Name })
                    .ToArray();
        }

        #region Daily reports

        public ConstructionReportStaffToEdit[] ConstructionReportStaff_Select(ConstructionReportStaff_SelectRequest req)
        {
            lock (_data)
            {
                var reports = Select(_data.StaffReports, r => r.TransactionId, r => r.InputDate, req.TransactionId, req.InputDateBegin, req.InputDateEnd)
                    .Where(r => !req.OnlyTransactions || r.TransactionId != null)
                    .ToArray();
                foreach (var report in reports)
                {
                    var worker = _data.Workers.FirstOrDefault(w => w.Id == report.WorkerId);
                    report.WorkerFirstName = worker?.FirstName;
                    report.WorkerLastName = worker?.LastName;
                }
                return reports;
            }
        }

        public int? ConstructionReportStaff_Edit(ConstructionReportStaffToEdit track) =>
            Edit(_data.StaffReports, track, r => r.ReportId, (r, id) => r.ReportId = id);

        public void ConstructionReportStaff_Delete(int reportId) =>
            Delete(_data.StaffReports, r => r.ReportId == reportId);

        public void ConstructionReportStaff_CopyLastWorkingDay(int transactionId, DateTime forDate, int userIdForInput) =>
            CopyLastWorkingDay(_data.StaffReports, r => r.TransactionId, r => r.InputDate, transactionId, forDate, r => new ConstructionReportStaffToEdit
            {
                ReportId = _data.NewId(), TransactionId = r.TransactionId, InputDate = forDate, UserId = userIdForInput,
                WorkerId = r.WorkerId, ZoneId = r.ZoneId, Hours = r.Hours, Comment = r.Comment
            });

        public ConstructionReportEquipmentToEdit[] ConstructionReportEquipment_Select(ConstructionReportEquipment_SelectRequest req)
        {
            lock (_data)
                return Select(_data.EquipmentReports, r => r.TransactionId, r => r.InputDate, req.TransactionId, req.InputDateBegin, req.InputDateEnd).ToArray();
        }

        public int? ConstructionReportEquipment_Edit(ConstructionReportEquipmentToEdit track) =>
            Edit(_data.EquipmentReports, track, r => r.ReportId, (r, id) => r.ReportId = id);

        public void ConstructionReportEquipment_Delete(int reportId) =>
            Delete(_data.EquipmentReports, r => r.ReportId == reportId);

        public void ConstructionReportEquipment_CopyLastWorkingDay(int transactionId, DateTime forDate, int userIdForInput) =>
            CopyLastWorkingDay(_data.EquipmentReports, r => r.TransactionId, r => r.InputDate, transactionId, forDate, r => new ConstructionReportEquipmentToEdit
            {
                ReportId = _data.NewId(), TransactionId = r.TransactionId, InputDate = forDate, UserId = userIdForInput,
                ArticleId = r.ArticleId, Duration = r.Duration, Quantity = r.Quantity, Rented = r.Rented,
                ProviderName = r.ProviderName, DocRef = r.DocRef, UnitPrice = r.UnitPrice, Amount = r.Amount
            });

        public ConstructionReportSupplyToEdit[] ConstructionReportSupply_Select(ConstructionReportSupply_SelectRequest req)
        {
            lock (_data)
                return Select(_data.SupplyReports, r => r.TransactionId, r => r.InputDate, req.TransactionId, req.InputDateBegin, req.InputDateEnd).ToArray();
        }

        public int? ConstructionReportSupply_Edit(ConstructionReportSupplyToEdit track) =>
            Edit(_data.SupplyReports, track, r => r.ReportId, (r, id) => r.ReportId = id);

        public void ConstructionReportSupply_Delete(int reportId) =>
            Delete(_data.SupplyReports, r => r.ReportId == reportId);

        public void ConstructionReportSupply_CopyLastWorkingDay(int transactionId, DateTime forDate, int userIdForInput) =>
            CopyLastWorkingDay(_data.SupplyReports, r => r.TransactionId, r => r.InputDate, transactionId, forDate, r => new ConstructionReportSupplyToEdit
            {
                ReportId = _data.NewId(), TransactionId = r.TransactionId, InputDate = forDate, UserId = userIdForInput,
                ArticleId = r.ArticleId, ProviderName = r.ProviderName, DocRef = r.DocRef, QuantityUnit = r.QuantityUnit,
                UnitPrice = r.UnitPrice, Quantity = r.Quantity
            });

        private static IEnumerable<T> Select<T>(List<T> reports, Func<T, int?> transactionOf, Func<T, DateTime> dayOf,
            int? transactionId, DateTime? begin, DateTime? end)
        {
            return reports.Where(r => (transactionId == null || transactionOf(r) == transactionId) && InRange(dayOf(r), begin, end));
        }

        /// <summary>
        /// Inserts the item under a new id when it has none, else replaces the stored one; answers its id.
        /// </summary>
        private int? Edit<T>(List<T> items, T item, Func<T, int?> idOf, Action<T, int> setId)
        {
            lock (_data)
            {
                var id = idOf(item);
                if (id == null)
                {
                    id = _data.NewId();
                    setId(item, id.Value);
                }
                else
                {
                    var index = items.FindIndex(i => idOf(i) == id);
                    if (index < 0)
                        throw new FaultException($"No item has the id {id}.");
                    items.RemoveAt(index);
                }
                items.Add(item);
                return id;
            }
        }

        private void Delete<T>(List<T> items, Predicate<T> match)
        {
            lock (_data)
                items.RemoveAll(match);
        }

        /// <summary>
        /// Copies the reports of the latest earlier day that has any for the transaction onto forDate.
        /// </summary>
        private void CopyLastWorkingDay<T>(List<T> reports, Func<T, int?> transactionOf, Func<T, DateTime> dayOf,
            int transactionId, DateTime forDate, Func<T, T> copy)
        {
            lock (_data)
            {
                var earlier = reports.Where(r => transactionOf(r) == transactionId && dayOf(r).Date < forDate.Date).ToList();
                if (earlier.Count == 0)
                    return;

                var lastDay = earlier.Max(r => dayOf(r).Date);
                reports.AddRange(earlier.Where(r => dayOf(r).Date == lastDay).Select(copy).ToList());
            }
        }

        #endregion

        #region Expense reports

        public ExpenseReportToList[] ExpenseReport_Select(ExpenseReport_SelectRequest req)
        {
            lock (_data)
                return _data.ExpenseReports
                    .Where(e => e.Report.CompanyId == req.CompanyId
                        && e.Report.WorkerUserId == req.UserIdRequest
                        && (req.TransactionId == null || e.Report.TransactionId == req.TransactionId)
                        && InRange(e.Report.Date, req.DateStart, req.DateEnd))
                    .Select(e =>
                    {
                        var worker = _data.Workers.FirstOrDefault(w => w.Id == e.Report.WorkerId);
                        return new ExpenseReportToList
                        {
                            Id = e.Report.Id.Value,
                            Date = e.Report.Date,
                            WorkerUserId = e.Report.WorkerUserId,
                            WorkerFirstName = worker?.FirstName,
                            WorkerLastName = worker?.LastName,
                            ExpenseCategoryName = _data.ExpenseCategories.FirstOrDefault(c => c.Id == e.Report.ExpenseCategoryId)?.Name,
                            AmountHT = e.Report.AmountHT,
                            Comment = e.Report.Comment,
                            IsChecked = e.IsChecked,
                            IsExported = e.IsExported
                        };
                    })
                    .ToArray();
        }

        public ExpenseReportToEdit ExpenseReport_GetForEdit(int id)
        {
            lock (_data)
            {
                var report = _data.ExpenseReports.FirstOrDefault(e => e.Report.Id == id)?.Report;
                var construction = _data.Constructions.FirstOrDefault(c => c.TransactionId == report?.TransactionId);
                if (report != null)
                {
                    report.TransactionCode = construction?.Code;
                    report.TransactionTitle = construction?.Title;
                }
                return report;
            }
        }

        public int? ExpenseReport_Edit(ExpenseReportToEdit quotation)
        {
            lock (_data)
            {
                if (quotation.Id == null)
                {
                    quotation.Id = _data.NewId();
                    _data.ExpenseReports.Add(new ExpenseReport { Report = quotation });
                }
                else
                {
                    var stored = _data.ExpenseReports.FirstOrDefault(e => e.Report.Id == quotation.Id)
                        ?? throw new FaultException($"No expense report has the id {quotation.Id}.");
                    stored.Report = quotation;
                }
                return quotation.Id;
            }
        }

        public void ExpenseReport_Delete(int quotationId)
        {
            lock (_data)
                _data.ExpenseReports.RemoveAll(e => e.Report.Id == quotationId);
        }

        #endregion
    }
}
