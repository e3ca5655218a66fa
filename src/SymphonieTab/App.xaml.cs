using System.Windows;
using ZALDATIX.ERP.TabletApplication.ViewModel;

namespace ZALDATIX.ERP.TabletApplication
{
    public partial class App : Application
    {
        private void Application_Exit(object sender, ExitEventArgs e)
        {
            (Resources["Locator"] as ViewModelLocator)?.Cleanup();
        }
    }
}
