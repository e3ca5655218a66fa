/*
 * Declares types that other code can name but that hold no members, so any instance of them
 * carries no data at all.
 */
namespace ZALDATIX.ERP.Model.DTO
{
    // Named by the service contracts; this client neither reads nor fills them.
    public class AccountTable
    {
    }

    public class AccountTableForVariation
    {
    }

    public class AttachedLDAPUser
    {
    }

    public class BudgetCategory
    {
    }

    public class BudgetCategoryValue
    {
    }

    public class CompanyAddress
    {
    }

    public class CompanyNumberingToEdit
    {
    }

    public class CompanyNumberingToList
    {
    }

    public class CompanyPrintSettingToEdit
    {
    }

    public class CompanyPrintSettingToList
    {
    }

    public class CompanyToEdit
    {
    }

    public class CompanyToList
    {
    }

    public class ConstructionParameter
    {
    }

    public class ContactToEdit
    {
    }

    public class ContactToList
    {
    }

    public class CustomTextToEdit
    {
    }

    public class CustomTextToList
    {
    }

    public class DOCEOCheck_Invoices
    {
    }

    public class DOCEOCheck_Report
    {
    }

    public class EventToEdit
    {
    }

    public class Exp_BDC
    {
    }

    public class Expense
    {
    }

    /// <summary>
    /// ExpenseReportCategoryToEdit, ZoneToEdit and UserToEdit are empty here, whereas
    /// ExpenseReportCategoryToList and ZoneToList in Lists.cs have an Id and a Name.
    /// </summary>
    public class ExpenseReportCategoryToEdit
    {
    }

    public class ExpenseToList
    {
    }

    /// <summary>
    /// In code of this namespace the name File resolves to this class before any System.IO.File
    /// brought in by a using directive, so such code must write System.IO.File in full to reach the
    /// file API.
    /// </summary>
    public class File
    {
    }

    public class FinanceYear
    {
    }

    public class InvoiceToEdit
    {
    }

    public class InvoiceToList
    {
    }

    /// <summary>
    /// AutoMapperConfiguration maps this type to BLDAPUserEntry; having no members, it gives that
    /// map no value to copy.
    /// </summary>
    public class LDAPUserEntry
    {
    }

    public class Plan
    {
    }

    public class PlanBlackedOutDatesToEdit
    {
    }

    public class PlanBlackedOutDatesToList
    {
    }

    public class Portfolio
    {
    }

    public class QuotationLastAdvancementInvoice
    {
    }

    public class QuotationLineToAdvancement
    {
    }

    public class RegulationToEdit
    {
    }

    public class RegulationToList
    {
    }

    public class SimpleDecimalValueDisplay
    {
    }

    public class SimpleIntegerValueDisplay
    {
    }

    public class SyntheseQuotation
    {
    }

    public class Synthese_General
    {
    }

    public class Synthese_General_Ecritures
    {
    }

    public class Synthese_StudiesSynthesis
    {
    }

    public class Synthesis_ProviderInvoiceLineReport
    {
    }

    public class Team
    {
    }

    public class Tiers
    {
    }

    public class TransactionDetailedToList
    {
    }

    public class TransactionInfosToEdit
    {
    }

    public class TransactionType
    {
    }

    public class UserGroup
    {
    }

    public class UserToEdit
    {
    }

    public class UserToList
    {
    }

    public class WorkerHours
    {
    }

    public class ZoneToEdit
    {
    }
}
