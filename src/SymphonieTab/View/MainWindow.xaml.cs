/*
 * Hosts the main window and copies the new width and height of its content to the shared
 * ViewModelLocator each time that content is resized.
 */
using System.Windows;
using ZALDATIX.ERP.TabletApplication.ViewModel;

namespace ZALDATIX.ERP.TabletApplication.View
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        private void Content_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            var locator = (ViewModelLocator)Application.Current.Resources["Locator"];
            locator.ContentWidth = e.NewSize.Width;
            locator.ContentHeight = e.NewSize.Height;
        }
    }
}
