/*
 * Shows the expense reports of one construction site for one day, and lets the user add, edit or
 * delete entries and step between days while skipping Sundays. Changing InputDate broadcasts a
 * DateTime change message, and the handler registered in the constructor answers it by calling
 * RefreshAsync. Edit and delete also call RefreshAsync once their dialog or service call is done.
 * RefreshAsync loads the categories once, then tags each load with a fresh token so that only the
 * latest of several overlapping loads fills Items and clears IsBusy.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using CommunityToolkit.Mvvm.Messaging.Messages;
using ZALDATIX.ERP.Model.DTO;
using ZALDATIX.ERP.Model.Service;
using ZALDATIX.ERP.TabletApplication.Managers;
using ZALDATIX.ERP.UI.Shared.Model;
using ZALDATIX.ERP.UI.Shared.Model.Construction;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace ZALDATIX.ERP.TabletApplication.ViewModel
{
    class ExpenseReportListViewModel : ERPContentTabletViewModelBase
    {
        private readonly WorkerManager _workerManager;
        private readonly ConfigurationManager _configurationManager;

        private DateTime _inputDate;
        public DateTime InputDate
        {
            get { return _inputDate; }
            // With broadcast set, the change goes out as a PropertyChangedMessage<DateTime>, which
            // the constructor's registration turns into a reload.
            set { SetProperty(ref _inputDate, value, broadcast: true); }
        }

        private BConstructionToList _construction;
        public BConstructionToList Construction
        {
            get { return _construction; }
            set { SetProperty(ref _construction, value); }
        }

        private List<ExpenseReportCategoryToList> _categories;
        public List<ExpenseReportCategoryToList> Categories
        {
            get { return _categories; }
            set { SetProperty(ref _categories, value); }
        }

        private ObservableCollection<ExpenseReportToList> _items;
        public ObservableCollection<ExpenseReportToList> Items
        {
            // Created on first read and never replaced, so bindings keep the same collection while
            // RefreshAsync clears and refills it.
            get
            {
                if (_items == null)
                    _items = new ObservableCollection<ExpenseReportToList>();

                return _items;
            }
        }

        /// <summary>
        /// Identifies the most recent RefreshAsync call, so that results from older, slower calls
        /// are dropped.
        /// </summary>
        private Guid _lastRefreshToken;

        public ExpenseReportListViewModel(BConstructionToList construction)
        {
            _workerManager = new WorkerManager();
            _configurationManager = new ConfigurationManager();

            this.Construction = construction;

            // Set through the field so no change message is broadcast here; the initial load comes
            // from RefreshCommand below.
            _inputDate = DateTime.Today;

            // The handler is not filtered by sender or property name, so any DateTime change
            // message on the default messenger triggers a reload, including the one InputDate
            // broadcasts.
            WeakReferenceMessenger.Default.Register<PropertyChangedMessage<DateTime>>(this, async (obj, action) =>
              {
                  await RefreshAsync();
              });

            RefreshCommand?.Execute(null);
        }

        internal override async Task RefreshAsync()
        {
            IsBusy = true;

            //--> categories/expenses
            if (Categories == null || !Categories.Any())
                Categories = (await _workerManager.ExpenseReport_GetCategoriesAsync())?.ToList() ?? new List<ExpenseReportCategoryToList>();

            // Cleared before the fetch, so the list stays empty while the request is pending.
            Items.Clear();

            // Example: call A stores token a, then call B stores token b before A's select
            // returns; when A resumes, b differs from a, so A's items are discarded and B fills
            // the list and clears IsBusy.
            _lastRefreshToken = Guid.NewGuid();
            Guid currentRefreshToken = _lastRefreshToken;

            // DateStart and DateEnd are both InputDate, so only that day is requested;
            // UserManager.UserId must hold a value, since .Value throws otherwise.
            var items = await _workerManager.ExpenseReport_SelectAsync(new ExpenseReport_SelectRequest
            {
                CompanyId = UserManager.CompanyId,
                DateStart = InputDate,
                DateEnd = InputDate,
                UserIdRequest = UserManager.UserId.Value,
                TransactionId = Construction.TransactionId
            });

            if (_lastRefreshToken == currentRefreshToken)
            {
                foreach (var item in items ?? new List<ExpenseReportToList>())
                {
                    Items.Add(item);
                }

                IsBusy = false;
            }
        }

        private RelayCommand _closeCommand;
        public RelayCommand CloseCommand => _closeCommand = _closeCommand ?? new RelayCommand(() => Close(null));
        internal override void Close(object param)
        {
            CloseDialog(param);
        }

        private RelayCommand<ExpenseReportToList> _editCommand;
        public RelayCommand<ExpenseReportToList> EditCommand => _editCommand = _editCommand ?? new RelayCommand<ExpenseReportToList>(async (item) => { await EditAsync(item); });

        /// <summary>
        /// A null item stands for a new entry and is always allowed. An existing entry can be
        /// edited only by its own worker, and only while it is neither checked nor exported.
        /// </summary>
        private bool CanEdit(ExpenseReportToList item)
        {
            return item == null
                || (UserManager.UserId == item.WorkerUserId
                && !item.IsChecked
                && !item.IsExported);
        }
        /// <summary>
        /// When CanEdit fails the call does nothing; otherwise the full record is loaded (or none
        /// for a new entry), the edit dialog is shown, and the list is reloaded after the dialog
        /// closes.
        /// </summary>
        private async Task EditAsync(ExpenseReportToList item)
        {
            if (CanEdit(item))
            {
                BExpenseReportToEdit itemToEdit = null;
                if (item != null)
                    itemToEdit = await _workerManager.ExpenseReport_GetForEditAsync(item.Id);

                // The cached categories are passed along, so the edit dialog does not fetch them
                // again.
                var viewModel = new ExpenseReportEditViewModel(Categories, Construction, itemToEdit);

                await ShowDialogAsync(viewModel);

                await this.RefreshAsync();
            }
        }

        private RelayCommand<ExpenseReportToList> _deleteCommand;
        public RelayCommand<ExpenseReportToList> DeleteCommand => _deleteCommand = _deleteCommand ?? new RelayCommand<ExpenseReportToList>(async (item) => { await DeleteAsync(item); });
        /// <summary>
        /// Unlike CanEdit, a null item is refused, because there is nothing to delete.
        /// </summary>
        private bool CanDelete(ExpenseReportToList item)
        {
            return item != null
                && UserManager.UserId == item.WorkerUserId
                && !item.IsChecked
                && !item.IsExported;
        }
        private async Task DeleteAsync(ExpenseReportToList item)
        {
            if (CanDelete(item))
            {
                // IsBusy is set here and cleared by the following RefreshAsync once its results
                // are applied.
                IsBusy = true;
                await _workerManager.ExpenseReport_DeleteAsync(item.Id);

                await this.RefreshAsync();
            }
        }

        private RelayCommand<int> _goToOpenDayCommand;
        public RelayCommand<int> GoToOpenDayCommand => _goToOpenDayCommand ?? (_goToOpenDayCommand = new (GoToOpenDay, CanGoToOpenDay));
        private bool CanGoToOpenDay(int step) => true;
        /// <summary>
        /// Adds step days and keeps adding while the result is a Sunday: for example, Saturday with
        /// +1 lands on Monday, and Monday with -1 lands on Saturday. Assigning InputDate broadcasts
        /// the change, which triggers the reload.
        /// </summary>
        private void GoToOpenDay(int step)
        {
            var dt = _inputDate.AddDays(step);

            while (dt.DayOfWeek == System.DayOfWeek.Sunday)
                dt = dt.AddDays(step);

            InputDate = dt;
        }

        private RelayCommand _previousDayCommand;
        /// <summary>
        /// The previous and next day commands are fixed-step wrappers over GoToOpenDay, using -1
        /// and +1.
        /// </summary>
        public RelayCommand PreviousDayCommand => _previousDayCommand = _previousDayCommand ?? new RelayCommand(GoToPreviousDay);
        private void GoToPreviousDay()
        {
            GoToOpenDay(-1);
        }

        private RelayCommand _nextDayCommand;
        public RelayCommand NextDayCommand => _nextDayCommand = _nextDayCommand ?? new RelayCommand(GoToNextDay);
        private void GoToNextDay()
        {
            GoToOpenDay(1);
        }
    }
}
