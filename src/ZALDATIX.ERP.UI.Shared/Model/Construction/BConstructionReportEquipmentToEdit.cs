/*
 * Editable equipment entry of a construction's daily report. Each setter calls the toolkit's
 * SetProperty, which raises PropertyChanged only when the value really changes and sends nothing
 * through the messenger. Its properties match ConstructionReportEquipmentToEdit by name for the
 * two-way AutoMapper map.
 */
namespace ZALDATIX.ERP.UI.Shared.Model.Construction
{
    public class BConstructionReportEquipmentToEdit : BConstructionReportToEdit
    {
        private int? _articleId;
        public int? ArticleId { get => _articleId; set => SetProperty(ref _articleId, value); }

        private decimal? _duration;
        public decimal? Duration { get => _duration; set => SetProperty(ref _duration, value); }

        private decimal? _quantity;
        public decimal? Quantity { get => _quantity; set => SetProperty(ref _quantity, value); }

        /// <summary>
        /// Rented is a plain bool, so it reads false until set, unlike the nullable fields beside
        /// it.
        /// </summary>
        private bool _rented;
        public bool Rented { get => _rented; set => SetProperty(ref _rented, value); }

        private string _providerName;
        public string ProviderName { get => _providerName; set => SetProperty(ref _providerName, value); }

        private string _docRef;
        public string DocRef { get => _docRef; set => SetProperty(ref _docRef, value); }

        private decimal? _unitPrice;
        public decimal? UnitPrice { get => _unitPrice; set => SetProperty(ref _unitPrice, value); }

        private decimal? _amount;
        public decimal? Amount { get => _amount; set => SetProperty(ref _amount, value); }
    }
}
