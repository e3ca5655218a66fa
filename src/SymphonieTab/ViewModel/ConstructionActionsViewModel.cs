/*
 * Offers the actions on one construction. Each command builds the view model of a screen for that
 * construction, shows it as a dialog and, once the dialog's task ends, calls its Cleanup. Commands
 * are created on first read and then reused.
 */
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using ZALDATIX.ERP.UI.Shared.Model.Construction;
using ZALDATIX.ERP.UI.Shared.Model.Studies;

namespace ZALDATIX.ERP.TabletApplication.ViewModel
{
    /// <summary>
    /// What can be done on a construction: its daily reports, its expense reports and its time tracker.
    /// </summary>
    public class ConstructionActionsViewModel : ERPTabletViewModelBase
    {
        public BConstructionToList Construction { get; }

        public ConstructionActionsViewModel(BConstructionToList construction)
        {
            Construction = construction;
        }

        private RelayCommand _openDailyReportStaffCommand;
        public RelayCommand OpenDailyReportStaffCommand => _openDailyReportStaffCommand ?? (_openDailyReportStaffCommand = new RelayCommand(
            async () => await OpenAsync(new DailyReportStaffViewModel(Construction))));

        private RelayCommand _openDailyReportEquipmentCommand;
        public RelayCommand OpenDailyReportEquipmentCommand => _openDailyReportEquipmentCommand ?? (_openDailyReportEquipmentCommand = new RelayCommand(
            async () => await OpenAsync(new DailyReportEquipmentViewModel(Construction))));

        private RelayCommand _openDailyReportSupplyCommand;
        public RelayCommand OpenDailyReportSupplyCommand => _openDailyReportSupplyCommand ?? (_openDailyReportSupplyCommand = new RelayCommand(
            async () => await OpenAsync(new DailyReportSupplyViewModel(Construction))));

        private RelayCommand _openExpenseReportsCommand;
        public RelayCommand OpenExpenseReportsCommand => _openExpenseReportsCommand ?? (_openExpenseReportsCommand = new RelayCommand(
            async () => await OpenAsync(new ExpenseReportListViewModel(Construction))));

        private RelayCommand _openTimeTrackerCommand;
        /// <summary>
        /// TimeTrackerViewModel takes a transaction, so one is built from the construction: its
        /// TransactionId becomes the Id, and Code and Title are copied unchanged.
        /// </summary>
        public RelayCommand OpenTimeTrackerCommand => _openTimeTrackerCommand ?? (_openTimeTrackerCommand = new RelayCommand(
            async () => await OpenAsync(new TimeTrackerViewModel(new BTransactionToList
            {
                Id = Construction.TransactionId,
                Code = Construction.Code,
                Title = Construction.Title
            }))));

        private RelayCommand _closeCommand;
        /// <summary>
        /// The close command passes null, which Close hands on to CloseDialog.
        /// </summary>
        public RelayCommand CloseCommand => _closeCommand ?? (_closeCommand = new RelayCommand(() => Close(null)));

        private async Task OpenAsync(ERPTabletViewModelBase viewModel)
        {
            // Awaiting the dialog keeps Cleanup from running while the opened screen is still
            // shown.
            await ShowDialogAsync(viewModel);

            // The closed screen no longer listens to the day changes of the others
            viewModel.Cleanup();
        }

        /// <summary>
        /// The construction is fixed when this view model is built, so there is nothing to reload
        /// and the returned task is already complete.
        /// </summary>
        internal override Task RefreshAsync()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Close is routed to CloseDialog with the same param.
        /// </summary>
        internal override void Close(object param)
        {
            CloseDialog(param);
        }
    }
}
