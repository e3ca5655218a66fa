using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xunit;
using ZALDATIX.ERP.Model.DTO;
using ZALDATIX.ERP.TabletApplication.ViewModel;
using ZALDATIX.ERP.UI.Shared.Model.Construction;

namespace SymphonieTab.Tests
{
    public class DailyReportTests
    {
        private static readonly DateTime Day = new DateTime(2026, 12, 9);

        private static readonly BConstructionToList Construction = new BConstructionToList { TransactionId = 100, Code = "CH-2026-001", Title = "Résidence Les Tilleuls" };

        public DailyReportTests()
        {
            Program.Start();
        }

        [Fact]
        public void A_new_staff_report_is_added_for_the_day_and_the_construction_and_needs_hours()
        {
            var vm = new DailyReportStaffEditViewModel(Day, Construction, new List<BConstructionReportStaffToEdit>(), new List<WorkerToList>(), new List<ZoneToList>());

            var item = Assert.Single(vm.Items);
            Assert.Same(item, vm.ItemToEdit);
            Assert.Equal(Day, item.InputDate);
            Assert.Equal(100, item.TransactionId);
            Assert.False(vm.SaveAndNextCommand.CanExecute(item));
            Assert.False(vm.SaveAndCloseCommand.CanExecute(item));

            item.Hours = 7.5m;

            Assert.True(vm.SaveAndNextCommand.CanExecute(item));
            Assert.True(vm.SaveAndCloseCommand.CanExecute(item));
        }

        [Fact]
        public void An_equipment_report_needs_duration_and_quantity_and_when_rented_doc_ref_unit_price_and_amount()
        {
            var vm = new DailyReportEquipmentEditViewModel(Day, Construction, null, new List<ArticleToList>(), new List<ProviderToList>());
            var item = vm.ItemToEdit;

            item.Duration = 8;
            Assert.False(vm.SaveAndCloseCommand.CanExecute(item));
            item.Quantity = 1;
            Assert.True(vm.SaveAndCloseCommand.CanExecute(item));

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
            var first = new BConstructionReportStaffToEdit { ReportId = 1, InputDate = Day, Hours = 8 };
            var last = new BConstructionReportStaffToEdit { ReportId = 2, InputDate = Day, Hours = 7 };
            var vm = new DailyReportStaffEditViewModel(Day, Construction, new List<BConstructionReportStaffToEdit> { first, last }, null, null, first);

            vm.SaveAndNextCommand.Execute(first);
            Assert.Same(last, await NextItemToEditAsync(vm, first));

            vm.SaveAndNextCommand.Execute(last);
            await NextItemToEditAsync(vm, last);
            Assert.Equal(3, vm.Items.Count);
            Assert.Same(vm.Items[2], vm.ItemToEdit);
            Assert.Null(vm.ItemToEdit.ReportId);
            Assert.Equal(100, vm.ItemToEdit.TransactionId);
        }

        private static async Task<BConstructionReportStaffToEdit> NextItemToEditAsync(DailyReportStaffEditViewModel vm, BConstructionReportStaffToEdit current)
        {
            for (var waited = 0; (vm.ItemToEdit == current || vm.ItemToEdit is null) && waited < 30000; waited += 50)
            {
                await Task.Delay(50);
            }

            return vm.ItemToEdit;
        }
    }
}
