using MaterialDesignThemes.Wpf;
using ZALDATIX.ERP.TabletApplication.ViewModel;

namespace ZALDATIX.ERP.TabletApplication.View
{
    /// <summary>
    /// An entry of the main window's drawer menu and the page that it shows.
    /// </summary>
    public class MenuItem
    {
        public string Title { get; set; }

        public PackIconKind IconKind { get; set; }

        public ERPTabletViewModelBase Content { get; set; }
    }
}
