/*
 * Observable model; its nullable Id starts null, notifies only on change.
 */
namespace ZALDATIX.ERP.UI.Shared.Model.Studies
{
    public class BTransactionToEdit : MyObservableObject
    {
        private int? _id;
        public int? Id { get => _id; set => SetProperty(ref _id, value); }
    }
}
