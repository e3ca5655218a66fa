/*
 * Shared base of the staff, equipment and supply entries, so that a screen can set their
 * transaction and day the same way whatever the kind of entry.
 */
using System;
using ZALDATIX.ERP.UI.Shared.Model.Studies;

namespace ZALDATIX.ERP.UI.Shared.Model.Construction
{
    /// <summary>
    /// What the daily reports of a construction share: the report, its transaction and its day.
    /// </summary>
    public abstract class BConstructionReportToEdit : MyObservableObject
    {
        private int? _reportId;
        public int? ReportId { get => _reportId; set => SetProperty(ref _reportId, value); }

        private int? _transactionId;
        public int? TransactionId { get => _transactionId; set => SetProperty(ref _transactionId, value); }

        private DateTime _inputDate;
        public DateTime InputDate { get => _inputDate; set => SetProperty(ref _inputDate, value); }

        /// <summary>
        /// Both overloads set only TransactionId: a construction gives its TransactionId, a
        /// transaction gives its Id, and a null argument clears it to null.
        /// </summary>
        public void SetTransaction(BConstructionToList construction)
        {
            TransactionId = construction?.TransactionId;
        }

        public void SetTransaction(BTransactionToList transaction)
        {
            TransactionId = transaction?.Id;
        }
    }
}
