namespace ZALDATIX.ERP.UI.Shared.Model.Studies
{
    public class BQuotationToList : MyObservableObject
    {
        private int _id;
        public int Id { get => _id; set => SetProperty(ref _id, value); }
    }
}
