/*
 * Client-side calls to a remote document service over SOAP: checks on whether files may be
 * deleted, renamed or linked, sharing and moving files, searches over files and folders,
 * bill-of-materials lookups, and reading and renaming property definitions and values. Each
 * blocking method calls Invoke with its arguments packed in an object array and casts the reply.
 * Each Async pair has a short overload that passes a null userState to the long one. The long
 * overload builds its SendOrPostCallback once, keeps it in a field and hands it to InvokeAsync,
 * and the matching On...Completed method turns the outcome into a typed event. Each blocking
 * method here also names the SecurityHeaderValue member as a SOAP header.
 */
namespace Connectivity.Proxies.Document.DocumentServiceProxy {
    
    
    public partial class DocumentServiceWse : Microsoft.Web.Services3.WebServicesClientProtocol, Connectivity.Proxies.Utils.ISecurityService {
                
        /// <summary>
        /// Starts the single-id delete-restriction check without blocking. The outcome arrives
        /// through GetFileDeleteRestrictionsByMasterIdCompleted, carrying userState back so a
        /// caller can tell its requests apart.
        /// </summary>
        public void GetFileDeleteRestrictionsByMasterIdAsync(long fileMasterId, long folderId, object userState) {
            // The callback delegate is created on the first async call and cached in this field,
            // so later calls reuse the same instance instead of allocating one per request.
            if ((this.GetFileDeleteRestrictionsByMasterIdOperationCompleted == null)) {
                this.GetFileDeleteRestrictionsByMasterIdOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetFileDeleteRestrictionsByMasterIdOperationCompleted);
            }
            // InvokeAsync finds the message layout through this operation name, so the string must
            // match a proxy method's name exactly. The arguments are matched to that method's
            // parameters by position, not by name.
            this.InvokeAsync("GetFileDeleteRestrictionsByMasterId", new object[] {
                        fileMasterId,
                        folderId}, this.GetFileDeleteRestrictionsByMasterIdOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs when the request finishes. InvokeAsync posts it to the synchronization context that
        /// was current when the call started, so a UI caller receives the event on its own thread.
        /// </summary>
        private void OnGetFileDeleteRestrictionsByMasterIdOperationCompleted(object arg) {
            // With no subscriber, nothing is raised and the outcome, including any error, goes
            // nowhere.
            if ((this.GetFileDeleteRestrictionsByMasterIdCompleted != null)) {
                // The cast holds because InvokeAsync hands its callback an
                // InvokeCompletedEventArgs.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results is the raw object array from the reply, from which the typed args read
                // the return value. Error, Cancelled and UserState are passed through unchanged so
                // subscribers can check for failure and cancellation first.
                this.GetFileDeleteRestrictionsByMasterIdCompleted(this, new GetFileDeleteRestrictionsByMasterIdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Literal use with the Wrapped style puts one element named after the operation in
        /// RequestNamespace into the request body, with one child element per parameter. The SOAP
        /// action names the plural operation that this method calls.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/GetFileDeleteRestrictionsByMasterIds", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public FileDelRestricArray[] GetFileDeleteRestrictionsByMasterIds(long[] fileMasterIds, long[] folderIds) {
            // Invoke blocks until the reply arrives and throws if the service answers with a SOAP
            // fault, so a failure reaches the caller only as an exception.
            object[] results = this.Invoke("GetFileDeleteRestrictionsByMasterIds", new object[] {
                        fileMasterIds,
                        folderIds});
            // Index 0 of the reply holds the return value. If the reply carries no array, the cast
            // gives null rather than an empty array.
            return ((FileDelRestricArray[])(results[0]));
        }
        
        /// <summary>
        /// Passes a null userState, so the completion event cannot distinguish this request from
        /// other requests started the same way.
        /// </summary>
        public void GetFileDeleteRestrictionsByMasterIdsAsync(long[] fileMasterIds, long[] folderIds) {
            this.GetFileDeleteRestrictionsByMasterIdsAsync(fileMasterIds, folderIds, null);
        }
        
        /// <summary>
        /// Both arrays are sent exactly as given. The proxy does not compare their lengths, so any
        /// pairing between master ids and folder ids is left to the receiving side.
        /// </summary>
        public void GetFileDeleteRestrictionsByMasterIdsAsync(long[] fileMasterIds, long[] folderIds, object userState) {
            // Lazy one-time creation of the completion delegate, shared by every later call of
            // this operation.
            if ((this.GetFileDeleteRestrictionsByMasterIdsOperationCompleted == null)) {
                this.GetFileDeleteRestrictionsByMasterIdsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetFileDeleteRestrictionsByMasterIdsOperationCompleted);
            }
            // Argument order must follow the blocking method's signature, masters first and
            // folders second, because the arguments are matched by position.
            this.InvokeAsync("GetFileDeleteRestrictionsByMasterIds", new object[] {
                        fileMasterIds,
                        folderIds}, this.GetFileDeleteRestrictionsByMasterIdsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for the batch delete-restriction check. It runs on the context
        /// captured when the call began.
        /// </summary>
        private void OnGetFileDeleteRestrictionsByMasterIdsOperationCompleted(object arg) {
            // Skips the work when no handler is attached to the completed event.
            if ((this.GetFileDeleteRestrictionsByMasterIdsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The typed args wrap the raw Results, from which a FileDelRestricArray array at
                // index 0 is expected.
                this.GetFileDeleteRestrictionsByMasterIdsCompleted(this, new GetFileDeleteRestrictionsByMasterIdsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Share operation with no return value. Success is shown only by the call returning
        /// normally.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/ShareFile", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public void ShareFile(long fileMasterId, long folderId) {
            // The results array is discarded because the operation returns nothing. Invoke still
            // performs the full round trip and throws on a fault.
            this.Invoke("ShareFile", new object[] {
                        fileMasterId,
                        folderId});
        }
        
        /// <summary>
        /// Short form with a null userState.
        /// </summary>
        public void ShareFileAsync(long fileMasterId, long folderId) {
            this.ShareFileAsync(fileMasterId, folderId, null);
        }
        
        /// <summary>
        /// Non-blocking share. Failures surface only as Error on the ShareFileCompleted event args,
        /// not as an exception at this call.
        /// </summary>
        public void ShareFileAsync(long fileMasterId, long folderId, object userState) {
            // Builds and caches the callback on first use.
            if ((this.ShareFileOperationCompleted == null)) {
                this.ShareFileOperationCompleted = new System.Threading.SendOrPostCallback(this.OnShareFileOperationCompleted);
            }
            // File master id first and folder id second, matching the blocking method.
            this.InvokeAsync("ShareFile", new object[] {
                        fileMasterId,
                        folderId}, this.ShareFileOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for the share request.
        /// </summary>
        private void OnShareFileOperationCompleted(object arg) {
            if ((this.ShareFileCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Plain AsyncCompletedEventArgs is enough here, because there is no result to
                // carry, only the error, the cancellation flag and the caller's state.
                this.ShareFileCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Moves a file between folders on the service. Nothing is returned, and a failure is
        /// reported as an exception from Invoke.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/MoveFile", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public void MoveFile(long fileMasterId, long srcFolderId, long dstFolderId) {
            // All three ids are long, so swapping srcFolderId and dstFolderId at a call site still
            // compiles. Only the position in this array decides which id the service treats as
            // source and which as destination.
            this.Invoke("MoveFile", new object[] {
                        fileMasterId,
                        srcFolderId,
                        dstFolderId});
        }
        
        /// <summary>
        /// Short form with a null userState.
        /// </summary>
        public void MoveFileAsync(long fileMasterId, long srcFolderId, long dstFolderId) {
            this.MoveFileAsync(fileMasterId, srcFolderId, dstFolderId, null);
        }
        
        /// <summary>
        /// Non-blocking move. The outcome is reported only through MoveFileCompleted.
        /// </summary>
        public void MoveFileAsync(long fileMasterId, long srcFolderId, long dstFolderId, object userState) {
            // Creates the completion callback once and keeps it for later moves.
            if ((this.MoveFileOperationCompleted == null)) {
                this.MoveFileOperationCompleted = new System.Threading.SendOrPostCallback(this.OnMoveFileOperationCompleted);
            }
            // Same argument order as the blocking MoveFile: file, source, destination.
            this.InvokeAsync("MoveFile", new object[] {
                        fileMasterId,
                        srcFolderId,
                        dstFolderId}, this.MoveFileOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for the move.
        /// </summary>
        private void OnMoveFileOperationCompleted(object arg) {
            // No event is raised when nothing is subscribed.
            if ((this.MoveFileCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // As with ShareFile, there is no result, so only the error, the cancellation flag
                // and the state are forwarded.
                this.MoveFileCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Asks for the restrictions that apply to linking one file to sets of dependent and
        /// attached files, and returns one FileAssocRestric array for the whole request.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/GetFileAssociationRestrictionsById", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public FileAssocRestric[] GetFileAssociationRestrictionsById(long fileId, long[] dependFileIds, long[] attachFileIds) {
            // fileId is a single value while the other two are arrays. The proxy passes the arrays
            // through without checking them for null or length.
            object[] results = this.Invoke("GetFileAssociationRestrictionsById", new object[] {
                        fileId,
                        dependFileIds,
                        attachFileIds});
            // The reply's first element is cast to the restriction array. A missing element comes
            // back as null.
            return ((FileAssocRestric[])(results[0]));
        }
        
        /// <summary>
        /// Short form with a null userState.
        /// </summary>
        public void GetFileAssociationRestrictionsByIdAsync(long fileId, long[] dependFileIds, long[] attachFileIds) {
            this.GetFileAssociationRestrictionsByIdAsync(fileId, dependFileIds, attachFileIds, null);
        }
        
        /// <summary>
        /// Non-blocking form of the association-restriction query.
        /// </summary>
        public void GetFileAssociationRestrictionsByIdAsync(long fileId, long[] dependFileIds, long[] attachFileIds, object userState) {
            // Callback created once per proxy instance and reused.
            if ((this.GetFileAssociationRestrictionsByIdOperationCompleted == null)) {
                this.GetFileAssociationRestrictionsByIdOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetFileAssociationRestrictionsByIdOperationCompleted);
            }
            // Three arguments in the blocking signature's order: the file, its dependents, then
            // its attachments.
            this.InvokeAsync("GetFileAssociationRestrictionsById", new object[] {
                        fileId,
                        dependFileIds,
                        attachFileIds}, this.GetFileAssociationRestrictionsByIdOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for the association-restriction query.
        /// </summary>
        private void OnGetFileAssociationRestrictionsByIdOperationCompleted(object arg) {
            if ((this.GetFileAssociationRestrictionsByIdCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps the raw results so subscribers read a typed FileAssocRestric array.
                this.GetFileAssociationRestrictionsByIdCompleted(this, new GetFileAssociationRestrictionsByIdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Checks whether renaming one file master to newFileName is restricted, and returns the
        /// restrictions found.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/GetFileRenameRestrictionsByMasterId", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public FileRenameRestric[] GetFileRenameRestrictionsByMasterId(long fileMasterId, string newFileName) {
            // newFileName is passed as given. Any validation of the name happens on the receiving
            // side, not in this proxy.
            object[] results = this.Invoke("GetFileRenameRestrictionsByMasterId", new object[] {
                        fileMasterId,
                        newFileName});
            // Index 0 is the FileRenameRestric array returned by the service.
            return ((FileRenameRestric[])(results[0]));
        }
        
        /// <summary>
        /// Short form with a null userState.
        /// </summary>
        public void GetFileRenameRestrictionsByMasterIdAsync(long fileMasterId, string newFileName) {
            this.GetFileRenameRestrictionsByMasterIdAsync(fileMasterId, newFileName, null);
        }
        
        /// <summary>
        /// Non-blocking form of the single rename check.
        /// </summary>
        public void GetFileRenameRestrictionsByMasterIdAsync(long fileMasterId, string newFileName, object userState) {
            // Lazy creation of the completion delegate.
            if ((this.GetFileRenameRestrictionsByMasterIdOperationCompleted == null)) {
                this.GetFileRenameRestrictionsByMasterIdOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetFileRenameRestrictionsByMasterIdOperationCompleted);
            }
            // Master id first, then the proposed name.
            this.InvokeAsync("GetFileRenameRestrictionsByMasterId", new object[] {
                        fileMasterId,
                        newFileName}, this.GetFileRenameRestrictionsByMasterIdOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for the single rename check.
        /// </summary>
        private void OnGetFileRenameRestrictionsByMasterIdOperationCompleted(object arg) {
            if ((this.GetFileRenameRestrictionsByMasterIdCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Forwards the raw results inside the typed event args together with the error,
                // cancellation and state.
                this.GetFileRenameRestrictionsByMasterIdCompleted(this, new GetFileRenameRestrictionsByMasterIdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Batch rename check. The return type is an array of FileRenameRestricArray, one level
        /// deeper than the single-file form.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/GetFileRenameRestrictionsByMasterIds", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public FileRenameRestricArray[] GetFileRenameRestrictionsByMasterIds(long[] fileMasterIds, string[] newFileNames) {
            // The id and name arrays go out as two separate arrays. Any position-by-position
            // pairing is not enforced here, because the proxy never compares their lengths.
            object[] results = this.Invoke("GetFileRenameRestrictionsByMasterIds", new object[] {
                        fileMasterIds,
                        newFileNames});
            // Casts the reply's first element to the nested restriction array type.
            return ((FileRenameRestricArray[])(results[0]));
        }
        
        /// <summary>
        /// Short form with a null userState.
        /// </summary>
        public void GetFileRenameRestrictionsByMasterIdsAsync(long[] fileMasterIds, string[] newFileNames) {
            this.GetFileRenameRestrictionsByMasterIdsAsync(fileMasterIds, newFileNames, null);
        }
        
        /// <summary>
        /// Non-blocking batch rename check.
        /// </summary>
        public void GetFileRenameRestrictionsByMasterIdsAsync(long[] fileMasterIds, string[] newFileNames, object userState) {
            // Creates and caches the callback on the first call.
            if ((this.GetFileRenameRestrictionsByMasterIdsOperationCompleted == null)) {
                this.GetFileRenameRestrictionsByMasterIdsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetFileRenameRestrictionsByMasterIdsOperationCompleted);
            }
            // Argument order must follow the blocking method: ids, then names.
            this.InvokeAsync("GetFileRenameRestrictionsByMasterIds", new object[] {
                        fileMasterIds,
                        newFileNames}, this.GetFileRenameRestrictionsByMasterIdsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for the batch rename check.
        /// </summary>
        private void OnGetFileRenameRestrictionsByMasterIdsOperationCompleted(object arg) {
            if ((this.GetFileRenameRestrictionsByMasterIdsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The typed args receive the raw results, from which the nested array is expected
                // at index 0.
                this.GetFileRenameRestrictionsByMasterIdsCompleted(this, new GetFileRenameRestrictionsByMasterIdsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// File search by conditions and sort order over a set of folders, optionally recursing
        /// into subfolders and limited to latest versions. bookmark is both sent and replaced, and
        /// searchstatus is filled from the reply.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/FindFilesBySearchConditions", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public Connectivity.Proxies.Document.DocumentServiceProxy.File[] FindFilesBySearchConditions(SrchCond[] conditions, SrchSort[] sortConditions, long[] folderIds, bool recurseFolders, bool latestOnly, ref string bookmark, out SrchStatus searchstatus) {
            // bookmark goes out as an ordinary argument with the current caller value, and the new
            // value comes back in the reply.
            object[] results = this.Invoke("FindFilesBySearchConditions", new object[] {
                        conditions,
                        sortConditions,
                        folderIds,
                        recurseFolders,
                        latestOnly,
                        bookmark});
            // In the reply array, ref and out values follow the return value in the order they
            // appear in the signature: index 1 is the bookmark and index 2 the search status.
            // Adding or reordering these parameters would shift these indexes. If Invoke throws,
            // this line never runs, so the caller's bookmark keeps its previous value.
            bookmark = ((string)(results[1]));
            // The out parameter is assigned only after a successful Invoke, as C# requires before
            // a normal return.
            searchstatus = ((SrchStatus)(results[2]));
            // The return value sits at index 0, ahead of the bookmark and status.
            return ((Connectivity.Proxies.Document.DocumentServiceProxy.File[])(results[0]));
        }

        /// <summary>
        /// The async form takes the bookmark by value. The updated bookmark and the status come
        /// back only inside the Results array handed to the completion handler.
        /// </summary>
        public void FindFilesBySearchConditionsAsync(SrchCond[] conditions, SrchSort[] sortConditions, long[] folderIds, bool recurseFolders, bool latestOnly, string bookmark) {
            this.FindFilesBySearchConditionsAsync(conditions, sortConditions, folderIds, recurseFolders, latestOnly, bookmark, null);
        }
        
        /// <summary>
        /// Non-blocking search with caller state.
        /// </summary>
        public void FindFilesBySearchConditionsAsync(SrchCond[] conditions, SrchSort[] sortConditions, long[] folderIds, bool recurseFolders, bool latestOnly, string bookmark, object userState) {
            // Callback built once and reused for later searches.
            if ((this.FindFilesBySearchConditionsOperationCompleted == null)) {
                this.FindFilesBySearchConditionsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnFindFilesBySearchConditionsOperationCompleted);
            }
            // Same six arguments in the same order as the blocking search, with the bookmark's
            // current value as the last one.
            this.InvokeAsync("FindFilesBySearchConditions", new object[] {
                        conditions,
                        sortConditions,
                        folderIds,
                        recurseFolders,
                        latestOnly,
                        bookmark}, this.FindFilesBySearchConditionsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for the file search.
        /// </summary>
        private void OnFindFilesBySearchConditionsOperationCompleted(object arg) {
            if ((this.FindFilesBySearchConditionsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results still holds the files, bookmark and status at indexes 0, 1 and 2, and
                // the typed args read them from there.
                this.FindFilesBySearchConditionsCompleted(this, new FindFilesBySearchConditionsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Search restricted to an explicit list of file ids rather than to folders, so there are
        /// no recursion or latest-only flags. Paging works the same way as in
        /// FindFilesBySearchConditions.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/FindInFileSetBySearchConditions", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public Connectivity.Proxies.Document.DocumentServiceProxy.File[] FindInFileSetBySearchConditions(SrchCond[] conditions, SrchSort[] sortConditions, long[] fileIds, ref string bookmark, out SrchStatus searchStatus) {
            // Four arguments, with the bookmark last, carrying the caller's current value.
            object[] results = this.Invoke("FindInFileSetBySearchConditions", new object[] {
                        conditions,
                        sortConditions,
                        fileIds,
                        bookmark});
            // Index 1 of the reply is the new bookmark. If Invoke throws, the caller's bookmark is
            // left unchanged.
            bookmark = ((string)(results[1]));
            // Index 2 is the search status. Note that this out parameter is named searchStatus
            // here, unlike searchstatus in the other searches.
            searchStatus = ((SrchStatus)(results[2]));
            // Index 0 holds the matching files.
            return ((Connectivity.Proxies.Document.DocumentServiceProxy.File[])(results[0]));
        }
        
        /// <summary>
        /// Short form with a null userState.
        /// </summary>
        public void FindInFileSetBySearchConditionsAsync(SrchCond[] conditions, SrchSort[] sortConditions, long[] fileIds, string bookmark) {
            this.FindInFileSetBySearchConditionsAsync(conditions, sortConditions, fileIds, bookmark, null);
        }
        
        /// <summary>
        /// Non-blocking file-set search. The bookmark is passed by value, and its new value comes
        /// back inside Results.
        /// </summary>
        public void FindInFileSetBySearchConditionsAsync(SrchCond[] conditions, SrchSort[] sortConditions, long[] fileIds, string bookmark, object userState) {
            // Callback created once and cached.
            if ((this.FindInFileSetBySearchConditionsOperationCompleted == null)) {
                this.FindInFileSetBySearchConditionsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnFindInFileSetBySearchConditionsOperationCompleted);
            }
            // Same argument order as the blocking method.
            this.InvokeAsync("FindInFileSetBySearchConditions", new object[] {
                        conditions,
                        sortConditions,
                        fileIds,
                        bookmark}, this.FindInFileSetBySearchConditionsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for the file-set search.
        /// </summary>
        private void OnFindInFileSetBySearchConditionsOperationCompleted(object arg) {
            if ((this.FindInFileSetBySearchConditionsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Hands the raw results to typed args, which expect files, bookmark and status at
                // indexes 0 to 2.
                this.FindInFileSetBySearchConditionsCompleted(this, new FindInFileSetBySearchConditionsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Fetches the bill of materials for one file. A single BOM object is returned, not an
        /// array.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/GetBOMByFileId", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public Connectivity.Proxies.Document.DocumentServiceProxy.BOM GetBOMByFileId(long fileId) {
            // A one-element argument array, because the operation takes only the file id.
            object[] results = this.Invoke("GetBOMByFileId", new object[] {
                        fileId});
            // The single BOM from index 0. It is null if the reply carries none.
            return ((Connectivity.Proxies.Document.DocumentServiceProxy.BOM)(results[0]));
        }
        
        /// <summary>
        /// Short form with a null userState.
        /// </summary>
        public void GetBOMByFileIdAsync(long fileId) {
            this.GetBOMByFileIdAsync(fileId, null);
        }
        
        /// <summary>
        /// Non-blocking BOM fetch for one file.
        /// </summary>
        public void GetBOMByFileIdAsync(long fileId, object userState) {
            // Completion callback created on first use.
            if ((this.GetBOMByFileIdOperationCompleted == null)) {
                this.GetBOMByFileIdOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetBOMByFileIdOperationCompleted);
            }
            // The lone file id wrapped in an array, as InvokeAsync requires.
            this.InvokeAsync("GetBOMByFileId", new object[] {
                        fileId}, this.GetBOMByFileIdOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for the single BOM fetch.
        /// </summary>
        private void OnGetBOMByFileIdOperationCompleted(object arg) {
            if ((this.GetBOMByFileIdCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The typed args expect a BOM at index 0 of Results.
                this.GetBOMByFileIdCompleted(this, new GetBOMByFileIdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Batch BOM fetch. The ids travel as one array argument and the reply is one BOM array.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/GetBOMByFileIds", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public Connectivity.Proxies.Document.DocumentServiceProxy.BOM[] GetBOMByFileIds(long[] fileIds) {
            // The id array is the single element of the argument array, not spread into it.
            // Spreading it would send the wrong number of parameters.
            object[] results = this.Invoke("GetBOMByFileIds", new object[] {
                        fileIds});
            // Index 0 is cast to a BOM array.
            return ((Connectivity.Proxies.Document.DocumentServiceProxy.BOM[])(results[0]));
        }
        
        /// <summary>
        /// Short form with a null userState.
        /// </summary>
        public void GetBOMByFileIdsAsync(long[] fileIds) {
            this.GetBOMByFileIdsAsync(fileIds, null);
        }
        
        /// <summary>
        /// Non-blocking batch BOM fetch.
        /// </summary>
        public void GetBOMByFileIdsAsync(long[] fileIds, object userState) {
            // Callback created once per proxy instance.
            if ((this.GetBOMByFileIdsOperationCompleted == null)) {
                this.GetBOMByFileIdsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetBOMByFileIdsOperationCompleted);
            }
            // As in the blocking call, the id array is wrapped as the only argument.
            this.InvokeAsync("GetBOMByFileIds", new object[] {
                        fileIds}, this.GetBOMByFileIdsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for the batch BOM fetch.
        /// </summary>
        private void OnGetBOMByFileIdsOperationCompleted(object arg) {
            if ((this.GetBOMByFileIdsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Forwards the raw results for the typed args to read the BOM array.
                this.GetBOMByFileIdsCompleted(this, new GetBOMByFileIdsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Reads every property definition the service reports, with no filtering arguments.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/GetAllPropertyDefinitions", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public Connectivity.Proxies.Document.DocumentServiceProxy.PropDef[] GetAllPropertyDefinitions() {
            // The operation takes no parameters, so an empty argument array is passed.
            object[] results = this.Invoke("GetAllPropertyDefinitions", new object[0]);
            // Index 0 is the PropDef array from the reply.
            return ((Connectivity.Proxies.Document.DocumentServiceProxy.PropDef[])(results[0]));
        }
        
        /// <summary>
        /// Short form with a null userState.
        /// </summary>
        public void GetAllPropertyDefinitionsAsync() {
            this.GetAllPropertyDefinitionsAsync(null);
        }
        
        /// <summary>
        /// Non-blocking fetch of all property definitions.
        /// </summary>
        public void GetAllPropertyDefinitionsAsync(object userState) {
            // Completion callback built on first use.
            if ((this.GetAllPropertyDefinitionsOperationCompleted == null)) {
                this.GetAllPropertyDefinitionsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAllPropertyDefinitionsOperationCompleted);
            }
            // The same empty argument array as the blocking call.
            this.InvokeAsync("GetAllPropertyDefinitions", new object[0], this.GetAllPropertyDefinitionsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for the definition fetch.
        /// </summary>
        private void OnGetAllPropertyDefinitionsOperationCompleted(object arg) {
            if ((this.GetAllPropertyDefinitionsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The typed args read the PropDef array from index 0 of Results.
                this.GetAllPropertyDefinitionsCompleted(this, new GetAllPropertyDefinitionsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sets the display name of one property definition and returns the PropDef that the reply
        /// carries.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/SetPropertyDefinitionDisplayName", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public Connectivity.Proxies.Document.DocumentServiceProxy.PropDef SetPropertyDefinitionDisplayName(long propertyDefinitionId, string displayName) {
            // Definition id first, then the new display name, passed without any check.
            object[] results = this.Invoke("SetPropertyDefinitionDisplayName", new object[] {
                        propertyDefinitionId,
                        displayName});
            // The PropDef from index 0 of the reply.
            return ((Connectivity.Proxies.Document.DocumentServiceProxy.PropDef)(results[0]));
        }
        
        /// <summary>
        /// Short form with a null userState.
        /// </summary>
        public void SetPropertyDefinitionDisplayNameAsync(long propertyDefinitionId, string displayName) {
            this.SetPropertyDefinitionDisplayNameAsync(propertyDefinitionId, displayName, null);
        }
        
        /// <summary>
        /// Non-blocking form of the single display-name change.
        /// </summary>
        public void SetPropertyDefinitionDisplayNameAsync(long propertyDefinitionId, string displayName, object userState) {
            // Lazy creation of the completion delegate.
            if ((this.SetPropertyDefinitionDisplayNameOperationCompleted == null)) {
                this.SetPropertyDefinitionDisplayNameOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetPropertyDefinitionDisplayNameOperationCompleted);
            }
            // Same order as the blocking call: id, then name.
            this.InvokeAsync("SetPropertyDefinitionDisplayName", new object[] {
                        propertyDefinitionId,
                        displayName}, this.SetPropertyDefinitionDisplayNameOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for the single rename of a property definition.
        /// </summary>
        private void OnSetPropertyDefinitionDisplayNameOperationCompleted(object arg) {
            if ((this.SetPropertyDefinitionDisplayNameCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The typed args carry the returned PropDef inside Results.
                this.SetPropertyDefinitionDisplayNameCompleted(this, new SetPropertyDefinitionDisplayNameCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Batch display-name change that returns a PropDef array.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/SetPropertyDefinitionsDisplayNames", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public Connectivity.Proxies.Document.DocumentServiceProxy.PropDef[] SetPropertyDefinitionsDisplayNames(long[] propertyDefinitionIds, string[] displayNames) {
            // The ids and names are two separate arrays whose lengths the proxy does not compare.
            // Position-by-position matching, if any, is decided by the receiving side.
            object[] results = this.Invoke("SetPropertyDefinitionsDisplayNames", new object[] {
                        propertyDefinitionIds,
                        displayNames});
            // Index 0 is cast to a PropDef array.
            return ((Connectivity.Proxies.Document.DocumentServiceProxy.PropDef[])(results[0]));
        }
        
        /// <summary>
        /// Short form with a null userState.
        /// </summary>
        public void SetPropertyDefinitionsDisplayNamesAsync(long[] propertyDefinitionIds, string[] displayNames) {
            this.SetPropertyDefinitionsDisplayNamesAsync(propertyDefinitionIds, displayNames, null);
        }
        
        /// <summary>
        /// Non-blocking batch display-name change.
        /// </summary>
        public void SetPropertyDefinitionsDisplayNamesAsync(long[] propertyDefinitionIds, string[] displayNames, object userState) {
            // Callback created once and kept for later calls.
            if ((this.SetPropertyDefinitionsDisplayNamesOperationCompleted == null)) {
                this.SetPropertyDefinitionsDisplayNamesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetPropertyDefinitionsDisplayNamesOperationCompleted);
            }
            // Ids first, then names, matching the blocking signature.
            this.InvokeAsync("SetPropertyDefinitionsDisplayNames", new object[] {
                        propertyDefinitionIds,
                        displayNames}, this.SetPropertyDefinitionsDisplayNamesOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for the batch display-name change.
        /// </summary>
        private void OnSetPropertyDefinitionsDisplayNamesOperationCompleted(object arg) {
            if ((this.SetPropertyDefinitionsDisplayNamesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps the raw results in the typed args for this operation.
                this.SetPropertyDefinitionsDisplayNamesCompleted(this, new SetPropertyDefinitionsDisplayNamesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Reads property values for a set of files and definitions. The reply is one flat PropInst
        /// array covering the whole request, not one array per file.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/GetProperties", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public Connectivity.Proxies.Document.DocumentServiceProxy.PropInst[] GetProperties(long[] fileIds, long[] propertyDefinitionIds) {
            // Two independent id arrays, files and definitions, passed as given.
            object[] results = this.Invoke("GetProperties", new object[] {
                        fileIds,
                        propertyDefinitionIds});
            // The flat PropInst array from index 0.
            return ((Connectivity.Proxies.Document.DocumentServiceProxy.PropInst[])(results[0]));
        }
        
        /// <summary>
        /// Short form with a null userState.
        /// </summary>
        public void GetPropertiesAsync(long[] fileIds, long[] propertyDefinitionIds) {
            this.GetPropertiesAsync(fileIds, propertyDefinitionIds, null);
        }
        
        /// <summary>
        /// Non-blocking property read.
        /// </summary>
        public void GetPropertiesAsync(long[] fileIds, long[] propertyDefinitionIds, object userState) {
            // Completion callback created on first use.
            if ((this.GetPropertiesOperationCompleted == null)) {
                this.GetPropertiesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPropertiesOperationCompleted);
            }
            // Files first, then definitions, matching the blocking method.
            this.InvokeAsync("GetProperties", new object[] {
                        fileIds,
                        propertyDefinitionIds}, this.GetPropertiesOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for the property read.
        /// </summary>
        private void OnGetPropertiesOperationCompleted(object arg) {
            if ((this.GetPropertiesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The typed args expect the PropInst array at index 0 of Results.
                this.GetPropertiesCompleted(this, new GetPropertiesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Has the same inputs and paging as FindFilesBySearchConditions but returns FileFolder
        /// entries, which pair each hit with folder information rather than returning bare files.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/FindFileFoldersBySearchConditions", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public FileFolder[] FindFileFoldersBySearchConditions(SrchCond[] conditions, SrchSort[] sortConditions, long[] folderIds, bool recurseFolders, bool latestOnly, ref string bookmark, out SrchStatus searchstatus) {
            // Six arguments in signature order, with the bookmark's current value last.
            object[] results = this.Invoke("FindFileFoldersBySearchConditions", new object[] {
                        conditions,
                        sortConditions,
                        folderIds,
                        recurseFolders,
                        latestOnly,
                        bookmark});
            // As in the file search, index 1 is the new bookmark and index 2 the status. These
            // indexes depend on the parameter order of this method.
            bookmark = ((string)(results[1]));
            // The status is assigned only when Invoke returns without an exception.
            searchstatus = ((SrchStatus)(results[2]));
            // Index 0 holds the FileFolder results.
            return ((FileFolder[])(results[0]));
        }
        
        /// <summary>
        /// Short form with a null userState.
        /// </summary>
        public void FindFileFoldersBySearchConditionsAsync(SrchCond[] conditions, SrchSort[] sortConditions, long[] folderIds, bool recurseFolders, bool latestOnly, string bookmark) {
            this.FindFileFoldersBySearchConditionsAsync(conditions, sortConditions, folderIds, recurseFolders, latestOnly, bookmark, null);
        }
        
        /// <summary>
        /// Non-blocking folder-aware search. The bookmark goes in by value, and the updated one
        /// comes back in Results.
        /// </summary>
        public void FindFileFoldersBySearchConditionsAsync(SrchCond[] conditions, SrchSort[] sortConditions, long[] folderIds, bool recurseFolders, bool latestOnly, string bookmark, object userState) {
            // Callback built once and cached.
            if ((this.FindFileFoldersBySearchConditionsOperationCompleted == null)) {
                this.FindFileFoldersBySearchConditionsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnFindFileFoldersBySearchConditionsOperationCompleted);
            }
            // Same argument order as the blocking FindFileFoldersBySearchConditions.
            this.InvokeAsync("FindFileFoldersBySearchConditions", new object[] {
                        conditions,
                        sortConditions,
                        folderIds,
                        recurseFolders,
                        latestOnly,
                        bookmark}, this.FindFileFoldersBySearchConditionsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for the folder-aware search.
        /// </summary>
        private void OnFindFileFoldersBySearchConditionsOperationCompleted(object arg) {
            if ((this.FindFileFoldersBySearchConditionsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results carries the entries, bookmark and status at indexes 0, 1 and 2 for the
                // typed args to read.
                this.FindFileFoldersBySearchConditionsCompleted(this, new FindFileFoldersBySearchConditionsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}
