/*
 * Carries one supply entry of a construction's daily report to and from the service, mapped both
 * ways by name with BConstructionReportSupplyToEdit.
 */
using System;

namespace ZALDATIX.ERP.Model.DTO
{
    public class ConstructionReportSupplyToEdit
    {
        public int? ReportId { get; set; }
        public int? TransactionId { get; set; }
        public DateTime InputDate { get; set; }
        public int? ArticleId { get; set; }
        public string ProviderName { get; set; }
        public string DocRef { get; set; }
        public string QuantityUnit { get; set; }
        public decimal? UnitPrice { get; set; }
        public decimal? Quantity { get; set; }
        public int? UserId { get; set; }
    }
}
