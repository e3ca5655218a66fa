namespace ZALDATIX.ERP.UI.Shared.Messages
{
    public enum ObjectType
    {
        Construction_ExpenseReport
    }

    /// <summary>
    /// Asks the screens showing objects of a type to refresh them.
    /// </summary>
    public class RequestRefreshMessage
    {
        public ObjectType ObjectType { get; }

        public RequestRefreshMessage(ObjectType objectType)
        {
            ObjectType = objectType;
        }
    }
}
