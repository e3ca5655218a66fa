namespace ZALDATIX.ERP.UI.Shared.Messages
{
    /// <summary>
    /// Sent when the size of the content area changes.
    /// </summary>
    public class SizeChangedMessage
    {
        public double ContentWidth { get; }
        public double ContentHeight { get; }

        public SizeChangedMessage(double contentWidth, double contentHeight)
        {
            ContentWidth = contentWidth;
            ContentHeight = contentHeight;
        }
    }
}
