/*
 * An observable model class that adds no members to its base.
 */
namespace ZALDATIX.ERP.UI.Shared.Model
{
    public class BLDAPUserEntry : MyObservableObject
    {
    }
}
