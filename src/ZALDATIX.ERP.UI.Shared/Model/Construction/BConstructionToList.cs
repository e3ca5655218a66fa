/*
 * A construction in a list whose properties raise PropertyChanged when changed; AutoMapper fills
 * it from ConstructionToList and ConstructionActionsViewModel reads it.
 */
namespace ZALDATIX.ERP.UI.Shared.Model.Construction
{
    public class BConstructionToList : MyObservableObject
    {
        private int _transactionId;
        public int TransactionId { get => _transactionId; set => SetProperty(ref _transactionId, value); }

        private string _code;
        public string Code { get => _code; set => SetProperty(ref _code, value); }

        private string _title;
        public string Title { get => _title; set => SetProperty(ref _title, value); }
    }
}
