/*
 * Creates or edits one expense report inside a dialog and writes it through the worker manager. A
 * new report gets defaults from the current user and the given transaction. Saving is allowed only
 * when the report belongs to the current worker and user, has a positive net amount and has a
 * category. Every change on the item re-evaluates the save commands. After a successful save, a
 * refresh request is broadcast to the parent. The dialog then closes, or with save-and-continue
 * the item is reset for the next entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using ZALDATIX.ERP.Model.DTO;
using ZALDATIX.ERP.TabletApplication.Managers;
using ZALDATIX.ERP.UI.Shared.Messages;
using ZALDATIX.ERP.UI.Shared.Model;
using ZALDATIX.ERP.UI.Shared.Model.Construction;

namespace ZALDATIX.ERP.TabletApplication.ViewModel
{
    internal class ExpenseReportEditViewModel : ERPContentTabletViewModelBase
    {
        private readonly StudiesManager _studiesManager;

        private readonly WorkerManager _workerManager;

        #region Properties
        #region Data
        private BExpenseReportToEdit _itemToEdit;
        public BExpenseReportToEdit ItemToEdit
        {
            get { return _itemToEdit; }
            set { SetProperty(ref _itemToEdit, value); }
        }

        private BConstructionToList _transaction;
        public BConstructionToList Transaction
        {
            get { return _transaction; }
            set
            {
                SetProperty(ref _transaction, value);
                // In the constructor Transaction is assigned before ItemToEdit, so this sync is
                // skipped there; later changes copy the TransactionId into the item.
                if (ItemToEdit is not null)
                {
                    this.ItemToEdit.TransactionId = _transaction?.TransactionId;
                }
            }
        }

        private WorkerToList _worker;
        public WorkerToList Worker
        {
            get { return _worker; }
            set
            {
                SetProperty(ref _worker, value);
                // Keeps the item's worker fields matching the selection; a null worker clears all
                // four.
                if (ItemToEdit is not null)
                {
                    this.ItemToEdit.WorkerId = _worker?.Id;
                    this.ItemToEdit.WorkerFirstName = _worker?.FirstName;
                    this.ItemToEdit.WorkerLastName = _worker?.LastName;
                    this.ItemToEdit.WorkerUserId = _worker?.UserId;
                }
            }
        }

        public WorkerToList[] Workers { get; set; }
        public ExpenseReportCategoryToList[] Categories { get; set; }
        #endregion

        #region Droits
        public bool CanChangePerson
        {
            get
            {
                return true;
            }
        }
        #endregion
        #endregion

        #region Constructors
        public ExpenseReportEditViewModel(
            List<ExpenseReportCategoryToList> categories,
            BConstructionToList transaction,
            BExpenseReportToEdit edit = null)
        {
            _studiesManager = new StudiesManager();

            _workerManager = new WorkerManager();

            // Order matters: ItemToEdit is still null here, so a supplied report keeps its own
            // TransactionId, and NewIfEmpty later uses Transaction for a new one.
            Transaction = transaction;
            Categories = categories?.ToArray();

            ItemToEdit = edit;
            NewIfEmpty();
        }

        private void ItemToEdit_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Any property change on the item may change what CanSave returns, so both save
            // buttons are re-evaluated.
            SaveCommand.NotifyCanExecuteChanged();
            SaveAndContinueCommand.NotifyCanExecuteChanged();
        }
        #endregion

        #region Validation
        private RelayCommand _cancelCommand;
        public RelayCommand CancelCommand
        {
            get
            {
                return _cancelCommand
                    ??
                    (_cancelCommand = new RelayCommand(() => Close(null)));
            }
        }
        #endregion

        #region SaveAndContinue
        private RelayCommand _saveAndContinueCommand;
        public RelayCommand SaveAndContinueCommand
        {
            get
            {
                return _saveAndContinueCommand
                    ??
                    (_saveAndContinueCommand = new RelayCommand(
                        async () => await SaveAndContinueAsync(),
                        () => CanSave()));
            }
        }
        #endregion

        #region Save
        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand
                    ??
                    (_saveCommand = new RelayCommand(
                        async () => await SaveAsync(stay: false),
                        () => CanSave()));
            }
        }
        #endregion

        #region Methods
        private void NewIfEmpty()
        {
            if (ItemToEdit is null)
            {
                // Only the company, transaction and today's date are preset; amount and category
                // stay empty, so saving is disabled until they are entered.
                this.ItemToEdit = new BExpenseReportToEdit()
                {
                    CompanyId = UserManager.CompanyId,
                    TransactionId = Transaction?.TransactionId,
                    TransactionCode = Transaction?.Code,
                    TransactionTitle = Transaction?.Title,
                    Date = DateTime.Today
                };
            }


            // Removing the handler before adding it keeps a single subscription even if this runs
            // again for the same item. The worker defaults set in between do not notify the
            // commands.
            ItemToEdit.PropertyChanged -= ItemToEdit_PropertyChanged;

            if (ItemToEdit.WorkerId == null)
            {
                // Precondition: UserManager.WorkerId and UserId must have values here, or Value
                // throws.
                ItemToEdit.WorkerId = UserManager.WorkerId.Value;
            }

            if (ItemToEdit.WorkerUserId == null)
            {
                ItemToEdit.WorkerUserId = UserManager.UserId.Value;
            }

            ItemToEdit.PropertyChanged += ItemToEdit_PropertyChanged;
        }

        internal override void Close(object param)
        {
            CloseDialog(param);
        }

        internal override Task RefreshAsync()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Worker and user must both equal the current session's, so picking another worker
        /// disables saving. Example: AmountHT 0 or null gives false, as does a missing category.
        /// </summary>
        private bool CanSave()
        {
            return (ItemToEdit is not null)
                &&
                (ItemToEdit.WorkerId.HasValue && ItemToEdit.WorkerId == UserManager.WorkerId)
                &&
                (ItemToEdit.WorkerUserId == UserManager.UserId)
                &&
                (ItemToEdit.AmountHT.HasValue && ItemToEdit.AmountHT > 0)
                &&
                (ItemToEdit.ExpenseCategoryId.HasValue);
        }

        internal async Task SaveAndContinueAsync()
        {
            SaveCommand?.NotifyCanExecuteChanged();

            if (CanSave())
            {
                // With stay true the dialog remains open after the save.
                await SaveAsync(stay: true);

                // A successful save sets Id; an item that already had an Id also passes this
                // check. Clearing Id makes the next save create a new report. Worker, transaction,
                // date and category are kept for quick repeated entry.
                if (ItemToEdit.Id.HasValue)
                {
                    this.ItemToEdit.Id = null;
                    this.ItemToEdit.AmountHT = null;
                    this.ItemToEdit.AmountVAT = null;
                    this.ItemToEdit.Comment = null;
                }
            }
        }

        internal async Task SaveAsync(bool stay)
        {
            // IsBusy blocks a second save while the first is still running.
            if (!IsBusy && CanSave())
            {
                IsBusy = true;
                SaveCommand?.NotifyCanExecuteChanged();

                ItemToEdit.InputUserId = UserManager.UserId;

                int? id;
                try
                {
                    id = await _workerManager.ExpenseReport_EditAsync(ItemToEdit);
                }
                finally
                {
                    // Reset even when the call throws; the exception itself still propagates to
                    // the caller.
                    IsBusy = false;
                }
                // A null id leaves the dialog open and sends no refresh message.
                if (id.HasValue)
                {
                    this.ItemToEdit.Id = id.Value;

                    // Notify change to parent object
                    WeakReferenceMessenger.Default.Send(
                        new RequestRefreshMessage(ObjectType.Construction_ExpenseReport));

                    if (!stay)
                    {
                        Close(null);
                    }
                }
            }
        }
        #endregion
    }
}
