/*
 * Carries one equipment entry of a construction's daily report to and from the service; AutoMapper
 * maps it both ways with BConstructionReportEquipmentToEdit, matching properties by name.
 */
using System;

namespace ZALDATIX.ERP.Model.DTO
{
    public class ConstructionReportEquipmentToEdit
    {
        public int? ReportId { get; set; }
        public int? TransactionId { get; set; }
        public DateTime InputDate { get; set; }
        public int? ArticleId { get; set; }
        public decimal? Duration { get; set; }
        public decimal? Quantity { get; set; }
        public bool Rented { get; set; }
        public string ProviderName { get; set; }
        public string DocRef { get; set; }
        public decimal? UnitPrice { get; set; }
        public decimal? Amount { get; set; }
        public int? UserId { get; set; }
    }
}
