/*
 * Carries one expense report to and from the service, mapped both ways with BExpenseReportToEdit.
 * It holds the transaction and worker ids with their display names, the input user, the day, the
 * category and the two amounts.
 */
using System;

namespace ZALDATIX.ERP.Model.DTO
{
    public class ExpenseReportToEdit
    {
        public int? Id { get; set; }
        public int CompanyId { get; set; }
        public int? TransactionId { get; set; }
        public string TransactionCode { get; set; }
        public string TransactionTitle { get; set; }
        public int? WorkerId { get; set; }
        public string WorkerFirstName { get; set; }
        public string WorkerLastName { get; set; }
        public int? WorkerUserId { get; set; }
        public int? InputUserId { get; set; }
        public DateTime Date { get; set; }
        public int? ExpenseCategoryId { get; set; }
        public decimal? AmountHT { get; set; }
        public decimal? AmountVAT { get; set; }
        public string Comment { get; set; }
    }
}
