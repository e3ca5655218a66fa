/*
 * Exercises the daily report edit view models for staff, equipment and supply, and the time
 * tracker. The tests cover which fields a save needs, how save-and-next moves through the reports,
 * and what happens when a save is refused, tapped twice or left pending. Service calls are
 * answered by an ErpAnswers that a test puts in Program.Erp, an AsyncLocal, so each test's flow
 * sees its own. Gate holds those answers until the test completes a TaskCompletionSource.
 * Dispatcher.Run runs posted continuations inline and returns the exception they let through.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;
using Accecia.Framework.Exception.Faults;
using Xunit;
using ZALDATIX.ERP.Model.DTO;
using ZALDATIX.ERP.TabletApplication.ViewModel;
using ZALDATIX.ERP.UI.Shared.Model.Construction;
using ZALDATIX.ERP.UI.Shared.Model.Studies;

namespace SymphonieTab.Tests
{
    public class DailyReportTests
    {
        private static readonly DateTime Day = new DateTime(2026, 12, 9);

        private static readonly BConstructionToList Construction = new BConstructionToList { TransactionId = 100, Code = "CH-2026-001", Title = "Résidence Les Tilleuls" };

        public DailyReportTests()
        {
            // Start does nothing itself, but calling it runs Program's static constructor once,
            // which registers the service clients and maps before a test builds a view model.
            Program.Start();
        }

        [Fact]
        public void A_new_staff_report_is_added_for_the_day_and_the_construction_and_needs_hours()
        {
            // Given an empty list, the view model adds one report stamped with the day and the
            // construction's TransactionId (100), and selects it.
            var vm = new DailyReportStaffEditViewModel(Day, Construction, new List<BConstructionReportStaffToEdit>(), new List<WorkerToList>(), new List<ZoneToList>());

            var item = Assert.Single(vm.Items);
            Assert.Same(item, vm.ItemToEdit);
            Assert.Equal(Day, item.InputDate);
            Assert.Equal(100, item.TransactionId);
            // A new staff report has no hours yet, so neither save may run.
            Assert.False(vm.SaveAndNextCommand.CanExecute(item));
            Assert.False(vm.SaveAndCloseCommand.CanExecute(item));

            // Any hours value, here 7.5, makes both saves available.
            item.Hours = 7.5m;

            Assert.True(vm.SaveAndNextCommand.CanExecute(item));
            Assert.True(vm.SaveAndCloseCommand.CanExecute(item));
        }

        [Fact]
        public void An_equipment_report_needs_duration_and_quantity_and_when_rented_doc_ref_unit_price_and_amount()
        {
            // Even with null items, the view model creates a report to edit.
            var vm = new DailyReportEquipmentEditViewModel(Day, Construction, null, new List<ArticleToList>(), new List<ProviderToList>());
            var item = vm.ItemToEdit;

            // A duration alone is not enough; a quantity is also needed.
            item.Duration = 8;
            Assert.False(vm.SaveAndCloseCommand.CanExecute(item));
            item.Quantity = 1;
            Assert.True(vm.SaveAndCloseCommand.CanExecute(item));

            // Marking the equipment rented adds requirements: unit price and amount fail without
            // the document reference, and clearing the amount blocks the save again.
            item.Rented = true;
            Assert.False(vm.SaveAndNextCommand.CanExecute(item));
            item.UnitPrice = 245;
            item.Amount = 245;
            Assert.False(vm.SaveAndNextCommand.CanExecute(item));
            item.DocRef = "BL-24518";
            Assert.True(vm.SaveAndNextCommand.CanExecute(item));
            item.Amount = null;
            Assert.False(vm.SaveAndNextCommand.CanExecute(item));
        }

        [Fact]
        public void A_supply_report_needs_provider_doc_ref_unit_unit_price_and_quantity()
        {
            var vm = new DailyReportSupplyEditViewModel(Day, Construction, null, new List<ArticleToList>(), new List<ProviderToList>());
            var item = vm.ItemToEdit;
            // Each action sets one required field. The loop checks that the save is still refused
            // before each, so the save stays blocked until all five have been set in this order.
            var fills = new List<Action>
            {
                () => item.ProviderName = "Point.P",
                () => item.DocRef = "BL-77802",
                () => item.QuantityUnit = "sac",
                () => item.UnitPrice = 6.9m,
                () => item.Quantity = 20,
            };

            foreach (var fill in fills)
            {
                Assert.False(vm.SaveAndCloseCommand.CanExecute(item));
                fill();
            }

            Assert.True(vm.SaveAndCloseCommand.CanExecute(item));
            Assert.True(vm.SaveAndNextCommand.CanExecute(item));
        }

        [Fact]
        public async Task Save_and_next_moves_to_the_next_report_then_to_a_new_one_after_the_last()
        {
            // Without a gate, this ErpAnswers answers every save at once, returning the report's
            // own id (or 1000 for a new one).
            Program.Erp.Value = new ErpAnswers();
            var first = new BConstructionReportStaffToEdit { ReportId = 1, InputDate = Day, Hours = 8 };
            var last = new BConstructionReportStaffToEdit { ReportId = 2, InputDate = Day, Hours = 7 };
            // The last argument chooses the report to edit first; the two nulls stand for the
            // worker and zone lists.
            var vm = new DailyReportStaffEditViewModel(Day, Construction, new List<BConstructionReportStaffToEdit> { first, last }, null, null, first);

            // Execute does not wait for the save, so the helper polls until the selection has
            // moved on.
            vm.SaveAndNextCommand.Execute(first);
            Assert.Same(last, await NextItemToEditAsync(vm, first));
            // The report left no longer drives the save buttons
            var notified = 0;
            // Counting CanExecuteChanged while the left report changes shows whether the command
            // still listens to it.
            vm.SaveAndNextCommand.CanExecuteChanged += (sender, e) => notified++;
            first.Hours = 9;
            Assert.Equal(0, notified);

            // Saving the last report appends a blank one, with no ReportId, for the same
            // construction, giving three items.
            vm.SaveAndNextCommand.Execute(last);
            await NextItemToEditAsync(vm, last);
            Assert.Equal(3, vm.Items.Count);
            Assert.Same(vm.Items[2], vm.ItemToEdit);
            Assert.Null(vm.ItemToEdit.ReportId);
            Assert.Equal(100, vm.ItemToEdit.TransactionId);
        }

        [Fact]
        public void A_report_whose_save_is_refused_stays_in_its_dialog_and_the_refusal_reaches_the_screen_no_longer_busy()
        {
            // RefuseSaves makes every save throw a business fault; the single worker gives the
            // time tracker one track to save.
            var erp = new ErpAnswers { RefuseSaves = true };
            erp.Workers.Add(new WorkerToList { Id = 1, FirstName = "Jean", LastName = "Dupont" });
            Program.Erp.Value = erp;
            var staff = new BConstructionReportStaffToEdit { InputDate = Day, Hours = 8 };
            var staffVm = new DailyReportStaffEditViewModel(Day, Construction, new List<BConstructionReportStaffToEdit> { staff }, null, null, staff);
            var equipmentVm = new DailyReportEquipmentEditViewModel(Day, Construction, null, new List<ArticleToList>(), new List<ProviderToList>());
            var equipment = equipmentVm.ItemToEdit;
            equipment.Duration = 8;
            equipment.Quantity = 1;
            var supplyVm = new DailyReportSupplyEditViewModel(Day, Construction, null, new List<ArticleToList>(), new List<ProviderToList>());
            var supply = supplyVm.ItemToEdit;
            var timeTracker = new TimeTrackerViewModel(new BTransactionToList { Id = 100 });

            // Each fault is thrown in a continuation posted to the dispatcher, and Run hands it
            // back, so the refusal reaches the screen instead of vanishing.
            Assert.IsType<FaultException<BusinessFault>>(Dispatcher.Run(() => staffVm.SaveAndNextCommand.Execute(staff)));
            Assert.IsType<FaultException<BusinessFault>>(Dispatcher.Run(() => equipmentVm.SaveAndNextCommand.Execute(equipment)));
            Assert.IsType<FaultException<BusinessFault>>(Dispatcher.Run(() => supplyVm.SaveAndNextCommand.Execute(supply)));
            Assert.IsType<FaultException<BusinessFault>>(Dispatcher.Run(() => timeTracker.SaveCommand.Execute(true)));

            // Every refused report stays selected, and every view model has left its busy state.
            Assert.Same(staff, staffVm.ItemToEdit);
            Assert.Same(equipment, equipmentVm.ItemToEdit);
            Assert.Same(supply, supplyVm.ItemToEdit);
            Assert.All(new ERPTabletViewModelBase[] { staffVm, equipmentVm, supplyVm, timeTracker }, vm => Assert.False(vm.IsBusy));
        }

        [Fact]
        public void A_save_tapped_again_while_the_first_is_pending_is_sent_once()
        {
            // This task stands for the server's answer: saves wait on it through Gate, so the
            // second tap of each command comes while the first is pending.
            var server = new TaskCompletionSource<bool>();
            var erp = new ErpAnswers();
            erp.Workers.Add(new WorkerToList { Id = 1, FirstName = "Jean", LastName = "Dupont" });
            Program.Erp.Value = erp;
            var timeTracker = new TimeTrackerViewModel(new BTransactionToList { Id = 100 });
            var staff = new BConstructionReportStaffToEdit { InputDate = Day, Hours = 8 };
            var staffVm = new DailyReportStaffEditViewModel(Day, Construction, new List<BConstructionReportStaffToEdit> { staff }, null, null, staff);
            // The gate is set only after the view models are built, so only calls made from here
            // on wait for the server.
            erp.Gate = server.Task;

            Assert.Null(Dispatcher.Run(() =>
            {
                staffVm.SaveAndNextCommand.Execute(staff);
                staffVm.SaveAndNextCommand.Execute(staff);
                timeTracker.SaveCommand.Execute(true);
                timeTracker.SaveCommand.Execute(true);
                // Completing the server's answer inside Run lets the held saves finish on the
                // dispatcher, where any fault would be captured; the null result means there was
                // none.
                server.SetResult(true);
            }));

            // The new staff report and the time tracker's one blank track
            Assert.Equal(2, erp.Saves);
        }

        [Fact]
        public void A_day_chosen_while_the_time_tracker_still_waits_for_the_previous_one_shows_each_worker_once()
        {
            var server = new TaskCompletionSource<bool>();
            // The gate keeps the tracker's earlier load and the load for the chosen day pending
            // together until SetResult releases both.
            var erp = new ErpAnswers { Gate = server.Task };
            erp.Workers.Add(new WorkerToList { Id = 1, FirstName = "Jean", LastName = "Dupont" });
            erp.Workers.Add(new WorkerToList { Id = 3, FirstName = "Luc", LastName = "Bernard" });
            // Worker 1 already has an 8-hour report on that day; worker 3 has none.
            erp.Staff.Add(new ConstructionReportStaffToEdit { ReportId = 1, TransactionId = 100, InputDate = Day, WorkerId = 1, Hours = 8 });
            Program.Erp.Value = erp;
            TimeTrackerViewModel vm = null;

            Assert.Null(Dispatcher.Run(() =>
            {
                vm = new TimeTrackerViewModel(new BTransactionToList { Id = 100 });
                vm.InputDate = Day;
                server.SetResult(true);
            }));

            // Both loads complete, yet each worker appears once, and worker 1 keeps the hours from
            // the stored report.
            Assert.Equal(new int?[] { 1, 3 }, vm.TimeTracks.Select(t => t.WorkerId).OrderBy(id => id));
            Assert.Equal(8m, vm.TimeTracks.Single(t => t.WorkerId == 1).Hours);

            // A day whose service calls fail shows nobody and is no longer busy
            erp.Gate = Task.FromException(new CommunicationException("Le serveur ne répond pas"));
            // A failed gate makes every call throw a CommunicationException; Run returns null
            // because the view model handles it.
            Assert.Null(Dispatcher.Run(() => vm.InputDate = Day.AddDays(1)));
            Assert.Empty(vm.TimeTracks);
            Assert.False(vm.IsBusy);
        }

        private static async Task<BConstructionReportStaffToEdit> NextItemToEditAsync(DailyReportStaffEditViewModel vm, BConstructionReportStaffToEdit current)
        {
            // Polls every 50 ms, for up to 30 seconds, until ItemToEdit is neither the current
            // report nor null. On timeout it returns whatever is selected, and the caller's
            // assertion reports the failure.
            for (var waited = 0; (vm.ItemToEdit == current || vm.ItemToEdit is null) && waited < 30000; waited += 50)
            {
                await Task.Delay(50);
            }

            return vm.ItemToEdit;
        }
    }
}
