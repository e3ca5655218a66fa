/*
 * An empty observable model; everything it has comes from its base.
 */
namespace ZALDATIX.ERP.UI.Shared.Model.Studies
{
    public class BQuotationToList : MyObservableObject
    {
    }
}
