/*
 * Lists constructions for the tablet: RefreshAsync queries the studies manager with the current
 * Filter text and a fixed state code, then replaces the bound Transactions collection, and
 * choosing an entry opens a ConstructionActionsViewModel dialog for it.
 */
using CommunityToolkit.Mvvm.Input;
using ZALDATIX.ERP.TabletApplication.Managers;
using ZALDATIX.ERP.UI.Shared.Model.Construction;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace ZALDATIX.ERP.TabletApplication.ViewModel
{
    public class ConstructionsViewModel : ERPContentTabletViewModelBase
    {
        private readonly StudiesManager _studiesManager;

        /// <summary>
        /// Each refresh swaps in a new collection rather than refilling this one, so bindings see
        /// the change through the property setter.
        /// </summary>
        private ObservableCollection<BConstructionToList> _transactions;

        private string _filter;

        private RelayCommand<BConstructionToList> _openConstructionCommand;

        public ObservableCollection<BConstructionToList> Transactions
        {
            get => _transactions;
            set => SetProperty(ref _transactions, value);
        }

        public string Filter
        {

            get => _filter;
            set => SetProperty(ref _filter, value);
        }

        public ConstructionsViewModel()
        {
            _studiesManager = new StudiesManager();
        }

        public RelayCommand<BConstructionToList> OpenConstructionCommand
        {
            get
            {
                // Created on first read and then reused, so every binding gets the same command
                // instance.
                return _openConstructionCommand
                    ?? (_openConstructionCommand = new RelayCommand<BConstructionToList>(async (transaction) => { await OpenConstructionAsync(transaction); }));
            }
        }

        private async Task OpenConstructionAsync(BConstructionToList construction)
        {
            // The selected construction is handed to a new actions view model, which the base
            // class then shows as a dialog.
            var viewModel = new ConstructionActionsViewModel(construction);

            await base.ShowDialogAsync(viewModel);
        }

        internal override async Task RefreshAsync()
        {
            IsBusy = true;

            // Emptied first so the list shows nothing while the query runs; if the query returns
            // null the list stays empty.
            Transactions?.Clear();

            var states = 4; // constructions in progress

            var transactions = await _studiesManager.Construction_SelectAsync(Filter, states);

            if (transactions != null)
                Transactions = new ObservableCollection<BConstructionToList>(transactions);

            IsBusy = false;
        }

        internal override void Close(object param)
        {
            CloseDialog(param);
        }

    }
}
