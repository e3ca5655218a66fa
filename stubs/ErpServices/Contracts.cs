// Stand-in for the ERP server: the server side of the operations that SymphonieTab calls, with the
// namespace, parameter names and actions of its service references.
using System;
using System.ServiceModel;
using ZALDATIX.ERP.Model.DTO;
using ZALDATIX.ERP.Model.DTO.Security;
using ZALDATIX.ERP.Model.Service;

namespace ErpServices
{
    /// <summary>
    /// This stub's ISecurityService declares four operations of the client's reference, without
    /// UpdatePassword, GetAttachedLDAPUsers, GetLDAPUsers and Migration_UpdateLineLevels, and with
    /// none of its fault contracts; WCF answers a message whose action matches no operation here
    /// with a fault, which reaches the client as a CommunicationException.
    /// </summary>
    [ServiceContract(Namespace = "http://ZALDATIX.erp")]
    public interface ISecurityService
    {
        [OperationContract(Action = "http://ZALDATIX.erp/IBaseService/Ping", ReplyAction = "http://ZALDATIX.erp/IBaseService/PingResponse")]
        string Ping();

        [OperationContract(Action = "http://ZALDATIX.erp/ISecurityService/GetServerPublicKey", ReplyAction = "http://ZALDATIX.erp/ISecurityService/GetServerPublicKeyResponse")]
        string GetServerPublicKey();

        [OperationContract(Action = "http://ZALDATIX.erp/ISecurityService/SignIn", ReplyAction = "http://ZALDATIX.erp/ISecurityService/SignInResponse")]
        SignInResult SignIn(Credentials credentials, string authenticationPublicKey);

        [OperationContract(Action = "http://ZALDATIX.erp/ISecurityService/IsUpToDate", ReplyAction = "http://ZALDATIX.erp/ISecurityService/IsUpToDateResponse")]
        string IsUpToDate(string exeName, Version clientVersion);
    }

    /// <summary>
    /// This stub's IFileService has only Ping, unlike the client's reference, which also calls
    /// DownloadFile, Browse, DownloadFileInTransaction and UploadFileInTransaction; those calls get
    /// the same unmatched-action fault.
    /// </summary>
    [ServiceContract(Namespace = "http://ZALDATIX.erp")]
    public interface IFileService
    {
        [OperationContract(Action = "http://ZALDATIX.erp/IBaseService/Ping", ReplyAction = "http://ZALDATIX.erp/IBaseService/PingResponse")]
        string Ping();
    }

    [ServiceContract(Namespace = "http://ZALDATIX.erp")]
    public interface IERPService
    {
        [OperationContract(Action = "http://ZALDATIX.erp/IBaseService/Ping", ReplyAction = "http://ZALDATIX.erp/IBaseService/PingResponse")]
        string Ping();

        [OperationContract(Action = "http://ZALDATIX.erp/IERPService/Construction_Select", ReplyAction = "http://ZALDATIX.erp/IERPService/Construction_SelectResponse")]
        ConstructionToList[] Construction_Select(Construction_SelectRequest req);

        [OperationContract(Action = "http://ZALDATIX.erp/IERPService/Worker_Select", ReplyAction = "http://ZALDATIX.erp/IERPService/Worker_SelectResponse")]
        WorkerToList[] Worker_Select(Worker_SelectRequest req);

        [OperationContract(Action = "http://ZALDATIX.erp/IERPService/Zone_Select", ReplyAction = "http://ZALDATIX.erp/IERPService/Zone_SelectResponse")]
        ZoneToList[] Zone_Select(Zone_SelectRequest req);

        [OperationContract(Action = "http://ZALDATIX.erp/IERPService/Article_Select", ReplyAction = "http://ZALDATIX.erp/IERPService/Article_SelectResponse")]
        ArticleToList[] Article_Select(Article_SelectRequest req);

        [OperationContract(Action = "http://ZALDATIX.erp/IERPService/Provider_Select", ReplyAction = "http://ZALDATIX.erp/IERPService/Provider_SelectResponse")]
        ProviderToList[] Provider_Select(Provider_SelectRequest req);

        [OperationContract(Action = "http://ZALDATIX.erp/IERPService/ExpenseReportCategory_Search", ReplyAction = "http://ZALDATIX.erp/IERPService/ExpenseReportCategory_SearchResponse")]
        ExpenseReportCategoryToList[] ExpenseReportCategory_Search(ExpenseReportCategorySearchRequest req);

        [OperationContract(Action = "http://ZALDATIX.erp/IERPService/ConstructionReportStaff_Select", ReplyAction = "http://ZALDATIX.erp/IERPService/ConstructionReportStaff_SelectResponse")]
        ConstructionReportStaffToEdit[] ConstructionReportStaff_Select(ConstructionReportStaff_SelectRequest req);

