/*
 * Editable supply entry of a construction's daily report, matching ConstructionReportSupplyToEdit
 * by name for the two-way map. QuantityUnit is a string kept beside the nullable quantity and unit
 * price, and each setter raises PropertyChanged only when the value differs.
 */
namespace ZALDATIX.ERP.UI.Shared.Model.Construction
{
    public class BConstructionReportSupplyToEdit : BConstructionReportToEdit
    {
        private int? _articleId;
        public int? ArticleId { get => _articleId; set => SetProperty(ref _articleId, value); }

        private string _providerName;
        public string ProviderName { get => _providerName; set => SetProperty(ref _providerName, value); }

        private string _docRef;
        public string DocRef { get => _docRef; set => SetProperty(ref _docRef, value); }

        private string _quantityUnit;
        public string QuantityUnit { get => _quantityUnit; set => SetProperty(ref _quantityUnit, value); }

        private decimal? _unitPrice;
        public decimal? UnitPrice { get => _unitPrice; set => SetProperty(ref _unitPrice, value); }

        private decimal? _quantity;
        public decimal? Quantity { get => _quantity; set => SetProperty(ref _quantity, value); }
    }
}
