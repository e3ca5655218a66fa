using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using Accecia.Framework.Exception.Faults;
using ZALDATIX.ERP.Model.DTO;
using ZALDATIX.ERP.Model.Service;
using ZALDATIX.ERP.TabletApplication.ERPServiceReference;

namespace SymphonieTab.Tests
{
    /// <summary>
    /// The ERP service of a test that sets it in <see cref="Program.Erp"/>: it answers the time tracker's calls from its
    /// lists and accepts and counts the daily reports' saves, or refuses them with a business fault while <see cref="RefuseSaves"/>
    /// is set, once <see cref="Gate"/> is done when a test sets one, or fails them when the gate fails. Its other calls go to
    /// the address where no service listens.
    /// </summary>
    internal sealed class ErpAnswers : ERPServiceClient, IERPService
    {
        public readonly List<WorkerToList> Workers = new List<WorkerToList>();
        public readonly List<ConstructionReportStaffToEdit> Staff = new List<ConstructionReportStaffToEdit>();
        public Task Gate;
        public bool RefuseSaves;
        public int Saves;

        /// <summary>
        /// The base client points at the address where no service listens, so every call not
        /// redefined here fails like an unanswered server.
        /// </summary>
        public ErpAnswers() : base(new BasicHttpBinding(), new EndpointAddress(Program.Address + "ERPService"))
        {
        }

        /// <summary>
        /// Without a Gate the answer completes synchronously. A failed Gate throws its exception
        /// here, before the answer runs.
        /// </summary>
        private async Task<T> Answer<T>(Func<T> answer)
        {
            if (Gate != null)
                await Gate;
            return answer();
        }

        /// <summary>
        /// Refused saves are counted too. A new report (null ReportId) gets 1000, and an existing
        /// one gets its own id back.
        /// </summary>
        private Task<int?> Save(int? reportId) => Answer<int?>(() =>
        {
            Saves++;
            if (RefuseSaves)
                throw new FaultException<BusinessFault>(new BusinessFault { Errors = { "Saisie refusée" } }, "Saisie refusée");
            return reportId ?? 1000;
        });

        /// <summary>
        /// These methods hide the client's methods. Because the class lists IERPService again,
        /// calls made through the interface reach them.
        /// </summary>
        public new Task<WorkerToList[]> Worker_SelectAsync(Worker_SelectRequest req) => Answer(() => Workers.ToArray());

        public new Task<ConstructionReportStaffToEdit[]> ConstructionReportStaff_SelectAsync(ConstructionReportStaff_SelectRequest req) =>
            Answer(() => Staff.Where(r => r.InputDate >= req.InputDateBegin && r.InputDate <= req.InputDateEnd).ToArray());

        public new Task<int?> ConstructionReportStaff_EditAsync(ConstructionReportStaffToEdit track) => Save(track.ReportId);

        public new Task<int?> ConstructionReportEquipment_EditAsync(ConstructionReportEquipmentToEdit track) => Save(track.ReportId);

        public new Task<int?> ConstructionReportSupply_EditAsync(ConstructionReportSupplyToEdit track) => Save(track.ReportId);
    }

    /// <summary>
    /// Stands for the program's dispatcher while a test runs a command: what the command awaits goes on at once,
    /// and what it lets through is returned.
    /// </summary>
    internal sealed class Dispatcher : SynchronizationContext
    {
        /// <summary>
        /// Only the last exception is kept.
        /// </summary>
        private Exception _failure;

        /// <summary>
        /// This runs the continuation inline instead of queuing it, so work resumed after an await
        /// goes on at once.
        /// </summary>
        public override void Post(SendOrPostCallback d, object state)
        {
            try
            {
                d(state);
            }
            catch (Exception ex)
            {
                // Exceptions from async void commands are posted here, so they are recorded
                // instead of being thrown.
                _failure = ex;
            }
        }

        public static Exception Run(Action commands)
        {
            var previous = Current;
            var dispatcher = new Dispatcher();
            SetSynchronizationContext(dispatcher);
            try
            {
                commands();
            }
            finally
            {
                // The previous context is restored even when commands throw, and such a
                // synchronous throw propagates rather than being returned.
                SetSynchronizationContext(previous);
            }
            return dispatcher._failure;
        }
    }
}
