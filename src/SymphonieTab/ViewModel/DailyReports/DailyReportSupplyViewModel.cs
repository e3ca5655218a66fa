/*
 * Lists the supply entries of one construction for a chosen working day and lets the user move
 * between days, edit, delete and copy entries. RefreshAsync loads articles and providers from
 * ConfigurationManager and the day's entries from WorkerManager. It is run again after each edit,
 * delete or copy, and whenever a DateTime property-changed message arrives on the default
 * messenger; InputDate's setter is called with broadcast enabled. A token makes overlapping
 * refreshes fill Items only from the latest one. Moving by day skips Saturdays and Sundays, and
 * editing opens DailyReportSupplyEditViewModel as a dialog with the current lists.
 */
using CommunityToolkit.Mvvm.ComponentModel;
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
    public class DailyReportSupplyViewModel : ERPContentTabletViewModelBase
    {
        private readonly WorkerManager _workerManager;
        private readonly ConfigurationManager _configurationManager;

        #region Body

        private DateTime _inputDate;
        public DateTime InputDate
        {
            get { return _inputDate; }
            // The third argument asks SetProperty to broadcast the change, and that broadcast is
            // what the constructor's message handler reacts to.
            set { SetProperty(ref _inputDate, value, true); }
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

        private ObservableCollection<BConstructionReportSupplyToEdit> _items;
        public ObservableCollection<BConstructionReportSupplyToEdit> Items
        {
            get
            {
                if (_items == null)
                {
                    _items = new ObservableCollection<BConstructionReportSupplyToEdit>();
                }

                return _items;
            }
        }

        #endregion

        public DailyReportSupplyViewModel(BConstructionToList construction)
        {
            _workerManager = new WorkerManager();
            _configurationManager = new ConfigurationManager();
            Construction = construction;

            // Set through the field, so no message is sent here; the first load comes from
            // RefreshCommand below, when it is present.
            _inputDate = DateTime.Today;
            // The handler does not check the sender, so any DateTime property-changed message on
            // the default messenger causes a refresh.
            WeakReferenceMessenger.Default.Register<PropertyChangedMessage<DateTime>>(this, async (obj, action) =>
            {
                await RefreshAsync();
            });

            RefreshCommand?.Execute(null);
        }
        /// <summary>
        /// Identifies the most recent refresh; an older one that finishes later sees a different
        /// value and leaves Items alone.
        /// </summary>
        private Guid _lastRefreshToken;
        internal override async Task RefreshAsync()
        {
            // If a newer refresh starts during the awaits below, this one neither adds items nor
            // clears IsBusy; the newer one does both.
            IsBusy = true;
            Items.Clear();
            _lastRefreshToken = Guid.NewGuid();
            var currentRefreshToken = _lastRefreshToken;

            var articles = await _configurationManager.Article_SelectAsync(new Article_SelectRequest()
            {
                OnlyActives = InputDate >= DateTime.Today,
                Categories = 4
            });
            // A null result becomes an empty list so later bindings and the edit dialog never get
            // null.
            Articles = articles?.ToList() ?? new List<ArticleToList>();

            var providers = await _configurationManager.Provider_SelectAsync(new Provider_SelectRequest() { });
            Providers = providers?.ToList() ?? new List<ProviderToList>();

            // Begin and end are both InputDate, so this asks for exactly one day of this
            // construction's entries.
            var queryResult = await _workerManager.ConstructionReportSupply_SelectAsync(new ConstructionReportSupply_SelectRequest()
            {
                InputDateBegin = InputDate,
                InputDateEnd = InputDate,
                TransactionId = Construction.TransactionId
            });

            if (_lastRefreshToken == currentRefreshToken)
            {
                foreach (var data in queryResult ?? new List<BConstructionReportSupplyToEdit>())
                {
                    Items.Add(data);
                }

                IsBusy = false;
            }
        }

        private RelayCommand _closeCommand;
        public RelayCommand CloseCommand
        {
            get
            {
                return _closeCommand ?? (_closeCommand = new RelayCommand(
                () =>
                {
                    Close(null);
                }));
            }
        }

        internal override void Close(object param)
        {
            CloseDialog(param);
        }

        private RelayCommand<BConstructionReportSupplyToEdit> _editCommand;

        public RelayCommand<BConstructionReportSupplyToEdit> EditCommand
        {
            get
            {
                return _editCommand ?? (_editCommand = new RelayCommand<BConstructionReportSupplyToEdit>(
                async (item) =>
                {
                    await EditAsync(item);
                }));
            }
        }

        private async Task EditAsync(BConstructionReportSupplyToEdit item)
        {
            // The edit dialog gets a copy of the current entries taken now, plus the chosen item.
            var model = new DailyReportSupplyEditViewModel(InputDate, Construction, Items?.ToList(), Articles, Providers, item);

            await ShowDialogAsync(model);

            // Reloads after the dialog closes, whatever the dialog did.
            await RefreshAsync();
        }

        private RelayCommand<BConstructionReportSupplyToEdit> _deleteCommand;

        public RelayCommand<BConstructionReportSupplyToEdit> DeleteCommand
        {
            get
            {
                return _deleteCommand ?? (_deleteCommand = new RelayCommand<BConstructionReportSupplyToEdit>(
                async (item) =>
                {
                    await DeleteAsync(item);
                }));
            }
        }

        private async Task DeleteAsync(BConstructionReportSupplyToEdit item)
        {
            // Entries without a ReportId are ignored; otherwise IsBusy is set here and cleared by
            // the refresh that follows.
            if (item?.ReportId.HasValue == true)
            {
                IsBusy = true;
                await _workerManager.ConstructionReportSupply_DeleteAsync(item.ReportId.Value);
                await RefreshAsync();
            }
        }

        private RelayCommand _copyFromLastReportCommand;
        public RelayCommand CopyFromLastReportCommand
        {
            get
            {
                return _copyFromLastReportCommand ?? (_copyFromLastReportCommand = new RelayCommand(
                async () =>
                {
                    await CopyFromLastReportAsync();
                }));
            }
        }

        /// <summary>
        /// Looks back over the three days before InputDate and copies only the latest day that has
        /// entries. Example: for a Monday the range is Friday to Sunday; if Friday and Saturday
        /// both have entries, only Saturday's are copied. If nothing is found, no refresh happens.
        /// </summary>
        private async Task CopyFromLastReportAsync()
        {
            var result = await _workerManager.ConstructionReportSupply_SelectAsync(new ConstructionReportSupply_SelectRequest()
            {
                TransactionId = _construction.TransactionId,

                InputDateBegin = _inputDate.AddDays(-3),
                InputDateEnd = _inputDate.AddDays(-1),
            });

            if (result != null && result.Any())
            {
                var refDate = result.Max(t => t.InputDate);
                result = result.Where(t => t.InputDate == refDate);

                foreach (var item in result)
                {
                    // Each entry's ReportId is cleared and its date set to InputDate before it
                    // goes to the edit call, one request per entry.
                    item.ReportId = default;
                    item.InputDate = InputDate;
                    await _workerManager.ConstructionReportSupply_EditAsync(item);
                }

                await RefreshAsync();
            }
        }

        private RelayCommand _copyFromLastDayCommand;
        public RelayCommand CopyFromLastDayCommand
        {
            get
            {
                return _copyFromLastDayCommand ?? (_copyFromLastDayCommand = new RelayCommand(
                async () =>
                {
                    await CopyFromLastDayAsync();
                }, () => CanCopyFromLastDay()));
            }
        }

        /// <summary>
        /// Copying needs a construction because its TransactionId identifies whose entries to copy.
        /// </summary>
        private bool CanCopyFromLastDay()
        {
            return Construction is not null;
        }

        private async Task CopyFromLastDayAsync()
        {
            // The copy itself is done by the manager for this construction and date; the list is
            // then reloaded to show the result.
            await _workerManager.ConstructionReportSupply_CopyLastWorkingDayAsync(Construction.TransactionId, InputDate);
            await RefreshAsync();
        }


        private RelayCommand _previousDayCommand;
        public RelayCommand PreviousDayCommand
        {
            get
            {
                return _previousDayCommand ?? (_previousDayCommand = new RelayCommand(
                () =>
                {
                    GoToPreviousDay();
                }));
            }
        }
        private void GoToPreviousDay()
        {
            GoToOpenDay(-1);
        }

        private RelayCommand _nextDayCommand;
        public RelayCommand NextDayCommand
        {
            get
            {
                return _nextDayCommand ?? (_nextDayCommand = new RelayCommand(
                () =>
                {
                    GoToNextDay();
                }));
            }
        }
        private void GoToNextDay()
        {
            GoToOpenDay(1);
        }

        private RelayCommand<int> _goToOpenDayCommand;
        public RelayCommand<int> GoToOpenDayCommand
        {
            get
            {
                return _goToOpenDayCommand ?? (_goToOpenDayCommand = new RelayCommand<int>(
                (day) =>
                {
                    GoToOpenDay(day);
                }, (day) => CanGoToOpenDay(day)));
            }
        }

        private bool CanGoToOpenDay(int step)
        {
            // Always true, so no step is ever disabled.
            return true;
        }

        /// <summary>
        /// Steps from the current date and keeps stepping in the same direction past weekend days.
        /// Example: Friday with step 1 goes to Saturday, then Sunday, and lands on Monday; Monday
        /// with step -1 lands on Friday.
        /// </summary>
        private void GoToOpenDay(int step)
        {
            var date = _inputDate.AddDays(step);
            while (date.DayOfWeek == DayOfWeek.Sunday || date.DayOfWeek == DayOfWeek.Saturday)
            {
                date = date.AddDays(step);
            }

            // Going through the property broadcasts the new date, which triggers RefreshAsync
            // through the message handler.
            InputDate = date;
        }


    }
}
