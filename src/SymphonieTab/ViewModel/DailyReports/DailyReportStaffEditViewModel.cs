/*
 * Edits the staff entries of a construction daily report one at a time, walking through a list of
 * entries and appending a blank one when the walk runs past the end. The constructor copies the
 * given entries into Items, sorts the workers by first and then last name, and calls NewIfEmpty so
 * ItemToEdit is not left null. While an entry is current, its PropertyChanged is hooked so both
 * save commands re-check whether Hours is set. SaveAsync sends the current entry to WorkerManager,
 * then either closes the dialog or moves on to the next entry in Items.
 */
using CommunityToolkit.Mvvm.Input;
using Microsoft.Win32;
using System.Threading.Tasks;
using System;
using System.Collections.Generic;
using CommunityToolkit.Mvvm.ComponentModel;
using ZALDATIX.ERP.TabletApplication.Managers;
using System.Collections.ObjectModel;
using ZALDATIX.ERP.Model.DTO;
using System.Linq;
using ZALDATIX.ERP.UI.Shared.Model;
using ZALDATIX.ERP.UI.Shared.Model.Construction;

namespace ZALDATIX.ERP.TabletApplication.ViewModel
{
    public class DailyReportStaffEditViewModel : ERPTabletViewModelBase
    {
        private readonly WorkerManager _workerManager;
        private readonly BConstructionToList _construction;
        private readonly DateTime _inputDate;

        #region Body

        private ObservableCollection<BConstructionReportStaffToEdit> _items;
        public ObservableCollection<BConstructionReportStaffToEdit> Items
        {
            get
            {
                // Created on first read, so the constructor's Add calls and NewIfEmpty can use
                // Items without any earlier setup.
                if(_items is null)
                {
                    _items = new ObservableCollection<BConstructionReportStaffToEdit>();
                }

                return _items;
            }
        }

        private BConstructionReportStaffToEdit _itemToEdit;
        public BConstructionReportStaffToEdit ItemToEdit
        {
            get { return _itemToEdit; }
            set { SetProperty(ref _itemToEdit, value); }
        }

        public WorkerToList[] Workers { get; set; }

        public ZoneToList[] Zones { get; set; }
        #endregion



        public DailyReportStaffEditViewModel(DateTime inputDate, BConstructionToList construction, List<BConstructionReportStaffToEdit> items, List<WorkerToList> workers, List<ZoneToList> zones, BConstructionReportStaffToEdit edit = null)
        {
            _workerManager = new WorkerManager();
            _construction = construction;
            _inputDate = inputDate;
            // A null list leaves Workers and Zones null rather than empty.
            Workers = workers?.OrderBy(o => o.FirstName).ThenBy(o => o.LastName).ToArray();
            Zones = zones?.ToArray();

            // The entries are added in the order given; an edit entry that is not among them is
            // not added here.
            items?.ForEach(t =>
            {
                Items.Add(t);
            });

            ItemToEdit = edit;

            NewIfEmpty();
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

        private RelayCommand<BConstructionReportStaffToEdit> _saveAndNextCommand;
        public RelayCommand<BConstructionReportStaffToEdit> SaveAndNextCommand
        {
            get
            {
                return _saveAndNextCommand ?? (_saveAndNextCommand = new RelayCommand<BConstructionReportStaffToEdit>(
                async (item) =>
                {
                    await SaveAsync(false);
                }, (item) => CanSave(item)));
            }
        }

        private RelayCommand<BConstructionReportStaffToEdit> _saveAndCloseCommand;
        public RelayCommand<BConstructionReportStaffToEdit> SaveAndCloseCommand
        {
            get
            {
                return _saveAndCloseCommand ?? (_saveAndCloseCommand = new RelayCommand<BConstructionReportStaffToEdit>(
                async (item) =>
                {
                    await SaveAsync(true);
                }, (item) => CanSave(item)));
            }
        }


        private void NewIfEmpty()
        {
            // Unhooking first means the handler is attached only once when an existing entry is
            // passed in, since it is hooked again below.
            if (ItemToEdit is not null)
            {
                ItemToEdit.PropertyChanged -= ItemToEdit_PropertyChanged;
            }

            if (ItemToEdit is null)
            {
                // A new entry gets the report date and the construction, and goes to the end of
                // Items so the next save-and-next steps past it.
                var edit = new BConstructionReportStaffToEdit();
                edit.InputDate = _inputDate;
                edit.SetTransaction(_construction);
                Items.Add(edit);

                ItemToEdit = edit;
            }

            ItemToEdit.PropertyChanged += ItemToEdit_PropertyChanged;
        }

        /// <summary>
        /// Any property change on the current entry re-runs CanSave for both save commands.
        /// </summary>
        private void ItemToEdit_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            SaveAndCloseCommand.NotifyCanExecuteChanged();
            SaveAndNextCommand.NotifyCanExecuteChanged();
        }

        /// <summary>
        /// Checks the command parameter, not ItemToEdit; a null parameter disables saving.
        /// </summary>
        private bool CanSave(BConstructionReportStaffToEdit edit)
        {
            if (edit is not null)
            {
                return edit.Hours.HasValue;
            }

            return false;
        }

        private async Task SaveAsync(bool close)
        {
            // A second save that starts while one is running is dropped.
            if (IsBusy)
                return;

            IsBusy = true;
            // IsBusy is cleared even if the save throws; the exception then skips both closing and
            // advancing.
            try
            {
                await _workerManager.ConstructionReportStaff_EditAsync(ItemToEdit);
            }
            finally
            {
                IsBusy = false;
            }

            if (close)
            {
                Close(null);
            }
            else
            {
                // Example: with three entries and the second one current, index 1 gives the third
                // next; from the third, ElementAtOrDefault(3) is null and NewIfEmpty appends a
                // blank entry. An entry not in Items gives -1, so the walk restarts at index 0.
                var index = Items.IndexOf(ItemToEdit);

                // Unhooked so the entry just saved no longer refreshes the commands' enabled
                // state.
                ItemToEdit.PropertyChanged -= ItemToEdit_PropertyChanged;
                ItemToEdit = Items.ElementAtOrDefault(index + 1);

                NewIfEmpty();
            }
        }


        internal override void Close(object param)
        {
            CloseDialog(param);
        }

        /// <summary>
        /// There is nothing to reload; the data arrives through the constructor.
        /// </summary>
        internal override Task RefreshAsync()
        {
            return Task.CompletedTask;
        }
    }
}
