/*
 * One row of an expense report list, which names its category instead of giving its id and adds
 * checked and exported flags that ExpenseReportToEdit does not hold.
 */
using System;

namespace ZALDATIX.ERP.Model.DTO
{
    public class ExpenseReportToList
    {
        public int Id { get; set; }
        public DateTime Date { get; set; }
        public int? WorkerUserId { get; set; }
        public string WorkerFirstName { get; set; }
        public string WorkerLastName { get; set; }
        public string ExpenseCategoryName { get; set; }
        public decimal? AmountHT { get; set; }
        public string Comment { get; set; }
        public bool IsChecked { get; set; }
        public bool IsExported { get; set; }
    }
}
