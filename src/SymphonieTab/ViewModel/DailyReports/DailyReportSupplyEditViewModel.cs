/*
 * Drives a dialog for entering a daily report's supply lines for one construction and date.
 * Existing lines go into Items, the given line or a new blank one becomes ItemToEdit, and the two
 * save commands stay enabled only while CanSave accepts that line, re-checked whenever it raises
 * PropertyChanged. Saving sends ItemToEdit to the worker manager, then closes or steps to the
 * following line, appending a blank line after the last.
 */
using CommunityToolkit.Mvvm.Input;
using ZALDATIX.ERP.Model.DTO;
using ZALDATIX.ERP.TabletApplication.Managers;
using ZALDATIX.ERP.UI.Shared;
using ZALDATIX.ERP.UI.Shared.Model;
using ZALDATIX.ERP.UI.Shared.Model.Construction;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace ZALDATIX.ERP.TabletApplication.ViewModel
{
    public class DailyReportSupplyEditViewModel : ERPTabletViewModelBase
    {
        private readonly WorkerManager _workerManager;

        private readonly BConstructionToList _construction;

        private readonly DateTime _inputDate;

        private ObservableCollection<BConstructionReportSupplyToEdit> _items;

        private BConstructionReportSupplyToEdit _itemToEdit;

        private RelayCommand<BConstructionReportSupplyToEdit> _saveAndNextCommand;
        private RelayCommand<BConstructionReportSupplyToEdit> _saveAndCloseCommand;

        private RelayCommand _closeCommand;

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

        /// <summary>
        /// Unsubscribes before SetProperty so the old line no longer triggers command refreshes,
        /// then subscribes the new one; a null value leaves no subscription.
        /// </summary>
        public BConstructionReportSupplyToEdit ItemToEdit
        {
            get => _itemToEdit;

            set
            {
                if(_itemToEdit != null)
                {
                    _itemToEdit.PropertyChanged -= ItemToEdit_PropertyChanged;
                }

                SetProperty(ref _itemToEdit, value);

                if (_itemToEdit != null)
                {
                    _itemToEdit.PropertyChanged += ItemToEdit_PropertyChanged;
                }
            }
        }

        public ArticleToList[] Articles { get; set; }

        public ProviderToList[] Providers { get; set; }

        /// <summary>
        /// Articles and Providers are sorted by Name for display and stay null if not supplied;
        /// NewIfEmpty must run after ItemToEdit is set so a given line is not replaced by a blank
        /// one.
        /// </summary>
        public DailyReportSupplyEditViewModel(DateTime inputDate, BConstructionToList construction, List<BConstructionReportSupplyToEdit> items, List<ArticleToList> articles, List<ProviderToList> providers, BConstructionReportSupplyToEdit edit = null)
        {
            _workerManager = new WorkerManager();

            _construction = construction;
            _inputDate = inputDate;

            Articles = articles?.OrderBy(o => o.Name).ToArray();
            Providers = providers?.OrderBy(o => o.Name).ToArray();

            items?.ForEach(t => Items.Add(t));

            ItemToEdit = edit;

            NewIfEmpty();
        }

        private void ItemToEdit_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RefreshCommands();
        }

        private void RefreshCommands()
        {
            SaveAndCloseCommand?.NotifyCanExecuteChanged();
            SaveAndNextCommand?.NotifyCanExecuteChanged();
        }

        /// <summary>
        /// Seeds the blank line with the dialog's date and the construction, and appends it to
        /// Items so IndexOf finds it on the next save.
        /// </summary>
        private void NewIfEmpty()
        {
            if (ItemToEdit == null)
            {
                var edit = new BConstructionReportSupplyToEdit() { InputDate = _inputDate };

                edit.SetTransaction(_construction);

                Items.Add(edit);

                ItemToEdit = edit;
            }
        }

        public RelayCommand<BConstructionReportSupplyToEdit> SaveAndNextCommand
        {
            get
            {
                // Both save commands share CanSave and differ only in the close flag passed to
                // SaveAsync, which saves ItemToEdit rather than the parameter.
                return _saveAndNextCommand ??
                    (_saveAndNextCommand = new RelayCommand<BConstructionReportSupplyToEdit>(async (item) => { await SaveAsync(false); }, 
                    (item) => CanSave(item)));
            }
        }

        public RelayCommand<BConstructionReportSupplyToEdit> SaveAndCloseCommand
        {
            get 
            {
                return _saveAndCloseCommand ??
                (_saveAndCloseCommand = new RelayCommand<BConstructionReportSupplyToEdit>
                    (async (item) => { await SaveAsync(true); }, (item) => CanSave(item)));
            }
        }

        private async Task SaveAsync(bool close)
        {
            if (IsBusy)
                return;

            IsBusy = true;
            // IsBusy guards against overlapping saves and is reset in finally; an exception from
            // the edit call skips the close and advance steps.
            try
            {
                await _workerManager.ConstructionReportSupply_EditAsync(ItemToEdit);
            }
            finally
            {
                IsBusy = false;
            }

            if (close)
            {
                Close(null);

                return;
            }

            // Example: saving the second of two lines gives index 1, ElementAtOrDefault(2) returns
            // null, and NewIfEmpty adds a third blank line to fill in.
            var index = Items.IndexOf(ItemToEdit);

            ItemToEdit = Items.ElementAtOrDefault(index + 1);
   
            NewIfEmpty();
        }

        /// <summary>
        /// Every text field must hold non-whitespace text and both numbers must be set; a null line
        /// fails at the first check through edit?.ProviderName, so the later direct reads are never
        /// reached.
        /// </summary>
        private bool CanSave(BConstructionReportSupplyToEdit edit)
        {
            return !string.IsNullOrWhiteSpace(edit?.ProviderName) &&
                   !string.IsNullOrWhiteSpace(edit.DocRef) &&
                   !string.IsNullOrWhiteSpace(edit.QuantityUnit) &&
                   edit.UnitPrice != null &&
                   edit.Quantity != null;
        }

        public RelayCommand CloseCommand
        {
            get
            {
                return _closeCommand
                    ?? (_closeCommand = new RelayCommand(() => { Close(null); }));
            }
        }

        internal override Task RefreshAsync()
        {
            return Task.CompletedTask;
        }

        internal override void Close(object param)
        {
			base.CloseDialog(param);
        }
    }
}
