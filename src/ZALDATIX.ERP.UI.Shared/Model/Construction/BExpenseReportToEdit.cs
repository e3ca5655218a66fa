/*
 * Editable expense report, bound by the screens and mapped both ways with ExpenseReportToEdit by
 * property name. Every setter uses the toolkit's SetProperty, so PropertyChanged fires only when a
 * value changes and nothing goes through the messenger.
 */
using System;

namespace ZALDATIX.ERP.UI.Shared.Model.Construction
{
    public class BExpenseReportToEdit : MyObservableObject
    {
        private int? _id;
        public int? Id { get => _id; set => SetProperty(ref _id, value); }

        /// <summary>
        /// CompanyId is not nullable, so a report whose company is never set carries 0.
        /// </summary>
        private int _companyId;
        public int CompanyId { get => _companyId; set => SetProperty(ref _companyId, value); }

        private int? _transactionId;
        public int? TransactionId { get => _transactionId; set => SetProperty(ref _transactionId, value); }

        /// <summary>
        /// The transaction's code and title, like the worker's names below, are stored beside their
        /// ids and are not refreshed when an id changes.
        /// </summary>
        private string _transactionCode;
        public string TransactionCode { get => _transactionCode; set => SetProperty(ref _transactionCode, value); }

        private string _transactionTitle;
        public string TransactionTitle { get => _transactionTitle; set => SetProperty(ref _transactionTitle, value); }

        private int? _workerId;
        public int? WorkerId { get => _workerId; set => SetProperty(ref _workerId, value); }

        private string _workerFirstName;
        public string WorkerFirstName { get => _workerFirstName; set => SetProperty(ref _workerFirstName, value); }

        private string _workerLastName;
        public string WorkerLastName { get => _workerLastName; set => SetProperty(ref _workerLastName, value); }

        private int? _workerUserId;
        public int? WorkerUserId { get => _workerUserId; set => SetProperty(ref _workerUserId, value); }

        private int? _inputUserId;
        public int? InputUserId { get => _inputUserId; set => SetProperty(ref _inputUserId, value); }

        /// <summary>
        /// Date is not nullable and holds DateTime.MinValue until it is set.
        /// </summary>
        private DateTime _date;
        public DateTime Date { get => _date; set => SetProperty(ref _date, value); }

        private int? _expenseCategoryId;
        public int? ExpenseCategoryId { get => _expenseCategoryId; set => SetProperty(ref _expenseCategoryId, value); }

        /// <summary>
        /// AmountHT and AmountVAT are kept apart; nothing here derives one from the other or
        /// computes a total.
        /// </summary>
        private decimal? _amountHT;
        public decimal? AmountHT { get => _amountHT; set => SetProperty(ref _amountHT, value); }

        private decimal? _amountVAT;
        public decimal? AmountVAT { get => _amountVAT; set => SetProperty(ref _amountVAT, value); }

        private string _comment;
        public string Comment { get => _comment; set => SetProperty(ref _comment, value); }
    }
}
