/*
 * Common base for tablet view models. It requires subclasses to implement refresh and close,
 * exposes a busy flag, and extracts error messages from business faults. It closes windows bound
 * to the instance and shows or closes Material Design dialogs through DialogHost.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Windows;
using Accecia.Framework.Exception.Faults;
using CommunityToolkit.Mvvm.Input;
using ZALDATIX.ERP.Core.Helpers;
using ZALDATIX.ERP.UI.Shared.Model;
using MaterialDesignThemes.Wpf;

namespace ZALDATIX.ERP.TabletApplication.ViewModel
{
    public abstract class ERPTabletViewModelBase : MyObservableObject
    {
        internal abstract Task RefreshAsync();

        internal abstract void Close(object param);

        private bool _isBusy;
        public bool IsBusy
        {
            get { return _isBusy; }
            set { SetProperty(ref _isBusy, value); }
        }

        /// <summary>
        /// A new Guid per instance. ShowDialogAsync uses it when no identifier is passed, so
        /// dialogs open in the host carrying this identifier.
        /// </summary>
        public Guid DialogIdentifier { get; set; }

        public ERPTabletViewModelBase()
        {
            this.DialogIdentifier = Guid.NewGuid();
        }

        /// <summary>
        /// Get message error from FaultException
        /// </summary>
        /// <param name="faultException"></param>
        /// <returns></returns>
        public List<string> LoadErrors(FaultException<BusinessFault> faultException)
        {
            // The runtime type name of the concrete view model is passed along with the fault
            // detail; the out value is discarded.
            return ExtractErrorHelper.LoadErrors(faultException.Detail, this.GetType().Name, out _);
        }

        #region Refresh
        private RelayCommand _refreshCommand;
        public RelayCommand RefreshCommand
        {
            get
            {
                return _refreshCommand
                    ??
                    (_refreshCommand = new RelayCommand(
                        async () => await RefreshAsync()));
            }
        }
        #endregion

        #region Window Methods
        internal void CloseWindow()
        {
            // Every window whose DataContext is this exact instance is closed, not only the first
            // one found.
            foreach (Window window in Application.Current.Windows)
            {
                if (window.DataContext == this)
                {
                    window.Close();
                }
            }
        }
        #endregion

        #region Dialog Methods
        internal void CloseDialog(object param)
        {
            // The param becomes the result returned by the awaiting ShowDialogAsync call.
            DialogHost.CloseDialogCommand.Execute(param, null);
        }

        internal async Task<object> ShowDialogAsync(
            MyObservableObject vm,
            Guid? dialogIdentifier = null)
        {
            // Completes only when the dialog closes, returning the value it was closed with.
            return await DialogHost.Show(vm, dialogIdentifier ?? DialogIdentifier);
        }
        #endregion
    }
}
