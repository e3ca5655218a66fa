/*
 * Each class here has no members and no base type but object, so an instance holds no state and
 * compares only by reference.
 */
namespace ZALDATIX.ERP.Model.Service
{
    // Named by the service contracts; this client neither reads nor fills them.
    public class AccountTable_GetRequest
    {
    }

    public class AccountTable_SetInfosRequest
    {
    }

    /// <summary>
    /// IFileService.Browse and BrowseAsync return this type, so a browse answer reaches callers as
    /// an object with nothing to read.
    /// </summary>
    public class BrowseResult
    {
    }

    public class CompaniesAddresses_SelectRequest
    {
    }

    public class Companies_SelectRequest
    {
    }

    public class CompanyNumberingGetForEditRequest
    {
    }

    public class CompanyNumberingSearchRequest
    {
    }

    public class CompanyPrintSettingGetForEditRequest
    {
    }

    public class CompanyPrintSettingSearchRequest
    {
    }

    public class ConstructionParameter_SelectRequest
    {
    }

    public class Contact_SelectRequest
    {
    }

    public class CustomTextGetForEditRequest
    {
    }

    public class CustomTextSearchRequest
    {
    }

    /// <summary>
    /// Like the other result and response types here, it has no members, so a caller can tell only
    /// whether one came back, not what it says.
    /// </summary>
    public class DeleteActionResult
    {
    }

    public class ExpenseReportCategoryGetForEditRequest
    {
    }

    public class Expense_SelectRequest
    {
    }

    public class Exports_BDC_GetLinesRequest
    {
    }

    public class InvoiceEditRequest
    {
    }

    public class InvoiceEditResponse
    {
    }

    public class Invoice_SelectRequest
    {
    }

    public class PlanBlackedOutDates_SelectRequest
    {
    }

    public class Plan_SelectRequest
    {
    }

    public class Portfolio_GetReportRequest
    {
    }

    public class Portfolio_SelectRequest
    {
    }

    /// <summary>
    /// The article and general app file search requests and responses are empty on both sides.
    /// </summary>
    public class QuotationArticleAppFilesSearchRequest
    {
    }

    public class QuotationArticleAppFilesSearchResponse
    {
    }

    public class QuotationGeneralAppFilesSearchRequest
    {
    }

    public class QuotationGeneralAppFilesSearchResponse
    {
    }

    /// <summary>
    /// The QuotationSpecificAppFile types from here down come in Delete, GetForEdit, Save and
    /// Search request and response pairs, and both halves of each pair are empty.
    /// </summary>
    public class QuotationSpecificAppFileDeleteRequest
    {
    }

    public class QuotationSpecificAppFileDeleteResponse
    {
    }

    public class QuotationSpecificAppFileGetForEditRequest
    {
    }

    public class QuotationSpecificAppFileGetForEditResponse
    {
    }

    public class QuotationSpecificAppFileSaveRequest
    {
    }

    public class QuotationSpecificAppFileSaveResponse
    {
    }

    public class QuotationSpecificAppFileSearchRequest
    {
    }

    public class QuotationSpecificAppFileSearchResponse
    {
    }

    public class Quotation_SelectRequest
    {
    }

    public class Regulation_SelectRequest
    {
    }

    public class Synthese_General_GetRequest
    {
    }

    public class Team_SelectRequest
    {
    }

    public class Tiers_SearchRequest
    {
    }

    public class TransactionType_SelectRequest
    {
    }

    public class Transaction_SelectWithDetailsRequest
    {
    }

    public class UserGroup_SelectRequest
    {
    }

    public class User_SelectRequest
    {
    }
}
