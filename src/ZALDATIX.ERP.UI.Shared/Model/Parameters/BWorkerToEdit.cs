/*
 * Observable model; its int Id starts at zero, notifies on change.
 */
namespace ZALDATIX.ERP.UI.Shared.Model.Parameters
{
    public class BWorkerToEdit : MyObservableObject
    {
        private int _id;
        public int Id { get => _id; set => SetProperty(ref _id, value); }
    }
}
