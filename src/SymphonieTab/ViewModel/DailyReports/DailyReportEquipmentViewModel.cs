/*
 * Shows the equipment report entries of one construction transaction for one selected date,
 * together with the article and provider lists that the edit dialog needs. Every change (date
 * navigation, edit, delete, copy) ends by reloading through RefreshAsync. RefreshAsync clears the
 * list and loads articles, providers and entries. A token discards results from a reload that a
 * newer one has overtaken. Date changes do not call RefreshAsync directly. They reach it through
 * the messenger handler registered in the constructor, which reacts only to DateTime change
 * messages sent by this instance.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using CommunityToolkit.Mvvm.Messaging.Messages;
using ZALDATIX.ERP.Model.DTO;
using ZALDATIX.ERP.Model.Service;
using ZALDATIX.ERP.TabletApplication.Managers;
using ZALDATIX.ERP.UI.Shared.Messages;
using ZALDATIX.ERP.UI.Shared.Model;
using ZALDATIX.ERP.UI.Shared.Model.Construction;

namespace ZALDATIX.ERP.TabletApplication.ViewModel
{
    public class DailyReportEquipmentViewModel : ERPContentTabletViewModelBase
    {
        private readonly WorkerManager _workerManager;

        private readonly ConfigurationManager _configurationManager;

        #region Properties
        #region Data
        private DateTime _inputDate;
        public DateTime InputDate
        {
            get { return _inputDate; }
            set
            {
                // The final argument differs from the other setters. The constructor's handler
                // reloads data only when this instance sends a DateTime property-changed message,
                // so this setter is the path by which a new date triggers a reload.
                SetProperty(ref _inputDate, value, nameof(InputDate), true);
            }
        }

        private BConstructionToList _construction;
        public BConstructionToList Construction
        {
            get { return _construction; }
            set { SetProperty(ref _construction, value); }
        }

        private List<ArticleToList> _articles;
        public List<ArticleToList> Articles
        {
            get { return _articles; }
            set { SetProperty(ref _articles, value); }
        }

        private List<ProviderToList> _providers;
        public List<ProviderToList> Providers
        {
            get { return _providers; }
            set { SetProperty(ref _providers, value); }
        }

        /// <summary>
        /// Created on first access and never replaced, so bindings keep the same collection while
        /// RefreshAsync clears and refills it.
        /// </summary>
        private ObservableCollection<BConstructionReportEquipmentToEdit> _items;
        public ObservableCollection<BConstructionReportEquipmentToEdit> Items
        {
            get
            {
                if (_items is null)
                {
                    _items = new ObservableCollection<BConstructionReportEquipmentToEdit>();
                }

                return _items;
            }
        }
        #endregion
        #endregion

        #region Constructors
        public DailyReportEquipmentViewModel(BConstructionToList construction)
        {
            _workerManager = new WorkerManager();

            _configurationManager = new ConfigurationManager();

            Construction = construction;
            _inputDate = DateTime.Today;

            // WeakReferenceMessenger throws if the same recipient registers twice for one message
            // type, so any earlier registration is removed first.
            WeakReferenceMessenger.Default.Unregister<PropertyChangedMessage<DateTime>>(this);
            WeakReferenceMessenger.Default.Register<PropertyChangedMessage<DateTime>>(this, async (obj, action) =>
            {
                // Other view models may broadcast DateTime changes on the same default messenger;
                // only this instance's own date change reloads this view.
                if (action.Sender == this)
                {
                    await this.RefreshAsync();
                }
            });

            // Starts the first load without awaiting it, so the constructor returns before the
            // data arrives and IsBusy stays true until then.
            RefreshCommand?.Execute(null);
        }
        #endregion

        #region Refresh
        /// <summary>
        /// Identifies the most recent reload. Any reload that finds a different value after its
        /// awaits knows it was overtaken.
        /// </summary>
        private Guid _lastRefreshToken;

        internal override async Task RefreshAsync()
        {
            IsBusy = true;

            // The list is emptied immediately, so the old date's entries are not shown while the
            // new date loads.
            Items.Clear();

            _lastRefreshToken = Guid.NewGuid();
            // Example: the date changes twice quickly, so reload A and then reload B start. When
            // A's query returns, the field holds B's token, so A adds nothing and leaves IsBusy to
            // B.
            Guid currentRefreshToken = _lastRefreshToken;

            Articles = (await _configurationManager.Article_SelectAsync(
                new Article_SelectRequest()
                {
                    OnlyActives = InputDate >= DateTime.Today,
                    Categories = 1
                }))
                ?.OrderBy(o => o.Name)
                ?.ToList()
                ??
                new List<ArticleToList>();

            Providers = (await _configurationManager.Provider_SelectAsync(
                new Provider_SelectRequest()))
                ?.OrderBy(o => o.Name)
                ?.ToList()
                ??
                new List<ProviderToList>();

            // Begin and end are the same date, so only that day's entries of this transaction are
            // returned.
            var items = await _workerManager.ConstructionReportEquipment_SelectAsync(
                new ConstructionReportEquipment_SelectRequest()
                {
                    InputDateBegin = this.InputDate,
                    InputDateEnd = this.InputDate,
                    TransactionId = this.Construction.TransactionId
                });

            if (this._lastRefreshToken == currentRefreshToken)
            {
                foreach (var item in items ?? new List<BConstructionReportEquipmentToEdit>())
                {
                    Items.Add(item);
                }

                // Only the reload whose token is still current clears IsBusy; a superseded reload
                // leaves it set for the newer one.
                IsBusy = false;
            }
        }
        #endregion

        #region Close
        private RelayCommand _closeCommand;
        public RelayCommand CloseCommand
        {
            get
            {
                return _closeCommand
                    ??
                    (_closeCommand = new RelayCommand(() => Close(null)));
            }
        }

        internal override void Close(object param)
        {
            CloseDialog(param);
        }
        #endregion

        #region Edit
        private RelayCommand<BConstructionReportEquipmentToEdit> _editCommand;
        public RelayCommand<BConstructionReportEquipmentToEdit> EditCommand
        {
            get
            {
                return _editCommand
                    ??
                    (_editCommand = new RelayCommand<BConstructionReportEquipmentToEdit>(
                        async (item) => await EditAsync(item)));
            }
        }

        private async Task EditAsync(BConstructionReportEquipmentToEdit item)
        {
            // Items is passed as a copied list, so the dialog cannot change the bound collection
            // directly. Articles and Providers are the lists from the last reload.
            var editVM = new DailyReportEquipmentEditViewModel(
                InputDate, Construction, Items?.ToList(), Articles, Providers, item);

            await this.ShowDialogAsync(editVM);

            // Reloads however the dialog was closed, because it may have saved changes.
            await this.RefreshAsync();
        }
        #endregion

        #region Delete
        private RelayCommand<BConstructionReportEquipmentToEdit> _deleteCommand;
        public RelayCommand<BConstructionReportEquipmentToEdit> DeleteCommand
        {
            get
            {
                return _deleteCommand
                    ??
                    (_deleteCommand = new RelayCommand<BConstructionReportEquipmentToEdit>(
                        async (item) => await DeleteAsync(item)));
            }
        }

        private async Task DeleteAsync(BConstructionReportEquipmentToEdit item)
        {
            // Entries without a ReportId have not been stored, so there is nothing to delete and
            // no reload happens.
            if (item?.ReportId != null)
            {
                // No reset follows here; the reload below clears IsBusy when it finishes.
                this.IsBusy = true;

                await _workerManager.ConstructionReportEquipment_DeleteAsync(
                    item.ReportId.Value);

                await this.RefreshAsync();
            }
        }
        #endregion

        #region CopyFromLastReport
        private RelayCommand _copyFromLastReportCommand;
        public RelayCommand CopyFromLastReportCommand
        {
            get
            {
                return _copyFromLastReportCommand
                    ??
                    (_copyFromLastReportCommand = new RelayCommand(async () => await CopyFromLastReportAsync()));
            }
        }

        private async Task CopyFromLastReportAsync()
        {
            // Looks back over the three previous calendar days. Example: for a Monday the range is
            // Friday to Sunday.
            var refReports = await _workerManager.ConstructionReportEquipment_SelectAsync(
                new ConstructionReportEquipment_SelectRequest()
                {
                    TransactionId = this._construction.TransactionId,
                    InputDateBegin = this._inputDate.AddDays(-3),
                    InputDateEnd = this._inputDate.AddDays(-1)
                });

            if (refReports != null && refReports.Any())
            {
                // Only the most recent day with entries is copied. Example: if Friday and Saturday
                // both have entries, only Saturday's are used.
                var refDate = refReports.Max(t => t.InputDate);
                refReports = refReports.Where(t => t.InputDate == refDate);

                foreach (var refReport in refReports)
                {
                    // Clearing ReportId makes the edit call store each entry as a new report under
                    // the current date, leaving the source day unchanged.
                    refReport.ReportId = null;
                    refReport.InputDate = InputDate;
                    await this._workerManager.ConstructionReportEquipment_EditAsync(refReport);
                }

                // If the three days hold no entries, nothing is written and no reload happens.
                await RefreshAsync();
            }
        }
        #endregion

        #region CopyFromLastDay
        private RelayCommand _copyFromLastDayCommand;
        public RelayCommand CopyFromLastDayCommand
        {
            get
            {
                return _copyFromLastDayCommand
                    ??
                    (_copyFromLastDayCommand = new RelayCommand(
                        async () => await CopyFromLastDayAsync(),
                        () => CanCopyFromLastDay()));
            }
        }

        /// <summary>
        /// Without a construction there is no TransactionId to copy for, so the command stays
        /// disabled.
        /// </summary>
        private bool CanCopyFromLastDay()
        {
            return Construction != null;
        }

        private async Task CopyFromLastDayAsync()
        {
            // The manager decides which earlier working day is the source. This view only supplies
            // the transaction and the current date.
            await this._workerManager.ConstructionReportEquipment_CopyLastWorkingDayAsync(
                this._construction.TransactionId,
                this._inputDate);

            await RefreshAsync();
        }
        #endregion

        #region SelectionChange
        #region PreviousDay
        private RelayCommand _previousDayCommand;
        public RelayCommand PreviousDayCommand
        {
            get
            {
                return _previousDayCommand
                    ??
                    (_previousDayCommand = new RelayCommand(GoToPreviousDay));
            }
        }

        private void GoToPreviousDay()
        {
            GoToOpenDay(-1);
        }
        #endregion

        #region NextDay
        private RelayCommand _nextDayCommand;
        public RelayCommand NextDayCommand
        {
            get
            {
                return _nextDayCommand
                    ??
                    (_nextDayCommand = new RelayCommand(GoToNextDay));
            }
        }

        private void GoToNextDay()
        {
            GoToOpenDay(1);
        }
        #endregion

        #region GoToOpenDay
        private RelayCommand<int> _goToOpenDayCommand;
        public RelayCommand<int> GoToOpenDayCommand
        {
            get
            {
                return _goToOpenDayCommand
                    ??
                    (_goToOpenDayCommand = new RelayCommand<int>(GoToOpenDay, CanGoToOpenDay));
            }
        }

        private bool CanGoToOpenDay(int step)
        {
            return true;
        }

        /// <summary>
        /// The step is applied repeatedly until the date is a weekday. Example: Friday with step 1
        /// goes Saturday, Sunday, Monday. Monday with step −1 goes Sunday, Saturday, Friday.
        /// </summary>
        private void GoToOpenDay(int step)
        {
            var nextDate = _inputDate.AddDays(step);
            while (nextDate.DayOfWeek == DayOfWeek.Saturday || nextDate.DayOfWeek == DayOfWeek.Sunday)
            {
                nextDate = nextDate.AddDays(step);
            }
            // Going through the property rather than the field is what triggers the reload for the
            // new date.
            this.InputDate = nextDate;
        }
        #endregion
        #endregion
    }
}
