/*
 * A construction as listed, mapped one way to BConstructionToList.
 */
namespace ZALDATIX.ERP.Model.DTO
{
    public class ConstructionToList
    {
        public int TransactionId { get; set; }
        public string Code { get; set; }
        public string Title { get; set; }
    }
}
