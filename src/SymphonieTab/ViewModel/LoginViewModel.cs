/*
 * Signs a user in with the name bound to UserName and the password read from a WPF PasswordBox
 * that is passed as the command parameter. A failed attempt shows up through IsError, and an
 * AuthenticationChangedMessage is sent after every attempt.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using ZALDATIX.ERP.TabletApplication.Managers;
using ZALDATIX.ERP.UI.Shared.Messages;
using System.Threading.Tasks;
using System.Windows.Controls;

namespace ZALDATIX.ERP.TabletApplication.ViewModel
{
    public class LoginViewModel : ERPTabletViewModelBase
    {
        private readonly SecurityManager _securityManager;

        private string _userName;
        public string UserName { get { return _userName; } set { SetProperty(ref _userName, value); } }

        private bool _isError;
        public bool IsError { get { return _isError; } set { SetProperty(ref _isError, value); } }

        private RelayCommand<object> _signInCommand;
        public RelayCommand<object> SignInCommand => _signInCommand = _signInCommand ?? new(async (passwordBox) => { await SignInAsync(passwordBox); });

        public LoginViewModel()
        {
            _securityManager = new SecurityManager();
        }

        private async Task SignInAsync(object passwordBox)
        {
            IsBusy = true;
            IsError = false;

            // A parameter that is not a PasswordBox gives a null password rather than an
            // exception.
            PasswordBox pBox = passwordBox as PasswordBox;
            await _securityManager.SignInAsync(null, UserName, pBox?.Password);

            // Success is judged from UserManager.IsConnected after the call, not from a return
            // value.
            if (!UserManager.IsConnected)
                IsError = true;

            IsBusy = false;

            // The message is sent on both success and failure; MainViewModel's handler reads
            // IsConnected to tell which.
            WeakReferenceMessenger.Default.Send(new AuthenticationChangedMessage(false));

            // The password is cleared after every attempt, so the box does not keep it.
            if (pBox != null)
                pBox.Password = string.Empty;
        }

        internal override Task RefreshAsync()
        {
            return Task.CompletedTask;
        }

        internal override void Close(object param)
        {
        }
    }
}
