/*
 * Small lookup records that fill choice lists or point at an entity by id; the ToEdit types here
 * carry nothing but an Id.
 */
namespace ZALDATIX.ERP.Model.DTO
{
    public class ExpenseReportCategoryToList
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class WorkerToList
    {
        public int Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        /// <summary>
        /// UserId is nullable, so a worker can be listed without a UserId.
        /// </summary>
        public int? UserId { get; set; }
    }

    public class WorkerToEdit
    {
        public int Id { get; set; }
    }

    public class ZoneToList
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class ArticleToList
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class ArticleToEdit
    {
        public int? Id { get; set; }
    }

    public class ProviderToList
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// AutoMapper maps TransactionToList one way to BTransactionToList, while TransactionToEdit,
    /// WorkerToEdit and ArticleToEdit map both ways.
    /// </summary>
    public class TransactionToList
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Title { get; set; }
    }

    public class TransactionToEdit
    {
        public int? Id { get; set; }
    }

    /// <summary>
    /// QuotationToList is empty, so mapping it to BQuotationToList copies no value.
    /// </summary>
    public class QuotationToList
    {
    }
}
