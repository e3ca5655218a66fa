/*
 * A transaction in a list with its id, code and title; ConstructionActionsViewModel builds one
 * from a construction for the time tracker.
 */
namespace ZALDATIX.ERP.UI.Shared.Model.Studies
{
    public class BTransactionToList : MyObservableObject
    {
        private int _id;
        public int Id { get => _id; set => SetProperty(ref _id, value); }

        private string _code;
        public string Code { get => _code; set => SetProperty(ref _code, value); }

        private string _title;
        public string Title { get => _title; set => SetProperty(ref _title, value); }
    }
}
