/*
 * Lets the user enter daily hours for the workers of one transaction. RefreshAsync loads the
 * workers and the day's existing staff rows for the transaction. It then fills TimeTracks with
 * those rows, followed by a new blank row for each worker who has none yet. SaveAsync sends every
 * row back through the manager, untouched blank rows included. Changing InputDate reloads through
 * the messenger, and WorkerSuggestionProvider lets a view search workers by text.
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
using ZALDATIX.ERP.UI.Shared.Tools;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace ZALDATIX.ERP.TabletApplication.ViewModel
{
    public class TimeTrackerViewModel : ERPTabletViewModelBase
    {
        #region Private Vars

        private readonly WorkerManager _workerManager;
        private DateTime _inputDate;
        private BTransactionToList _transaction;
        private List<WorkerToList> _workers;
        private ObservableCollection<BConstructionReportStaffToEdit> _timeTracks;
        
        #endregion

        #region Bind Vars

        public ISuggestionProvider WorkerSuggestionProvider { get; set; }

        /// <summary>
        /// The true argument broadcasts the change, which is what makes the constructor's messenger
        /// registration reload the rows.
        /// </summary>
        public DateTime InputDate { get { return _inputDate; } set { SetProperty(ref _inputDate, value, true); } }
        public BTransactionToList Transaction { get { return _transaction; } set { SetProperty(ref _transaction, value); } }
        public List<WorkerToList> Workers { get { return _workers; } set { SetProperty(ref _workers, value); } }
        public ObservableCollection<BConstructionReportStaffToEdit> TimeTracks { get { if (_timeTracks == null) _timeTracks = new ObservableCollection<BConstructionReportStaffToEdit>(); return _timeTracks; } }
        #endregion

        #region Constructor

        public TimeTrackerViewModel(BTransactionToList transaction) : base()
        {
            _workerManager = new WorkerManager();

            Transaction = transaction;
            _inputDate = DateTime.Today;

            // Each filter typed into a suggestion box is forwarded to SearchWorkersAsync.
            WorkerSuggestionProvider = new AsyncSuggestionProvider(async (filter) => { return await SearchWorkersAsync(filter); });

            // Any DateTime change message on the default messenger triggers a reload.
            WeakReferenceMessenger.Default.Register<PropertyChangedMessage<DateTime>>(this, async (obj, action) => await RefreshAsync());

            RefreshCommand?.Execute(null);
        }

        #endregion

        #region Commands

        #region SaveCommand

        private RelayCommand<bool> _saveCommand;
        public RelayCommand<bool> SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand<bool>(async stay => await SaveAsync(stay)));

        #endregion

        #region CloseCommand

        private RelayCommand _closeCommand;
        public RelayCommand CloseCommand => _closeCommand ?? (_closeCommand = new RelayCommand(() => Close(null)));

        internal override void Close(object param)
        {
            this.CloseDialog(param);
        }

        #endregion

        #endregion

        #region Methods

        public async Task<IEnumerable<WorkerToList>> SearchWorkersAsync(string filter)
        {
            // Passes true as the second argument, unlike RefreshAsync, which passes true only for
            // today or a later date.
            return await _workerManager.Worker_SelectAsync(filter, true, null);
        }

        /// <summary>
        /// Stamp of the latest RefreshAsync call, used to drop the results of calls overtaken by a
        /// newer one.
        /// </summary>
        private Guid _lastRefreshToken;

        internal override async Task RefreshAsync()
        {
            this.IsBusy = true;
            TimeTracks.Clear();

            _lastRefreshToken = Guid.NewGuid();
            Guid currentRefreshToken = _lastRefreshToken;
            // The flag is true for today or a later date, and the transaction's id is passed along
            // with it.
            var workers = await _workerManager.Worker_SelectAsync(null, InputDate >= DateTime.Today, Transaction?.Id);
            var trackers = await _workerManager.ConstructionReportStaff_SelectAsync(new ConstructionReportStaff_SelectRequest()
            {
                InputDateBegin = InputDate,
                InputDateEnd = InputDate,
                TransactionId = Transaction.Id
            });

            // A superseded call returns here with TimeTracks empty and leaves IsBusy to the newer
            // call.
            if (_lastRefreshToken != currentRefreshToken)
                return;

            foreach (var item in trackers ?? new List<BConstructionReportStaffToEdit>())
            {
                TimeTracks.Add(item);
            }

            // Blank rows are added only when both lists loaded. With workers A, B and C and an
            // existing row for B, TimeTracks ends up as B's row, then new rows for A and C.
            if (workers != null && trackers != null)
                foreach (var worker in workers)
                {
                    var timeTrack = trackers?.FirstOrDefault(o => o.WorkerId == worker.Id);
                    if (timeTrack == null)
                    {
                        // A new row carries the current date, the transaction and the worker, so
                        // saving it records that worker for this day.
                        timeTrack = new BConstructionReportStaffToEdit { InputDate=InputDate };
                        timeTrack.SetTransaction(Transaction);
                        timeTrack.SetWorker(worker);
                        TimeTracks.Add(timeTrack);
                    }
                }

            this.IsBusy = false;
        }

        internal async Task SaveAsync(bool stay)
        {
            // Returns at once while a load or another save holds IsBusy.
            if (this.IsBusy)
                return;

            this.IsBusy = true;
            try
            {
                foreach (var item in TimeTracks)
                {
                    await _workerManager.ConstructionReportStaff_EditAsync(item);
                }
            }
            finally
            {
                this.IsBusy = false;
            }

            // If a save throws, the exception passes this point, so the dialog closes only after
            // every row was sent.
            if (!stay)
                Close(null);
        }

        #endregion
    }
}