        [OperationContract(Action = "http://ZALDATIX.erp/IERPService/ConstructionReportStaff_Edit", ReplyAction = "http://ZALDATIX.erp/IERPService/ConstructionReportStaff_EditResponse")]
        int? ConstructionReportStaff_Edit(ConstructionReportStaffToEdit track);

        [OperationContract(Action = "http://ZALDATIX.erp/IERPService/ConstructionReportStaff_Delete", ReplyAction = "http://ZALDATIX.erp/IERPService/ConstructionReportStaff_DeleteResponse")]
        void ConstructionReportStaff_Delete(int reportId);

        [OperationContract(Action = "http://ZALDATIX.erp/IERPService/ConstructionReportStaff_CopyLastWorkingDay", ReplyAction = "http://ZALDATIX.erp/IERPService/ConstructionReportStaff_CopyLastWorkingDayResponse")]
        void ConstructionReportStaff_CopyLastWorkingDay(int transactionId, DateTime forDate, int userIdForInput);

        [OperationContract(Action = "http://ZALDATIX.erp/IERPService/ConstructionReportEquipment_Select", ReplyAction = "http://ZALDATIX.erp/IERPService/ConstructionReportEquipment_SelectResponse")]
        ConstructionReportEquipmentToEdit[] ConstructionReportEquipment_Select(ConstructionReportEquipment_SelectRequest req);

        [OperationContract(Action = "http://ZALDATIX.erp/IERPService/ConstructionReportEquipment_Edit", ReplyAction = "http://ZALDATIX.erp/IERPService/ConstructionReportEquipment_EditResponse")]
        int? ConstructionReportEquipment_Edit(ConstructionReportEquipmentToEdit track);

        [OperationContract(Action = "http://ZALDATIX.erp/IERPService/ConstructionReportEquipment_Delete", ReplyAction = "http://ZALDATIX.erp/IERPService/ConstructionReportEquipment_DeleteResponse")]
        void ConstructionReportEquipment_Delete(int reportId);

        [OperationContract(Action = "http://ZALDATIX.erp/IERPService/ConstructionReportEquipment_CopyLastWorkingDay", ReplyAction = "http://ZALDATIX.erp/IERPService/ConstructionReportEquipment_CopyLastWorkingDayResponse")]
        void ConstructionReportEquipment_CopyLastWorkingDay(int transactionId, DateTime forDate, int userIdForInput);

        [OperationContract(Action = "http://ZALDATIX.erp/IERPService/ConstructionReportSupply_Select", ReplyAction = "http://ZALDATIX.erp/IERPService/ConstructionReportSupply_SelectResponse")]
        ConstructionReportSupplyToEdit[] ConstructionReportSupply_Select(ConstructionReportSupply_SelectRequest req);

        [OperationContract(Action = "http://ZALDATIX.erp/IERPService/ConstructionReportSupply_Edit", ReplyAction = "http://ZALDATIX.erp/IERPService/ConstructionReportSupply_EditResponse")]
        int? ConstructionReportSupply_Edit(ConstructionReportSupplyToEdit track);

        [OperationContract(Action = "http://ZALDATIX.erp/IERPService/ConstructionReportSupply_Delete", ReplyAction = "http://ZALDATIX.erp/IERPService/ConstructionReportSupply_DeleteResponse")]
        void ConstructionReportSupply_Delete(int reportId);

        [OperationContract(Action = "http://ZALDATIX.erp/IERPService/ConstructionReportSupply_CopyLastWorkingDay", ReplyAction = "http://ZALDATIX.erp/IERPService/ConstructionReportSupply_CopyLastWorkingDayResponse")]
        void ConstructionReportSupply_CopyLastWorkingDay(int transactionId, DateTime forDate, int userIdForInput);

        [OperationContract(Action = "http://ZALDATIX.erp/IERPService/ExpenseReport_Select", ReplyAction = "http://ZALDATIX.erp/IERPService/ExpenseReport_SelectResponse")]
        ExpenseReportToList[] ExpenseReport_Select(ExpenseReport_SelectRequest req);

        [OperationContract(Action = "http://ZALDATIX.erp/IERPService/ExpenseReport_GetForEdit", ReplyAction = "http://ZALDATIX.erp/IERPService/ExpenseReport_GetForEditResponse")]
        ExpenseReportToEdit ExpenseReport_GetForEdit(int id);

        [OperationContract(Action = "http://ZALDATIX.erp/IERPService/ExpenseReport_Edit", ReplyAction = "http://ZALDATIX.erp/IERPService/ExpenseReport_EditResponse")]
        int? ExpenseReport_Edit(ExpenseReportToEdit quotation);

        [OperationContract(Action = "http://ZALDATIX.erp/IERPService/ExpenseReport_Delete", ReplyAction = "http://ZALDATIX.erp/IERPService/ExpenseReport_DeleteResponse")]
        void ExpenseReport_Delete(int quotationId);
    }
}
