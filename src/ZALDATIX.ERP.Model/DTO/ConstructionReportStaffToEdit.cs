/*
 * Carries one staff entry of a construction's daily report, a worker's hours in a zone, to and
 * from the service; AutoMapper maps it both ways with BConstructionReportStaffToEdit.
 */
using System;

namespace ZALDATIX.ERP.Model.DTO
{
    public class ConstructionReportStaffToEdit
    {
        public int? ReportId { get; set; }
        public int? TransactionId { get; set; }
        public DateTime InputDate { get; set; }
        public int? WorkerId { get; set; }
        public string WorkerFirstName { get; set; }
        public string WorkerLastName { get; set; }
        public int? ZoneId { get; set; }
        public decimal? Hours { get; set; }
        public string Comment { get; set; }
        public int? UserId { get; set; }
    }
}
