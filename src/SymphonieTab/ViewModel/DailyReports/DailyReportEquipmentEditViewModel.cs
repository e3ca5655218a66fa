/*
 * Drives a dialog for entering a daily report's equipment lines for one construction and date. The
 * constructor loads existing lines into Items and picks the line to edit, creating a blank one
 * when none is given. The save commands are enabled by CanSave against the current line, and the
 * ItemToEdit setter keeps them refreshed as that line's properties change. Saving sends ItemToEdit
 * to the worker manager, then either closes the dialog or moves to the next line in Items,
 * appending a fresh one past the end.
 */
using CommunityToolkit.Mvvm.Input;
using ZALDATIX.ERP.Model.DTO;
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
    public class DailyReportEquipmentEditViewModel : ERPTabletViewModelBase
    {
        private readonly WorkerManager _workerManager;

        private readonly BConstructionToList _construction;

        private readonly DateTime _inputDate;

        private ObservableCollection<BConstructionReportEquipmentToEdit> _items;

        private BConstructionReportEquipmentToEdit _itemToEdit;

        private RelayCommand<BConstructionReportEquipmentToEdit> _saveAndNextCommand;
        private RelayCommand<BConstructionReportEquipmentToEdit> _saveAndCloseCommand;

        private RelayCommand _cancelCommand;
        private RelayCommand _closeCommand;

        public ObservableCollection<BConstructionReportEquipmentToEdit> Items
        {
            get
            {
                if (_items == null)
                {
                    _items = new ObservableCollection<BConstructionReportEquipmentToEdit>();
                }

                return _items;
            }
        }

        /// <summary>
        /// Moves the PropertyChanged subscription from the old line to the new one, so only edits
        /// on the current line re-evaluate the save commands.
        /// </summary>
        public BConstructionReportEquipmentToEdit ItemToEdit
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
        /// Null articles or providers leave the matching array null; edit is not added to Items
        /// here, only made current, and when it is null NewIfEmpty appends and selects a blank
        /// line.
        /// </summary>
        public DailyReportEquipmentEditViewModel(DateTime inputDate, BConstructionToList construction, List<BConstructionReportEquipmentToEdit> items, List<ArticleToList> articles, List<ProviderToList> providers, BConstructionReportEquipmentToEdit edit = null)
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
        /// A new line gets the dialog's date and the construction through SetTransaction before it
        /// is appended, so it is present in Items for the next-line step.
        /// </summary>
        private void NewIfEmpty()
        {
            if (ItemToEdit == null)
            {
                var edit = new BConstructionReportEquipmentToEdit() { InputDate = _inputDate };

                edit.SetTransaction(_construction);

                Items.Add(edit);

                ItemToEdit = edit;
            }
        }

        public RelayCommand<BConstructionReportEquipmentToEdit> SaveAndNextCommand
        {
            get
            {
                // The executed action saves ItemToEdit; the command parameter is only read by
                // CanSave.
                return _saveAndNextCommand ??
                    (_saveAndNextCommand = new RelayCommand<BConstructionReportEquipmentToEdit>
            (async (item) => { await SaveAsync(false); }, (item) => CanSave(item)));
            }
        }

        public RelayCommand<BConstructionReportEquipmentToEdit> SaveAndCloseCommand
        {
            get 
            {
                return _saveAndCloseCommand ??
                    (_saveAndCloseCommand = new RelayCommand<BConstructionReportEquipmentToEdit>
                        (async (item) => { await SaveAsync(true); }, (item) => CanSave(item)));
            }
        }

        private async Task SaveAsync(bool close)
        {
            // Ignores a second save while one is still running.
            if (IsBusy)
                return;

            IsBusy = true;
            // If the edit call throws, IsBusy is still reset and the exception leaves before
            // closing or advancing, so the dialog stays on the same line.
            try
            {
                await _workerManager.ConstructionReportEquipment_EditAsync(ItemToEdit);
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

            // Example: with three lines and the last (index 2) saved, ElementAtOrDefault(3) gives
            // null and NewIfEmpty appends a fourth blank line; a current line missing from Items
            // gives index -1 and moves to the first line.
            var index = Items.IndexOf(ItemToEdit);

            ItemToEdit = Items.ElementAtOrDefault(index + 1);
   
            NewIfEmpty();
        }

        /// <summary>
        /// A line needs Duration and Quantity; a rented line also needs a non-empty DocRef, a
        /// UnitPrice and an Amount, while an unrented one is accepted without them.
        /// </summary>
        private bool CanSave(BConstructionReportEquipmentToEdit edit)
        {
            if (edit == null)
                return false;

            if (edit.Rented && string.IsNullOrEmpty(edit.DocRef))
                return false;

            if (edit.Duration != null && edit.Quantity != null && (!edit.Rented || edit.UnitPrice != null) && (!edit.Rented || edit.Amount != null))
                    return true;
           
            return false;
        }

        public RelayCommand CancelCommand
        {
            get
            {
                return _cancelCommand
                    ?? (_cancelCommand = new RelayCommand(() => { Close(null); }));
            }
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
