/*
 * Observable model whose nullable Id notifies listeners only when it changes.
 */
namespace ZALDATIX.ERP.UI.Shared.Model.Configuration
{
    public class BArticleToEdit : MyObservableObject
    {
        private int? _id;
        public int? Id { get => _id; set => SetProperty(ref _id, value); }
    }
}
