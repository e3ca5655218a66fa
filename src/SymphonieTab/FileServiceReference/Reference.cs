namespace ZALDATIX.ERP.TabletApplication.FileServiceReference {
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="RequestFile", WrapperNamespace="http://ZALDATIX.erp", IsWrapped=true)]
    public partial class RequestFile {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ZALDATIX.erp", Order=0)]
        public long ByteStart;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ZALDATIX.erp", Order=1)]
        public int Id;
        
        /// <remarks/>
        public RequestFile() {
        }
        
        /// <remarks/>
        public RequestFile(long ByteStart, int Id) {
            this.ByteStart = ByteStart;
            this.Id = Id;
        }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ResponseFile", WrapperNamespace="http://ZALDATIX.erp", IsWrapped=true)]
    public partial class ResponseFile {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://ZALDATIX.erp")]
        public long ByteStart;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://ZALDATIX.erp")]
        public string FileExtension;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://ZALDATIX.erp")]
        public string FileName;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://ZALDATIX.erp")]
        public long Length;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ZALDATIX.erp", Order=0)]
        public System.IO.Stream FileByteStream;
        
        /// <remarks/>
        public ResponseFile() {
        }
        
        /// <remarks/>
        public ResponseFile(long ByteStart, string FileExtension, string FileName, long Length, System.IO.Stream FileByteStream) {
            this.ByteStart = ByteStart;
            this.FileExtension = FileExtension;
            this.FileName = FileName;
            this.Length = Length;
            this.FileByteStream = FileByteStream;
        }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="RequestFileForTransaction", WrapperNamespace="http://ZALDATIX.erp", IsWrapped=true)]
    public partial class RequestFileForTransaction {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ZALDATIX.erp", Order=0)]
        public long ByteStart;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ZALDATIX.erp", Order=1)]
        public string FileFullPath;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ZALDATIX.erp", Order=2)]
        public string TransactionCode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ZALDATIX.erp", Order=3)]
        public int TransactionId;
        
        /// <remarks/>
        public RequestFileForTransaction() {
        }
        
        /// <remarks/>
        public RequestFileForTransaction(long ByteStart, string FileFullPath, string TransactionCode, int TransactionId) {
            this.ByteStart = ByteStart;
            this.FileFullPath = FileFullPath;
            this.TransactionCode = TransactionCode;
            this.TransactionId = TransactionId;
        }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ResponseFileInTransaction", WrapperNamespace="http://ZALDATIX.erp", IsWrapped=true)]
    public partial class ResponseFileInTransaction {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://ZALDATIX.erp")]
        public long ByteStart;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://ZALDATIX.erp")]
        public string FileExtension;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://ZALDATIX.erp")]
        public string FileName;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://ZALDATIX.erp")]
        public long Length;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://ZALDATIX.erp")]
        public string TransactionCode;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://ZALDATIX.erp")]
        public int TransactionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ZALDATIX.erp", Order=0)]
        public System.IO.Stream FileByteStream;
        
        /// <remarks/>
        public ResponseFileInTransaction() {
        }
        
        /// <remarks/>
        public ResponseFileInTransaction(long ByteStart, string FileExtension, string FileName, long Length, string TransactionCode, int TransactionId, System.IO.Stream FileByteStream) {
            this.ByteStart = ByteStart;
            this.FileExtension = FileExtension;
            this.FileName = FileName;
            this.Length = Length;
            this.TransactionCode = TransactionCode;
            this.TransactionId = TransactionId;
            this.FileByteStream = FileByteStream;
        }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class UploadFileInTransactionResponse {
        
        /// <remarks/>
        public UploadFileInTransactionResponse() {
        }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class FileServiceClient : System.ServiceModel.ClientBase<ZALDATIX.ERP.TabletApplication.FileServiceReference.IFileService>, ZALDATIX.ERP.TabletApplication.FileServiceReference.IFileService {
        
        /// <remarks/>
        public FileServiceClient() {
        }
        
        /// <remarks/>
        public FileServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <remarks/>
        public FileServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public FileServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public FileServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        public string Ping() {
            return base.Channel.Ping();
        }
        public System.Threading.Tasks.Task<string> PingAsync() {
            return base.Channel.PingAsync();
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ZALDATIX.ERP.TabletApplication.FileServiceReference.ResponseFile ZALDATIX.ERP.TabletApplication.FileServiceReference.IFileService.DownloadFile(ZALDATIX.ERP.TabletApplication.FileServiceReference.RequestFile request) {
            return base.Channel.DownloadFile(request);
        }
        
        /// <remarks/>
        public string DownloadFile(ref long ByteStart, int Id, out string FileName, out long Length, out System.IO.Stream FileByteStream) {
            ZALDATIX.ERP.TabletApplication.FileServiceReference.RequestFile inValue = new ZALDATIX.ERP.TabletApplication.FileServiceReference.RequestFile();
            inValue.ByteStart = ByteStart;
            inValue.Id = Id;
            ZALDATIX.ERP.TabletApplication.FileServiceReference.ResponseFile retVal = ((ZALDATIX.ERP.TabletApplication.FileServiceReference.IFileService)(this)).DownloadFile(inValue);
            ByteStart = retVal.ByteStart;
            FileName = retVal.FileName;
            Length = retVal.Length;
            FileByteStream = retVal.FileByteStream;
            return retVal.FileExtension;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ZALDATIX.ERP.TabletApplication.FileServiceReference.ResponseFile> ZALDATIX.ERP.TabletApplication.FileServiceReference.IFileService.DownloadFileAsync(ZALDATIX.ERP.TabletApplication.FileServiceReference.RequestFile request) {
            return base.Channel.DownloadFileAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<ZALDATIX.ERP.TabletApplication.FileServiceReference.ResponseFile> DownloadFileAsync(long ByteStart, int Id) {
            ZALDATIX.ERP.TabletApplication.FileServiceReference.RequestFile inValue = new ZALDATIX.ERP.TabletApplication.FileServiceReference.RequestFile();
            inValue.ByteStart = ByteStart;
            inValue.Id = Id;
            return ((ZALDATIX.ERP.TabletApplication.FileServiceReference.IFileService)(this)).DownloadFileAsync(inValue);
        }
        
        /// <remarks/>
        public ZALDATIX.ERP.Model.Service.BrowseResult Browse(int transactionId, string transactionCode, string[] subEntries, string filter) {
            return base.Channel.Browse(transactionId, transactionCode, subEntries, filter);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<ZALDATIX.ERP.Model.Service.BrowseResult> BrowseAsync(int transactionId, string transactionCode, string[] subEntries, string filter) {
            return base.Channel.BrowseAsync(transactionId, transactionCode, subEntries, filter);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ZALDATIX.ERP.TabletApplication.FileServiceReference.ResponseFile ZALDATIX.ERP.TabletApplication.FileServiceReference.IFileService.DownloadFileInTransaction(ZALDATIX.ERP.TabletApplication.FileServiceReference.RequestFileForTransaction request) {
            return base.Channel.DownloadFileInTransaction(request);
        }

        /// <remarks/>
        public string DownloadFileInTransaction(ref long ByteStart, string FileFullPath, string TransactionCode, int TransactionId, out string FileName, out long Length, out System.IO.Stream FileByteStream) {
            ZALDATIX.ERP.TabletApplication.FileServiceReference.RequestFileForTransaction inValue = new ZALDATIX.ERP.TabletApplication.FileServiceReference.RequestFileForTransaction();
            inValue.ByteStart = ByteStart;
            inValue.FileFullPath = FileFullPath;
            inValue.TransactionCode = TransactionCode;
            inValue.TransactionId = TransactionId;
            ZALDATIX.ERP.TabletApplication.FileServiceReference.ResponseFile retVal = ((ZALDATIX.ERP.TabletApplication.FileServiceReference.IFileService)(this)).DownloadFileInTransaction(inValue);
            ByteStart = retVal.ByteStart;
            FileName = retVal.FileName;
            Length = retVal.Length;
            FileByteStream = retVal.FileByteStream;
            return retVal.FileExtension;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ZALDATIX.ERP.TabletApplication.FileServiceReference.ResponseFile> ZALDATIX.ERP.TabletApplication.FileServiceReference.IFileService.DownloadFileInTransactionAsync(ZALDATIX.ERP.TabletApplication.FileServiceReference.RequestFileForTransaction request) {
            return base.Channel.DownloadFileInTransactionAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<ZALDATIX.ERP.TabletApplication.FileServiceReference.ResponseFile> DownloadFileInTransactionAsync(long ByteStart, string FileFullPath, string TransactionCode, int TransactionId) {
            ZALDATIX.ERP.TabletApplication.FileServiceReference.RequestFileForTransaction inValue = new ZALDATIX.ERP.TabletApplication.FileServiceReference.RequestFileForTransaction();
            inValue.ByteStart = ByteStart;
            inValue.FileFullPath = FileFullPath;
            inValue.TransactionCode = TransactionCode;
            inValue.TransactionId = TransactionId;
            return ((ZALDATIX.ERP.TabletApplication.FileServiceReference.IFileService)(this)).DownloadFileInTransactionAsync(inValue);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ZALDATIX.ERP.TabletApplication.FileServiceReference.UploadFileInTransactionResponse ZALDATIX.ERP.TabletApplication.FileServiceReference.IFileService.UploadFileInTransaction(ZALDATIX.ERP.TabletApplication.FileServiceReference.ResponseFileInTransaction request) {
            return base.Channel.UploadFileInTransaction(request);
        }
        
        /// <remarks/>
        public void UploadFileInTransaction(long ByteStart, string FileExtension, string FileName, long Length, string TransactionCode, int TransactionId, System.IO.Stream FileByteStream) {
            ZALDATIX.ERP.TabletApplication.FileServiceReference.ResponseFileInTransaction inValue = new ZALDATIX.ERP.TabletApplication.FileServiceReference.ResponseFileInTransaction();
            inValue.ByteStart = ByteStart;
            inValue.FileExtension = FileExtension;
            inValue.FileName = FileName;
            inValue.Length = Length;
            inValue.TransactionCode = TransactionCode;
            inValue.TransactionId = TransactionId;
            inValue.FileByteStream = FileByteStream;
            ((ZALDATIX.ERP.TabletApplication.FileServiceReference.IFileService)(this)).UploadFileInTransaction(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ZALDATIX.ERP.TabletApplication.FileServiceReference.UploadFileInTransactionResponse> ZALDATIX.ERP.TabletApplication.FileServiceReference.IFileService.UploadFileInTransactionAsync(ZALDATIX.ERP.TabletApplication.FileServiceReference.ResponseFileInTransaction request) {
            return base.Channel.UploadFileInTransactionAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<ZALDATIX.ERP.TabletApplication.FileServiceReference.UploadFileInTransactionResponse> UploadFileInTransactionAsync(long ByteStart, string FileExtension, string FileName, long Length, string TransactionCode, int TransactionId, System.IO.Stream FileByteStream) {
            ZALDATIX.ERP.TabletApplication.FileServiceReference.ResponseFileInTransaction inValue = new ZALDATIX.ERP.TabletApplication.FileServiceReference.ResponseFileInTransaction();
            inValue.ByteStart = ByteStart;
            inValue.FileExtension = FileExtension;
            inValue.FileName = FileName;
            inValue.Length = Length;
            inValue.TransactionCode = TransactionCode;
            inValue.TransactionId = TransactionId;
            inValue.FileByteStream = FileByteStream;
            return ((ZALDATIX.ERP.TabletApplication.FileServiceReference.IFileService)(this)).UploadFileInTransactionAsync(inValue);
        }
    }
}
