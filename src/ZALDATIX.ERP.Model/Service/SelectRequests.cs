/*
 * Request objects for select and search calls, kept as plain auto-properties with no checks, so
 * any value, including a zero company id or a null date, is kept as set.
 */
using System;

namespace ZALDATIX.ERP.Model.Service
{
    public class Construction_SelectRequest
    {
        public int CompanyId { get; set; }
        public int? UserId { get; set; }
        public string Filter { get; set; }
        public int States { get; set; }
    }

    public class Transaction_SelectRequest
    {
        public int CompanyId { get; set; }
    }

    public class Worker_SelectRequest
    {
        public int CompanyId { get; set; }
        public string Filter { get; set; }
        public bool OnlyActiveWorkers { get; set; }
        public int? TransactionId { get; set; }
    }

    public class Article_SelectRequest
    {
        public int CompanyId { get; set; }
        public bool OnlyActives { get; set; }
        public int Categories { get; set; }
    }

    /// <summary>
    /// This and Provider_SelectRequest below have no members, so every Zone_Select or
    /// Provider_Select request is the same empty object.
    /// </summary>
    public class Zone_SelectRequest
    {
    }

    public class Provider_SelectRequest
    {
    }

    public class ConstructionReportStaff_SelectRequest
    {
        public int? TransactionId { get; set; }
        /// <summary>
        /// Each bound is nullable, so either may be left unset; the same holds for the equipment
        /// and supply requests below.
        /// </summary>
        public DateTime? InputDateBegin { get; set; }
        public DateTime? InputDateEnd { get; set; }
        public bool OnlyTransactions { get; set; }
    }

    public class ConstructionReportEquipment_SelectRequest
    {
        public int? TransactionId { get; set; }
        public DateTime? InputDateBegin { get; set; }
        public DateTime? InputDateEnd { get; set; }
    }

    public class ConstructionReportSupply_SelectRequest
    {
        public int? TransactionId { get; set; }
        public DateTime? InputDateBegin { get; set; }
        public DateTime? InputDateEnd { get; set; }
    }

    public class ExpenseReport_SelectRequest
    {
        public int CompanyId { get; set; }
        public DateTime? DateStart { get; set; }
        public DateTime? DateEnd { get; set; }
        public int? TransactionId { get; set; }
        /// <summary>
        /// Unlike the nullable ids, this is a plain int, so leaving it unset gives zero rather than
        /// null.
        /// </summary>
        public int UserIdRequest { get; set; }
    }

    public class ExpenseReportCategorySearchRequest
    {
        public int CompanyId { get; set; }
    }
}
