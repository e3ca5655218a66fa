/*
 * Shows the splash screen, driven by the SplashScreen view model taken from the shared locator.
 */
using System.Windows;
using ZALDATIX.ERP.TabletApplication.ViewModel;

namespace ZALDATIX.ERP.TabletApplication.View
{
    public partial class SplashWindow : Window
    {
        public SplashWindow()
        {
            InitializeComponent();

            var viewModel = ((ViewModelLocator)Application.Current.Resources["Locator"]).SplashScreen;
            Closing += (sender, e) => viewModel.ClosingWindowCommand.Execute(e);
            viewModel.RequestCloseWindow += (reallyClose) =>
            {
                new MainWindow().Show();
                // Calling Close here raises Closing, so ClosingWindowCommand also runs after the
                // main window is shown.
                Close();
            };
        }
    }
}
