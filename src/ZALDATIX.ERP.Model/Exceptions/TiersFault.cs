/*
 * Declares TiersFault, an empty class with no members or attributes.
 */
namespace ZALDATIX.ERP.Model.Exceptions
{
    public class TiersFault
    {
    }
}
