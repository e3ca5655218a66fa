/*
 * A quotation sent to and from the service, with its id, state and numbered lines, mapped both
 * ways with BQuotationToEdit.
 */
using System.Collections.Generic;
using ZALDATIX.ERP.Model.Enum;

namespace ZALDATIX.ERP.Model.DTO
{
    public class QuotationToEdit
    {
        public int? Id { get; set; }
        public QuotationState State { get; set; }
        public List<QuotationLine> Lines { get; set; }
    }

    public class QuotationLine
    {
        public int LineIndex { get; set; }
    }
}
