namespace ZALDATIX.ERP.TabletApplication.FileServiceReference {

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://ZALDATIX.erp", ConfigurationName="FileServiceReference.IFileService")]
    public interface IFileService {

        [System.ServiceModel.OperationContractAttribute(Action="http://ZALDATIX.erp/IBaseService/Ping", ReplyAction="http://ZALDATIX.erp/IBaseService/PingResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Accecia.Framework.Exception.Faults.BusinessFault), Action="BaseFaultAction", Name="BusinessFault", Namespace="http://accecia.contracts/")]
        [System.ServiceModel.FaultContractAttribute(typeof(Accecia.Framework.Exception.Faults.TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault", Namespace="http://accecia.contracts/")]
        string Ping();

        [System.ServiceModel.OperationContractAttribute(Action="http://ZALDATIX.erp/IBaseService/Ping", ReplyAction="http://ZALDATIX.erp/IBaseService/PingResponse")]
        System.Threading.Tasks.Task<string> PingAsync();

        [System.ServiceModel.OperationContractAttribute(Action="http://ZALDATIX.erp/IFileService/DownloadFile", ReplyAction="http://ZALDATIX.erp/IFileService/DownloadFileResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Accecia.Framework.Exception.Faults.BusinessFault), Action="BaseFaultAction", Name="BusinessFault", Namespace="http://accecia.contracts/")]
        [System.ServiceModel.FaultContractAttribute(typeof(Accecia.Framework.Exception.Faults.TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault", Namespace="http://accecia.contracts/")]
        ZALDATIX.ERP.TabletApplication.FileServiceReference.ResponseFile DownloadFile(ZALDATIX.ERP.TabletApplication.FileServiceReference.RequestFile request);

        [System.ServiceModel.OperationContractAttribute(Action="http://ZALDATIX.erp/IFileService/DownloadFile", ReplyAction="http://ZALDATIX.erp/IFileService/DownloadFileResponse")]
        System.Threading.Tasks.Task<ZALDATIX.ERP.TabletApplication.FileServiceReference.ResponseFile> DownloadFileAsync(ZALDATIX.ERP.TabletApplication.FileServiceReference.RequestFile request);

        [System.ServiceModel.OperationContractAttribute(Action="http://ZALDATIX.erp/IFileService/Browse", ReplyAction="http://ZALDATIX.erp/IFileService/BrowseResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Accecia.Framework.Exception.Faults.BusinessFault), Action="BaseFaultAction", Name="BusinessFault", Namespace="http://accecia.contracts/")]
        [System.ServiceModel.FaultContractAttribute(typeof(Accecia.Framework.Exception.Faults.TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault", Namespace="http://accecia.contracts/")]
        ZALDATIX.ERP.Model.Service.BrowseResult Browse(int transactionId, string transactionCode, string[] subEntries, string filter);

        [System.ServiceModel.OperationContractAttribute(Action="http://ZALDATIX.erp/IFileService/Browse", ReplyAction="http://ZALDATIX.erp/IFileService/BrowseResponse")]
        System.Threading.Tasks.Task<ZALDATIX.ERP.Model.Service.BrowseResult> BrowseAsync(int transactionId, string transactionCode, string[] subEntries, string filter);

        [System.ServiceModel.OperationContractAttribute(Action="http://ZALDATIX.erp/IFileService/DownloadFileInTransaction", ReplyAction="http://ZALDATIX.erp/IFileService/DownloadFileInTransactionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Accecia.Framework.Exception.Faults.BusinessFault), Action="BaseFaultAction", Name="BusinessFault", Namespace="http://accecia.contracts/")]
        [System.ServiceModel.FaultContractAttribute(typeof(Accecia.Framework.Exception.Faults.TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault", Namespace="http://accecia.contracts/")]
        ZALDATIX.ERP.TabletApplication.FileServiceReference.ResponseFile DownloadFileInTransaction(ZALDATIX.ERP.TabletApplication.FileServiceReference.RequestFileForTransaction request);

        [System.ServiceModel.OperationContractAttribute(Action="http://ZALDATIX.erp/IFileService/DownloadFileInTransaction", ReplyAction="http://ZALDATIX.erp/IFileService/DownloadFileInTransactionResponse")]
        System.Threading.Tasks.Task<ZALDATIX.ERP.TabletApplication.FileServiceReference.ResponseFile> DownloadFileInTransactionAsync(ZALDATIX.ERP.TabletApplication.FileServiceReference.RequestFileForTransaction request);

        [System.ServiceModel.OperationContractAttribute(Action="http://ZALDATIX.erp/IFileService/UploadFileInTransaction", ReplyAction="http://ZALDATIX.erp/IFileService/UploadFileInTransactionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Accecia.Framework.Exception.Faults.BusinessFault), Action="BaseFaultAction", Name="BusinessFault", Namespace="http://accecia.contracts/")]
        [System.ServiceModel.FaultContractAttribute(typeof(Accecia.Framework.Exception.Faults.TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault", Namespace="http://accecia.contracts/")]
        ZALDATIX.ERP.TabletApplication.FileServiceReference.UploadFileInTransactionResponse UploadFileInTransaction(ZALDATIX.ERP.TabletApplication.FileServiceReference.ResponseFileInTransaction request);

        [System.ServiceModel.OperationContractAttribute(Action="http://ZALDATIX.erp/IFileService/UploadFileInTransaction", ReplyAction="http://ZALDATIX.erp/IFileService/UploadFileInTransactionResponse")]
        System.Threading.Tasks.Task<ZALDATIX.ERP.TabletApplication.FileServiceReference.UploadFileInTransactionResponse> UploadFileInTransactionAsync(ZALDATIX.ERP.TabletApplication.FileServiceReference.ResponseFileInTransaction request);
    }
}
