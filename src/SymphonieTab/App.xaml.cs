using System;
using System.ServiceModel;
using System.Windows;
using System.Windows.Threading;
using ZALDATIX.ERP.TabletApplication.ViewModel;

namespace ZALDATIX.ERP.TabletApplication
{
    public partial class App : Application
    {
        private void Application_Exit(object sender, ExitEventArgs e)
        {
            (Resources["Locator"] as ViewModelLocator)?.Cleanup();
        }

        /// <summary>
        /// A service call that fails in a command (a save, a delete) ends here: the screen stays as it was and the user is told.
        /// </summary>
        private void Application_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            // Only communication and timeout failures are absorbed. Any other exception stays
            // unhandled and keeps its default behaviour.
            if (!(e.Exception is CommunicationException || e.Exception is TimeoutException))
                return;

            ViewModelLocator.Log.Error(e.Exception.Message, e.Exception);
            MessageBox.Show(e.Exception.Message, "Erreur", MessageBoxButton.OK, MessageBoxImage.Error);
            // Marking it handled keeps the application running once the message box is closed.
            e.Handled = true;
        }
    }
}
