/*
 * Shell view model that holds the navigation menu, drawer state, user display fields, sign-out and
 * exit. Selecting a menu item broadcasts a MenuItem change message, and the view model's own
 * handler closes the drawer and refreshes the chosen page. An AuthenticationChangedMessage
 * re-raises the user-dependent properties; when a user is connected it also selects the first menu
 * item and refreshes it.
 */
using ZALDATIX.ERP.TabletApplication.View;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using CommunityToolkit.Mvvm.Messaging.Messages;
using ZALDATIX.ERP.TabletApplication.Managers;
using ZALDATIX.ERP.UI.Shared.Messages;

namespace ZALDATIX.ERP.TabletApplication.ViewModel
{
    public class MainViewModel : ERPTabletViewModelBase
    {
        /// <summary>
        /// When true, Exit asks for confirmation first; code in the same assembly can turn it off.
        /// </summary>
        public bool NeedsConfirmation { get; internal set; } = true;

        #region Binding
        private bool _isDrawerOpen;
        public bool IsDrawerOpen
        {
            get { return _isDrawerOpen; }
            set { SetProperty(ref _isDrawerOpen, value); }
        }

        private MenuItem _selectedMenuItem;
        public MenuItem SelectedMenuItem
        {
            get { return _selectedMenuItem; }
            set
            {
                // Broadcast so the MenuItem handler registered in the constructor can close the
                // drawer and refresh the new page.
                SetProperty(ref _selectedMenuItem, value, broadcast: true);
            }
        }

        private List<MenuItem> _menuItemsList;
        public List<MenuItem> MenuItemsList
        {
            get { return _menuItemsList; }
            set { SetProperty(ref _menuItemsList, value); }
        }

        public bool IsConnected => UserManager.IsConnected;
        /// <summary>
        /// First letter of each name in upper case, for example "ana" and "lee" give "AL"; a null
        /// or empty name adds nothing.
        /// </summary>
        public string UserInitials =>
            (string.IsNullOrEmpty(UserManager.FirstName) ? string.Empty : UserManager.FirstName.ToUpper().First().ToString())
            + (string.IsNullOrEmpty(UserManager.LastName) ? string.Empty : UserManager.LastName.ToUpper().First().ToString());
        /// <summary>
        /// The last name is upper-cased and the first name is left as is, so "Ana" and "Lee" give
        /// "Ana LEE".
        /// </summary>
        public string UserFullName => UserManager.FirstName + " " + UserManager.LastName?.ToUpper();
        #endregion

        #region Constructor
        public MainViewModel()
        {
            MenuItemsList = new List<MenuItem>
            {
                new MenuItem() { Title = "Chantiers", IconKind = MaterialDesignThemes.Wpf.PackIconKind.TableTreeRemove, Content = new ConstructionsViewModel() },
            };

            WeakReferenceMessenger.Default.Register<PropertyChangedMessage<MenuItem>>(this, (obj, action) =>
            {
                // Any MenuItem change message on the default messenger reaches this handler, so it
                // reacts only to this instance's SelectedMenuItem.
                if (action.Sender == this && action.PropertyName == nameof(SelectedMenuItem))
                {
                    IsDrawerOpen = false;

                    SelectedMenuItem?.Content?.RefreshCommand?.Execute(null);
                }
            });

            WeakReferenceMessenger.Default.Register<AuthenticationChangedMessage>(this, async (obj, sender) =>
            {
                // Force a reload of the current page (UserHelper is authenticated or not)
                this.RaisePropertyChanged(nameof(IsConnected));
                this.RaisePropertyChanged(nameof(UserFullName));
                this.RaisePropertyChanged(nameof(UserInitials));
                // On sign-out only the bindings are re-raised; the page is selected and reloaded
                // only when a user is connected.
                if (IsConnected)
                {
                    SelectedMenuItem = MenuItemsList?.FirstOrDefault();
                    await RefreshAsync();
                }
            });

            // Assigned through the field so no message is broadcast and no page is refreshed
            // during construction.
            _selectedMenuItem = MenuItemsList.First();
        }
        #endregion

        #region Commands
        private RelayCommand _signOutCommand;
        public RelayCommand SignOutCommand => _signOutCommand ?? (_signOutCommand = new RelayCommand(SignOut));

        private RelayCommand _exitCommand;
        public RelayCommand ExitCommand => _exitCommand = _exitCommand ?? new RelayCommand(Exit);
        #endregion

        #region Methodes
        internal override async Task RefreshAsync()
        {
            await SelectedMenuItem?.Content?.RefreshAsync();
        }

        internal override void Close(object param)
        {
        }

        private void SignOut()
        {
            // Sign-out is skipped entirely when UserManager refuses it.
            if (UserManager.CanDisconnect())
            {
                UserManager.Disconnect();
                WeakReferenceMessenger.Default.Send(new AuthenticationChangedMessage(false));
            }
        }

        /// <summary>
        /// Only an exact boolean true from the dialog lets the app quit, so a null or false result
        /// from closing the dialog cancels the exit.
        /// </summary>
        private async void Exit()
        {
            if (NeedsConfirmation
                && !true.Equals(await ShowDialogAsync(new ValidationDialogViewModel("Quitter", "Voulez-vous quitter l'application ?"))))
                return;

            ViewModelLocator.ShutDown(true);
        }
        #endregion
    }
}
