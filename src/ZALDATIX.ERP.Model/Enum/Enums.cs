/*
 * Enumerations used by the DTOs; ApplicationRights is a flags set whose None value, 0, has no
 * right set.
 */
using System;

namespace ZALDATIX.ERP.Model.Enum
{
    [Flags]
    public enum ApplicationRights
    {
        None = 0
    }

    public enum QuotationState
    {
        EnCours = 1
    }

    public enum TransactionState
    {
    }

    public enum InvoiceState
    {
    }

    public enum WorkerHourReportType
    {
    }
}
