/*
 * Shows and edits the staff report rows of one construction for one chosen day. RefreshAsync loads
 * the workers, the zones and the day's rows for the construction's transaction into Items. Delete,
 * both copy commands and the closing of the edit dialog each end by calling RefreshAsync again.
 * Changing InputDate also triggers RefreshAsync through the messenger. SaveAsync sends every row
 * in Items back one by one and, unless asked to stay, closes the dialog. IsBusy is raised by
 * loads, deletes and saves, and it keeps SaveAsync from running twice.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using CommunityToolkit.Mvvm.Messaging.Messages;
using ZALDATIX.ERP.Model;
using ZALDATIX.ERP.Model.DTO;
using ZALDATIX.ERP.Model.Service;
using ZALDATIX.ERP.TabletApplication.Managers;
using ZALDATIX.ERP.UI.Shared.Model;
using ZALDATIX.ERP.UI.Shared.Model.Construction;
using ZALDATIX.ERP.UI.Shared.Model.Studies;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace ZALDATIX.ERP.TabletApplication.ViewModel
{
    public class DailyReportStaffViewModel : ERPContentTabletViewModelBase
    {
        #region Private Vars

        private readonly WorkerManager _workerManager;
        private readonly ConfigurationManager _configurationManager;
        private DateTime _inputDate;
        private BConstructionToList _construction;
        private List<WorkerToList> _workers;
        private List<ZoneToList> _zones;
        private ObservableCollection<BConstructionReportStaffToEdit> _items;
        /// <summary>
        /// Stamp of the most recent RefreshAsync call. A call whose stamp has been replaced by the
        /// time its awaits finish discards its results.
        /// </summary>
        private Guid _lastRefreshToken;

        #endregion

        #region Bind Vars

        /// <summary>
        /// The true argument asks SetProperty to broadcast a
        /// PropertyChangedMessage&lt;DateTime&gt;. The constructor's registration turns that
        /// message into a RefreshAsync, and the previous and next day commands rely on this to
        /// reload.
        /// </summary>
        public DateTime InputDate { get { return _inputDate; } set { SetProperty(ref _inputDate, value, true); } }
        public BConstructionToList Construction { get { return _construction; } set { SetProperty(ref _construction, value); } }
        public List<WorkerToList> Workers { get { return _workers; } set { SetProperty(ref _workers, value); } }
        public List<ZoneToList> Zones { get { return _zones; } set { SetProperty(ref _zones, value); } }
        /// <summary>
        /// Created on first read and never replaced, so views bound to it keep the same collection.
        /// RefreshAsync clears and refills it in place.
        /// </summary>
        public ObservableCollection<BConstructionReportStaffToEdit> Items { get { if (_items == null) _items = new ObservableCollection<BConstructionReportStaffToEdit>(); return _items; } }

        #endregion

        #region Constructor

        public DailyReportStaffViewModel(BConstructionToList construction)
            : base()
        {
            _workerManager = new WorkerManager();
            _configurationManager = new ConfigurationManager();
            Construction = construction;
            // Sets the field, not the property, so no date message is broadcast here; the first
            // load comes from RefreshCommand below instead.
            _inputDate = DateTime.Today;

            // Any PropertyChangedMessage<DateTime> on the default messenger triggers a reload. The
            // weak registration does not keep this view model alive.
            WeakReferenceMessenger.Default.Register<PropertyChangedMessage<DateTime>>(this, async (obj, action) => await RefreshAsync());

            // Starts the first load through the base class's refresh command, if one is set.
            RefreshCommand?.Execute(null);
        }

        #endregion

        #region Methods

        internal override async Task RefreshAsync()
        {
            this.IsBusy = true;
            Items.Clear();

            // Each call gets a new stamp. If the date changes while this call waits, the newer
            // call replaces the stamp and this call's results are dropped at the check below.
            _lastRefreshToken = Guid.NewGuid();
            Guid currentRefreshToken = _lastRefreshToken;
            // Workers and Zones fall back to empty lists when the manager returns null, so the
            // edit dialog always receives a list. The flag passed is true only for today or a
            // later date.
            Workers = (await _workerManager.Worker_SelectAsync(null, InputDate >= DateTime.Today, null))?.ToList() ?? new List<WorkerToList>();
            Zones = (await _configurationManager.Zone_SelectAsync(new Zone_SelectRequest()))?.ToList() ?? new List<ZoneToList>();
            // Begin and end are both InputDate, so only that single day is asked for, limited to
            // this construction's transaction, with OnlyTransactions set.
            var results = await _workerManager.ConstructionReportStaff_SelectAsync(new ConstructionReportStaff_SelectRequest()
            {
                InputDateBegin = InputDate,
                InputDateEnd = InputDate,
                TransactionId = Construction.TransactionId,
                OnlyTransactions = true
            });

            // Only the latest call fills Items and clears IsBusy. A superseded call leaves both to
            // the call that replaced it.
            if (_lastRefreshToken == currentRefreshToken)
            {
                foreach (var item in results ?? new List<BConstructionReportStaffToEdit>())
                    Items.Add(item);

                this.IsBusy = false;
            }
        }

        #endregion

        #region Commands

        #region CloseCommand

        private RelayCommand _closeCommand;
        public RelayCommand CloseCommand => _closeCommand ?? (_closeCommand = new RelayCommand(() => Close(null)));

        internal override void Close(object param)
        {
            this.CloseDialog(param);
        }

        #endregion

        #region EditCommand

        private RelayCommand<BConstructionReportStaffToEdit> _editCommand;
        public RelayCommand<BConstructionReportStaffToEdit> EditCommand => _editCommand ?? (_editCommand = new RelayCommand<BConstructionReportStaffToEdit>(async item => await EditAsync(item)));
        private async Task EditAsync(BConstructionReportStaffToEdit item)
        {
            // Items is copied into a new list, so the dialog works on its own list holding the
            // same row objects, together with the loaded workers and zones.
            var vm = new DailyReportStaffEditViewModel(InputDate, Construction, Items?.ToList(), Workers, Zones, item);
            await this.ShowDialogAsync(vm);
            // Reloads after the dialog closes, whatever its outcome, so Items shows what the
            // server now holds.
            await RefreshAsync();
        }

        #endregion

        #region DeleteCommand

        private RelayCommand<BConstructionReportStaffToEdit> _deleteCommand;
        public RelayCommand<BConstructionReportStaffToEdit> DeleteCommand => _deleteCommand ?? (_deleteCommand = new RelayCommand<BConstructionReportStaffToEdit>(async item => await DeleteAsync(item)));
        private async Task DeleteAsync(BConstructionReportStaffToEdit item)
        {
            // Rows without a ReportId are ignored.
            if (item?.ReportId != null)
            {
                // IsBusy is cleared again by the RefreshAsync that follows.
                this.IsBusy = true;
                await _workerManager.ConstructionReportStaff_DeleteAsync(item.ReportId.Value);
                await RefreshAsync();
            }
        }

        #endregion

        #region CopyFromLastReportCommand

        private RelayCommand _copyFromLastReportCommand;
        public RelayCommand CopyFromLastReportCommand => _copyFromLastReportCommand ?? (_copyFromLastReportCommand = new RelayCommand(async () => await CopyFromLastReportAsync()));
        private async Task CopyFromLastReportAsync()
        {
            // Looks back over the three days before InputDate: for an InputDate of the 10th the
            // window runs from the 7th to the 9th.
            var lastReports = await _workerManager.ConstructionReportStaff_SelectAsync(new ConstructionReportStaff_SelectRequest()
            {
                TransactionId = _construction.TransactionId,
                InputDateBegin = _inputDate.AddDays(-3),
                InputDateEnd = _inputDate.AddDays(-1)
            });

            // With no report in the window, nothing is copied and no reload happens.
            if (lastReports != null && lastReports.Any())
            {
                // Only the most recent day found is copied. If rows exist for the 7th and the 8th,
                // refDate is the 8th and the rows of the 7th are dropped.
                var refDate = lastReports.Max(t => t.InputDate);
                lastReports = lastReports.Where(t => t.InputDate == refDate);

                foreach (var item in lastReports)
                {
                    // The id is cleared and the date moved to InputDate, so the edit call receives
                    // each row as a row of the current day without the source report's id.
                    item.ReportId = null;
                    item.InputDate = InputDate;
                    await _workerManager.ConstructionReportStaff_EditAsync(item);
                }
                await RefreshAsync();
            }
        }

        #endregion

        #region CopyFromLastDayCommand

        private RelayCommand _copyFromLastDayCommand;
        public RelayCommand CopyFromLastDayCommand => _copyFromLastDayCommand ?? (_copyFromLastDayCommand = new RelayCommand(async () => await CopyFromLastDayAsync(), CanCopyFromLastDay));

        /// <summary>
        /// The command is disabled while no construction is set, since the copy needs its
        /// TransactionId.
        /// </summary>
        private bool CanCopyFromLastDay() => Construction != null;

        private async Task CopyFromLastDayAsync()
        {
            // Only the transaction and the target date are passed; the choice of the source day is
            // left to the manager call.
            await _workerManager.ConstructionReportStaff_CopyLastWorkingDayAsync(Construction.TransactionId, InputDate);
            await RefreshAsync();
        }

        #endregion

        #region PreviousDayCommand

        private RelayCommand _previousDayCommand;
        public RelayCommand PreviousDayCommand => _previousDayCommand ?? (_previousDayCommand = new RelayCommand(GoToPreviousDay));
        private void GoToPreviousDay() => GoToOpenDay(-1);

        #endregion

        #region NextDayCommand

        private RelayCommand _nextDayCommand;
        public RelayCommand NextDayCommand => _nextDayCommand ?? (_nextDayCommand = new RelayCommand(GoToNextDay));
        private void GoToNextDay() => GoToOpenDay(1);

        #endregion

        #region GoToOpenDayCommand

        private RelayCommand<int> _goToOpenDayCommand;
        public RelayCommand<int> GoToOpenDayCommand => _goToOpenDayCommand ?? (_goToOpenDayCommand = new RelayCommand<int>(GoToOpenDay));
        /// <summary>
        /// Moves step days from the current date and keeps moving in the same direction past
        /// Sundays. From a Saturday with step 1 it lands on Monday; from a Monday with step -1 it
        /// lands on Saturday. Setting InputDate broadcasts the change and so reloads the rows.
        /// </summary>
        private void GoToOpenDay(int step)
        {
            var day = _inputDate.AddDays(step);
            while (day.DayOfWeek == DayOfWeek.Sunday)
                day = day.AddDays(step);

            InputDate = day;
        }

        #endregion

        #region SaveCommand

        private RelayCommand<bool> _saveCommand;
        public RelayCommand<bool> SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand<bool>(async stay => await SaveAsync(stay)));
        internal async Task SaveAsync(bool stay)
        {
            // A running load or another save holds IsBusy, and this call then returns without
            // saving.
            if (this.IsBusy)
                return;

            this.IsBusy = true;
            // Rows are sent one at a time in collection order. If one fails, the finally still
            // clears IsBusy and the exception skips the close below.
            try
            {
                foreach (var item in Items)
                {
                    await _workerManager.ConstructionReportStaff_EditAsync(item);
                }
            }
            finally
            {
                this.IsBusy = false;
            }

            // stay comes from the command parameter: false closes the dialog after a save that
            // completed.
            if (!stay)
                Close(null);
        }

        #endregion

        #endregion
    }
}
