/*
 * Base for tablet content views. It keeps the available content width and height, starting from
 * the values held in ViewModelLocator and updating from each SizeChangedMessage on the default
 * messenger.
 */
using CommunityToolkit.Mvvm.Messaging;
using ZALDATIX.ERP.UI.Shared.Messages;

namespace ZALDATIX.ERP.TabletApplication.ViewModel
{
    public abstract class ERPContentTabletViewModelBase : ERPTabletViewModelBase
    {
        private double _contentWidth;
        public double ContentWidth
        {
            get { return _contentWidth; }
            set { base.SetProperty(ref _contentWidth, value); }
        }

        private double _contentHeight;
        public double ContentHeight
        {
            get { return _contentHeight; }
            set { base.SetProperty(ref _contentHeight, value); }
        }

        public ERPContentTabletViewModelBase()
        {
            ContentWidth = ViewModelLocator.ContentWidthValue;
            ContentHeight = ViewModelLocator.ContentHeightValue;

            WeakReferenceMessenger.Default.Register<SizeChangedMessage>(this, (obj, action) =>
            {
                // Each dimension is assigned only when it differs, so an unchanged size does not
                // raise a change notification.
                if (action.ContentWidth != this.ContentWidth)
                {
                    this.ContentWidth = action.ContentWidth;
                }

                if (action.ContentHeight != ContentHeight)
                {
                    this.ContentHeight = action.ContentHeight;
                }
            });
        }
    }
}
