/*
 * Editable staff entry of a construction's daily report: which worker, in which zone, for how many
 * hours, with a comment. Setters notify only on a real change and do not broadcast through the
 * messenger.
 */
using ZALDATIX.ERP.Model.DTO;

namespace ZALDATIX.ERP.UI.Shared.Model.Construction
{
    public class BConstructionReportStaffToEdit : BConstructionReportToEdit
    {
        private int? _workerId;
        public int? WorkerId { get => _workerId; set => SetProperty(ref _workerId, value); }

        private string _workerFirstName;
        public string WorkerFirstName { get => _workerFirstName; set => SetProperty(ref _workerFirstName, value); }

        private string _workerLastName;
        public string WorkerLastName { get => _workerLastName; set => SetProperty(ref _workerLastName, value); }

        private int? _zoneId;
        public int? ZoneId { get => _zoneId; set => SetProperty(ref _zoneId, value); }

        private decimal? _hours;
        public decimal? Hours { get => _hours; set => SetProperty(ref _hours, value); }

        private string _comment;
        public string Comment { get => _comment; set => SetProperty(ref _comment, value); }

        /// <summary>
        /// Copies the worker's id and names in one step; a null worker clears all three, so no
        /// stale name stays beside a cleared id.
        /// </summary>
        public void SetWorker(WorkerToList worker)
        {
            WorkerId = worker?.Id;
            WorkerFirstName = worker?.FirstName;
            WorkerLastName = worker?.LastName;
        }
    }
}
