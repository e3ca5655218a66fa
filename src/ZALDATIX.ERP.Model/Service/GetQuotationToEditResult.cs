/*
 * Carries a quotation to edit and a transaction together as one result.
 */
using ZALDATIX.ERP.Model.DTO;

namespace ZALDATIX.ERP.Model.Service
{
    public class GetQuotationToEditResult
    {
        public QuotationToEdit Quotation { get; set; }
        public TransactionToList Transaction { get; set; }
    }
}
