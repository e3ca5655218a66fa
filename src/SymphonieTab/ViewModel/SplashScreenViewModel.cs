/*
 * Runs the startup sequence behind the splash window: the constructor starts SplashAsync, which
 * tests three services, checks for an update, tries a Windows-account sign-in, and then asks the
 * window to close. If an update is found, it is downloaded and launched, and the app shuts down.
 * Any exception on that path leads to SetErrorAsync, which counts down ten seconds and exits with
 * code -1. ReallyClose decides whether the window's closing is cancelled. A CanCancel change is
 * sent through the messenger so that CancelCommand can re-query whether it may run.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using CommunityToolkit.Mvvm.Messaging.Messages;
using ZALDATIX.ERP.Core.Helpers;
using ZALDATIX.ERP.TabletApplication.ERPServiceReference;
using ZALDATIX.ERP.TabletApplication.FileServiceReference;
using ZALDATIX.ERP.TabletApplication.Managers;
using ZALDATIX.ERP.TabletApplication.SecurityServiceReference;
using ZALDATIX.ERP.UI.Shared.Messages;
using ZALDATIX.ERP.UI.Shared.Model;
using ZALDATIX.ERP.UI.Shared.Tools.Service;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Security.Principal;
using System.Threading.Tasks;
using System.Windows;

namespace ZALDATIX.ERP.TabletApplication.ViewModel
{
    public class SplashScreenViewModel : MyObservableObject
    {
        private readonly SecurityManager _securityManager;

        #region Bindings
        private Task _initializingTask;

        private bool _canCancel = true;
        public bool CanCancel
        {
            get { return _canCancel; }
            // Broadcast so the constructor's handler can call NotifyCanExecuteChanged on
            // CancelCommand.
            private set { SetProperty(ref _canCancel, value, broadcast: true); }
        }

        private bool _isUpdating;
        public bool IsUpdating
        {
            get { return _isUpdating; }
            private set { SetProperty(ref _isUpdating, value); }
        }

        private int _progress;
        public int Progress
        {
            get { return _progress; }
            set { SetProperty(ref _progress, value); }
        }

        private string _message;
        public string Message
        {
            get { return _message; }
            set { SetProperty(ref _message, value); }
        }

        private bool _isLoading = true;
        public bool IsLoading
        {
            get { return _isLoading; }
            set { SetProperty(ref _isLoading, value); }
        }

        public bool ReallyClose { get; private set; }

        /// <summary>
        /// Raised with true once startup has finished successfully.
        /// </summary>
        internal event Action<bool> RequestCloseWindow;
        #endregion

        #region Commands
        private RelayCommand<CancelEventArgs> _closingWindowCommand;
        public RelayCommand<CancelEventArgs> ClosingWindowCommand => _closingWindowCommand = _closingWindowCommand ?? new(ClosingWindow);

        private RelayCommand _cancelCommand;
        /// <summary>
        /// Cancelling exits the application with code 0, and is enabled only while CanCancel is
        /// true.
        /// </summary>
        public RelayCommand CancelCommand => _cancelCommand = _cancelCommand ?? new(() => { ViolentShutdown(0); }, () => CanCancel);
        #endregion

        public SplashScreenViewModel()
        {
            _securityManager = new SecurityManager();

            // Not awaited here; SplashAsync catches its own exceptions. Its first await yields
            // before CanCancel changes, so the registration below is in place in time.
            _initializingTask = SplashAsync();

            WeakReferenceMessenger.Default.Register<PropertyChangedMessage<bool>>(this, (obj, action) =>
              {
                  if (action.Sender == this && action.PropertyName == nameof(CanCancel))
                      CancelCommand?.NotifyCanExecuteChanged();
              });
        }

        #region Methodes
        private async Task SplashAsync()
        {
            Message = "Initialisation de l'application";
            await Task.Delay(1500);

            ViewModelLocator.Log.Info($"Current version is : {ViewModelLocator.CurrentVersion}");

            // The steps run in order: services, then update, then sign-in. A throw from any of
            // them skips the rest and goes to the error path.
            try
            {
                Message = "Test de la connectivité aux services";
                await Task.Delay(500);
                await TestServicesAsync();

                Message = "Vérification des mises à jour";
                await Task.Delay(500);
                await UpdateAppAsync();

                await AuthenticateUsingCurrentUserSid();

                // Set before the close request so ClosingWindow does not cancel the window's
                // closing.
                ReallyClose = true;
                RequestCloseWindow(true);
            }
            catch (Exception ex)
            {
                ViewModelLocator.Log.Error(ex.Message, ex);
                await SetErrorAsync();
            }
        }

        private async Task TestServicesAsync()
        {
            // The three tests run concurrently; a false result from any of them, or an exception,
            // sends startup to the error path.
            var results = await Task.WhenAll(new List<Task<bool>>()
            {
                TestServiceAsync<ISecurityService>(),
                TestServiceAsync<IERPService>(),
                TestServiceAsync<IFileService>()
            });

            if (!results.All(b => b))
                throw new Exception("Failed testing all services !");
        }

        private async Task<bool> TestServiceAsync<TService>(int nbRetries = 1)
                    where TService : class
        {
            var response = await new TestServiceWrapper<TService>().TestAsync(nbRetries);
            // A service counts as reachable when its test returns a non-empty response.
            return !string.IsNullOrEmpty(response);
        }

        private async Task UpdateAppAsync()
        {
            // Cancel is disabled from the update check onward; if no update is found it stays
            // false.
            CanCancel = false;

            // A null URI means no update is available.
            var updateFileUri = await _securityManager.IsUpToDateAsync();

            if (updateFileUri == null)
            {
                ViewModelLocator.Log.Info("No update found !");
                return;
            }

            ViewModelLocator.Log.Info($"Update found ({updateFileUri})");

            IsLoading = false;
            IsUpdating = true;
            Progress = 0;
            Message = "Une nouvelle version de l'application va être téléchargée !";
            await Task.Delay(2500);

            // The progress callback updates Progress while the file downloads.
            var updateFileDownload = await FileHelper.DownloadFileInTemporaryFolderAsync(updateFileUri, UpdateFileDownloadProgressChanged);
            Message = "Téléchargement terminé!";
            await Task.Delay(2500);
            IsUpdating = false;
            await SetWaitAsync(3, "L'application va redémarrer dans {0}");

            // The downloaded file is started with the /VERYSILENT argument, and the application
            // then exits with code 0.
            Process.Start(updateFileDownload, "/VERYSILENT");

            CanCancel = true;
            ViolentShutdown(0);
        }

        private void UpdateFileDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // IsUpdating is set again on each callback, while Message and Progress follow the
            // download.
            IsUpdating = true;
            Message = "Téléchargement de la mise à jour en cours...";
            Progress = e.ProgressPercentage;
        }

        private async Task SetErrorAsync()
        {
            IsLoading = false;
            // Lets the window close while the error countdown runs and at shutdown.
            ReallyClose = true;
            await SetWaitAsync(10, "L'application n'a pas pu démarrer correctement !" + Environment.NewLine + "Fermeture dans {0}");
            ViolentShutdown(-1);
        }

        /// <summary>
        /// Updates the message once per second. For example, 3 shows "03 secondes", then "02
        /// secondes", then "01 seconde ", and returns after about three seconds.
        /// </summary>
        private async Task SetWaitAsync(int seconds, string message)
        {
            while (seconds > 0)
            {
                Message = string.Format(message, $"{seconds:00} {(seconds > 1 ? "secondes" : "seconde ")}");
                await Task.Delay(1000);
                seconds--;
            }
        }

        /// <summary>
        /// A failed SID lookup is logged and sign-in is skipped without throwing, so startup still
        /// finishes. The authentication message is sent only when sign-in succeeds.
        /// </summary>
        private async Task AuthenticateUsingCurrentUserSid()
        {
            string currentUserSid = null;

            try
            {
                currentUserSid = WindowsIdentity.GetCurrent().User.Value;
            }
            catch (Exception ex)
            {
                ViewModelLocator.Log.Error(ex.Message, ex.InnerException ?? ex);
            }

            if (!string.IsNullOrEmpty(currentUserSid))
            {
                await _securityManager.SignInAsync(currentUserSid);

                if (UserManager.IsConnected)
                    WeakReferenceMessenger.Default.Send(new AuthenticationChangedMessage(true));
            }
        }

        /// <summary>
        /// Ends the process with the given exit code: 0 after cancel or update, -1 after a startup
        /// failure.
        /// </summary>
        private void ViolentShutdown(int errorCode)
        {
            Application.Current.ShutdownMode = ShutdownMode.OnExplicitShutdown;
            Application.Current.Shutdown(errorCode);
        }

        private void ClosingWindow(CancelEventArgs e)
        {
            // Cancels every window close until ReallyClose is set, so the user cannot dismiss the
            // splash screen mid-startup.
            e.Cancel = !ReallyClose;
        }

        #endregion
    }
}
