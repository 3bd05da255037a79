/*
 * Wraps a set of remote document-service operations as methods on a SOAP client class. These cover
 * associated file paths, BOM validation, component properties and custom property definitions,
 * version deletion and its restrictions, status tracking, filter configuration and file status
 * changes. A synchronous method packs its arguments, in parameter order, into an object array and
 * sends them through Invoke under the operation's name string; when it has a result, it casts
 * element 0 of the reply. An asynchronous method lazily caches a per-operation SendOrPostCallback
 * in a field and hands it to InvokeAsync. When the call ends, the matching private handler turns
 * the InvokeCompletedEventArgs into the operation's Completed event, or drops the outcome if no
 * handler is attached. The cached callbacks and the Completed events belong to the proxy instance
 * and are shared by every call made on it.
 */
namespace Connectivity.Proxies.Document.DocumentServiceProxy {
    using System.Xml.Serialization;
    /// <remarks/>
    public partial class DocumentServiceWse : Microsoft.Web.Services3.WebServicesClientProtocol, Connectivity.Proxies.Utils.ISecurityService {

        /// <remarks/>
        public void GetLatestAssociatedFilePathsByMasterIdsAsync(long[] fileMasterIds, FileAssociationTypeEnum parentAssociationType, bool parentRecurse, FileAssociationTypeEnum childAssociationType, bool childRecurse, bool includeRelatedDocuments, bool includeHidden, bool releasedBiased, object userState) {
            // The completion delegate is built only on the first asynchronous call and then kept
            // in this field, so later calls reuse the same delegate instead of allocating one per
            // request. Clearing the field would only cost a new allocation, not break anything.
            if ((this.GetLatestAssociatedFilePathsByMasterIdsOperationCompleted == null)) {
                // The delegate wraps the private completion handler below, which is the only place
                // the typed Completed event for this operation is raised.
                this.GetLatestAssociatedFilePathsByMasterIdsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetLatestAssociatedFilePathsByMasterIdsOperationCompleted);
            }
            // InvokeAsync finds the operation's SOAP action and namespaces by this name string, so
            // it has to match a SOAP-attributed method on this class. The eight values are
            // serialized by position and must follow that method's parameter order. The userState
            // rides along and is handed back unchanged in the completion arguments, so callers can
            // tell overlapping requests apart.
            this.InvokeAsync("GetLatestAssociatedFilePathsByMasterIds", new object[] {
                        fileMasterIds,
                        parentAssociationType,
                        parentRecurse,
                        childAssociationType,
                        childRecurse,
                        includeRelatedDocuments,
                        includeHidden,
                        releasedBiased}, this.GetLatestAssociatedFilePathsByMasterIdsOperationCompleted, userState);
        }

        /// <summary>
        /// Called through the cached delegate once the asynchronous request finishes, whether it
        /// succeeded, failed or was cancelled. arg is always the InvokeCompletedEventArgs that
        /// InvokeAsync builds.
        /// </summary>
        private void OnGetLatestAssociatedFilePathsByMasterIdsOperationCompleted(object arg) {
            // With no subscriber, the outcome is thrown away silently, including any error. A
            // caller that starts this operation without handling the event never learns whether it
            // failed.
            if ((this.GetLatestAssociatedFilePathsByMasterIdsCompleted != null)) {
                // The cast holds because InvokeAsync always supplies InvokeCompletedEventArgs to
                // the callback it was given.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Repackages the raw results array, the error, the cancellation flag and the user
                // state into the operation's typed arguments, and raises the event with this proxy
                // as sender.
                this.GetLatestAssociatedFilePathsByMasterIdsCompleted(this, new GetLatestAssociatedFilePathsByMasterIdsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/ValidateBOMByFileId", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public bool ValidateBOMByFileId(long fileId) {
            // Invoke blocks the calling thread until the reply arrives. A SOAP fault or transport
            // failure comes out as an exception here, not as a false return value.
            object[] results = this.Invoke("ValidateBOMByFileId", new object[] {
                        fileId});
            // The reply holds one return value at index 0. Unboxing it to bool needs that element
            // to be a boxed boolean; a null there would throw on the cast.
            return ((bool)(results[0]));
        }

        /// <remarks/>
        public void ValidateBOMByFileIdAsync(long fileId) {
            // Forwards a null user state. Completions from several overlapping calls made through
            // this overload can't then be told apart by their state.
            this.ValidateBOMByFileIdAsync(fileId, null);
        }

        /// <remarks/>
        public void ValidateBOMByFileIdAsync(long fileId, object userState) {
            // Same lazy caching as in the associated-paths call, but with a separate field, so
            // each operation keeps its own delegate and handler.
            if ((this.ValidateBOMByFileIdOperationCompleted == null)) {
                this.ValidateBOMByFileIdOperationCompleted = new System.Threading.SendOrPostCallback(this.OnValidateBOMByFileIdOperationCompleted);
            }
            // The single file id is the whole payload. The result comes back later through
            // ValidateBOMByFileIdCompleted rather than from this method, which returns right after
            // queuing the request.
            this.InvokeAsync("ValidateBOMByFileId", new object[] {
                        fileId}, this.ValidateBOMByFileIdOperationCompleted, userState);
        }

        /// <summary>
        /// Completion handler for the BOM validation request. It runs after success, fault or
        /// cancellation alike.
        /// </summary>
        private void OnValidateBOMByFileIdOperationCompleted(object arg) {
            // The event field is checked before use, so a request started with no subscriber
            // finishes without any notification.
            if ((this.ValidateBOMByFileIdCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The boolean verdict stays inside Results until the typed arguments expose it;
                // Error is passed along as given.
                this.ValidateBOMByFileIdCompleted(this, new ValidateBOMByFileIdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/GetComponentProperties", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public CompProp[] GetComponentProperties(long fileId, string uniqueId) {
            // The file id and the uniqueId string are sent as they are, in that order. No
            // client-side checks run, so a null uniqueId is serialized as null and any rejection
            // comes from the service.
            object[] results = this.Invoke("GetComponentProperties", new object[] {
                        fileId,
                        uniqueId});
            // Element 0 is cast to a CompProp array. A null element passes the cast as null, so
            // callers should allow for a missing array as well as an empty one.
            return ((CompProp[])(results[0]));
        }

        /// <remarks/>
        public void GetComponentPropertiesAsync(long fileId, string uniqueId) {
            // Short overload: it forwards both identifiers unchanged and supplies null as the user
            // state.
            this.GetComponentPropertiesAsync(fileId, uniqueId, null);
        }

        /// <remarks/>
        public void GetComponentPropertiesAsync(long fileId, string uniqueId, object userState) {
            // This callback field and its handler are kept apart from the other operations', so
            // completions of different calls never cross.
            if ((this.GetComponentPropertiesOperationCompleted == null)) {
                this.GetComponentPropertiesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetComponentPropertiesOperationCompleted);
            }
            // Argument order matches the synchronous GetComponentProperties, which supplies the
            // SOAP metadata found through this name string.
            this.InvokeAsync("GetComponentProperties", new object[] {
                        fileId,
                        uniqueId}, this.GetComponentPropertiesOperationCompleted, userState);
        }

        /// <summary>
        /// Raised only after InvokeAsync has settled the request. The component property array, if
        /// any, sits in invokeArgs.Results.
        /// </summary>
        private void OnGetComponentPropertiesOperationCompleted(object arg) {
            if ((this.GetComponentPropertiesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Builds GetComponentPropertiesCompletedEventArgs from the raw parts. This handler
                // neither unpacks nor checks the results array itself.
                this.GetComponentPropertiesCompleted(this, new GetComponentPropertiesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/AddComponentCustomPropertyDefinition", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public PropDef AddComponentCustomPropertyDefinition(string name, DataType dataType) {
            // Sends the property name and the DataType value in that order. The client does not
            // check the name, so empty or duplicate names reach the service unchanged.
            object[] results = this.Invoke("AddComponentCustomPropertyDefinition", new object[] {
                        name,
                        dataType});
            // The reply's element 0 is deserialized and cast to a single PropDef, the definition
            // object as the service returns it.
            return ((PropDef)(results[0]));
        }

        /// <remarks/>
        public void AddComponentCustomPropertyDefinitionAsync(string name, DataType dataType) {
            // Uses a null user state, like the other short asynchronous overloads.
            this.AddComponentCustomPropertyDefinitionAsync(name, dataType, null);
        }

        /// <remarks/>
        public void AddComponentCustomPropertyDefinitionAsync(string name, DataType dataType, object userState) {
            // First use creates the callback; later requests for the same operation on this proxy
            // reuse it.
            if ((this.AddComponentCustomPropertyDefinitionOperationCompleted == null)) {
                this.AddComponentCustomPropertyDefinitionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddComponentCustomPropertyDefinitionOperationCompleted);
            }
            // The name string selects the SOAP metadata of AddComponentCustomPropertyDefinition.
            // Changing that method's name without changing this string would break the
            // asynchronous call.
            this.InvokeAsync("AddComponentCustomPropertyDefinition", new object[] {
                        name,
                        dataType}, this.AddComponentCustomPropertyDefinitionOperationCompleted, userState);
        }

        /// <summary>
        /// Handles completion of the asynchronous definition request and forwards it to any
        /// subscribers.
        /// </summary>
        private void OnAddComponentCustomPropertyDefinitionOperationCompleted(object arg) {
            if ((this.AddComponentCustomPropertyDefinitionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The PropDef stays inside the results array. Only the typed arguments class
                // exposes it to subscribers.
                this.AddComponentCustomPropertyDefinitionCompleted(this, new AddComponentCustomPropertyDefinitionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/DeleteComponentCustomPropertyDefinition", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public void DeleteComponentCustomPropertyDefinition(long propertyDefId) {
            // The operation has no return value, so the array Invoke returns is ignored. Success
            // is signalled only by the absence of an exception.
            this.Invoke("DeleteComponentCustomPropertyDefinition", new object[] {
                        propertyDefId});
        }

        /// <remarks/>
        public void DeleteComponentCustomPropertyDefinitionAsync(long propertyDefId) {
            // Passes the property definition id through with a null user state.
            this.DeleteComponentCustomPropertyDefinitionAsync(propertyDefId, null);
        }

        /// <remarks/>
        public void DeleteComponentCustomPropertyDefinitionAsync(long propertyDefId, object userState) {
            // Caches the completion delegate exactly as the result-returning operations do, even
            // though this operation yields no data.
            if ((this.DeleteComponentCustomPropertyDefinitionOperationCompleted == null)) {
                this.DeleteComponentCustomPropertyDefinitionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteComponentCustomPropertyDefinitionOperationCompleted);
            }
            // Sends only the definition id. Whether an unknown id is rejected or ignored is
            // decided by the service, not here.
            this.InvokeAsync("DeleteComponentCustomPropertyDefinition", new object[] {
                        propertyDefId}, this.DeleteComponentCustomPropertyDefinitionOperationCompleted, userState);
        }

        /// <summary>
        /// Completion handler for the asynchronous delete of a property definition.
        /// </summary>
        private void OnDeleteComponentCustomPropertyDefinitionOperationCompleted(object arg) {
            if ((this.DeleteComponentCustomPropertyDefinitionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Void operations are reported with the plain AsyncCompletedEventArgs, which
                // carries only error, cancellation and user state, because there is nothing to
                // return.
                this.DeleteComponentCustomPropertyDefinitionCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/GetFileVersionDeleteRestrictionsByMasterIds", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public FileDelRestricEx[] GetFileVersionDeleteRestrictionsByMasterIds(long[] fileMasterIds, bool deleteUncontrolledVersions, int keepCount, int minAge, string comment) {
            // Takes the same five arguments, in the same order, as DeleteFileVersionsByMasterIds
            // and its unconditional variant, so a caller can ask for restrictions with exactly the
            // arguments it plans to delete with. keepCount and minAge are sent without range
            // checks, so zero or negative values reach the service unchanged.
            object[] results = this.Invoke("GetFileVersionDeleteRestrictionsByMasterIds", new object[] {
                        fileMasterIds,
                        deleteUncontrolledVersions,
                        keepCount,
                        minAge,
                        comment});
            // Element 0 is cast to an array of FileDelRestricEx. A null reply element comes
            // through the cast as null.
            return ((FileDelRestricEx[])(results[0]));
        }

        /// <remarks/>
        public void GetFileVersionDeleteRestrictionsByMasterIdsAsync(long[] fileMasterIds, bool deleteUncontrolledVersions, int keepCount, int minAge, string comment) {
            // Forwards all five deletion-style arguments plus a null user state.
            this.GetFileVersionDeleteRestrictionsByMasterIdsAsync(fileMasterIds, deleteUncontrolledVersions, keepCount, minAge, comment, null);
        }

        /// <remarks/>
        public void GetFileVersionDeleteRestrictionsByMasterIdsAsync(long[] fileMasterIds, bool deleteUncontrolledVersions, int keepCount, int minAge, string comment, object userState) {
            // The callback for the restriction query is cached separately from those of the two
            // delete operations, which share its argument list.
            if ((this.GetFileVersionDeleteRestrictionsByMasterIdsOperationCompleted == null)) {
                this.GetFileVersionDeleteRestrictionsByMasterIdsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetFileVersionDeleteRestrictionsByMasterIdsOperationCompleted);
            }
            // Positional packing must mirror the synchronous signature: master ids, the
            // uncontrolled-versions flag, keep count, minimum age, then comment.
            this.InvokeAsync("GetFileVersionDeleteRestrictionsByMasterIds", new object[] {
                        fileMasterIds,
                        deleteUncontrolledVersions,
                        keepCount,
                        minAge,
                        comment}, this.GetFileVersionDeleteRestrictionsByMasterIdsOperationCompleted, userState);
        }

        /// <summary>
        /// Reports completion of the asynchronous restriction query.
        /// </summary>
        private void OnGetFileVersionDeleteRestrictionsByMasterIdsOperationCompleted(object arg) {
            if ((this.GetFileVersionDeleteRestrictionsByMasterIdsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps the raw reply into
                // GetFileVersionDeleteRestrictionsByMasterIdsCompletedEventArgs together with any
                // error, cancellation flag and user state.
                this.GetFileVersionDeleteRestrictionsByMasterIdsCompleted(this, new GetFileVersionDeleteRestrictionsByMasterIdsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/DeleteFileVersionsByMasterIds", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public FileDelStatus[] DeleteFileVersionsByMasterIds(long[] fileMasterIds, bool deleteUncontrolledVersions, int keepCount, int minAge, string comment) {
            // On the client side this call differs from DeleteFileVersionsByMasterIdsUnconditional
            // only in the operation name. How the service treats restrictions is decided by that
            // name on the server.
            object[] results = this.Invoke("DeleteFileVersionsByMasterIds", new object[] {
                        fileMasterIds,
                        deleteUncontrolledVersions,
                        keepCount,
                        minAge,
                        comment});
            // Returns the FileDelStatus array from element 0. Nothing here relates its entries to
            // the input master ids, so any mapping has to come from the status objects.
            return ((FileDelStatus[])(results[0]));
        }

        /// <remarks/>
        public void DeleteFileVersionsByMasterIdsAsync(long[] fileMasterIds, bool deleteUncontrolledVersions, int keepCount, int minAge, string comment) {
            // Null user state, same five arguments, same order.
            this.DeleteFileVersionsByMasterIdsAsync(fileMasterIds, deleteUncontrolledVersions, keepCount, minAge, comment, null);
        }

        /// <remarks/>
        public void DeleteFileVersionsByMasterIdsAsync(long[] fileMasterIds, bool deleteUncontrolledVersions, int keepCount, int minAge, string comment, object userState) {
            // Caches the delegate for the conditional master-id delete only; the unconditional
            // form keeps its own field.
            if ((this.DeleteFileVersionsByMasterIdsOperationCompleted == null)) {
                this.DeleteFileVersionsByMasterIdsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteFileVersionsByMasterIdsOperationCompleted);
            }
            // The same argument array shape as the restriction query. Only the operation name
            // string decides which service operation runs.
            this.InvokeAsync("DeleteFileVersionsByMasterIds", new object[] {
                        fileMasterIds,
                        deleteUncontrolledVersions,
                        keepCount,
                        minAge,
                        comment}, this.DeleteFileVersionsByMasterIdsOperationCompleted, userState);
        }

        /// <summary>
        /// Completion handler for the asynchronous master-id version delete.
        /// </summary>
        private void OnDeleteFileVersionsByMasterIdsOperationCompleted(object arg) {
            if ((this.DeleteFileVersionsByMasterIdsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Deletion statuses travel to subscribers inside the typed arguments. An error set
                // here means no status array is usable.
                this.DeleteFileVersionsByMasterIdsCompleted(this, new DeleteFileVersionsByMasterIdsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/DeleteFileVersionsByMasterIdsUnconditional", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public FileDelStatus[] DeleteFileVersionsByMasterIdsUnconditional(long[] fileMasterIds, bool deleteUncontrolledVersions, int keepCount, int minAge, string comment) {
            // Sends the same five values as the conditional delete. The word Unconditional lives
            // only in the operation name, and no extra flag is sent.
            object[] results = this.Invoke("DeleteFileVersionsByMasterIdsUnconditional", new object[] {
                        fileMasterIds,
                        deleteUncontrolledVersions,
                        keepCount,
                        minAge,
                        comment});
            // The reply is read as a FileDelStatus array, the same result type as the conditional
            // delete.
            return ((FileDelStatus[])(results[0]));
        }

        /// <remarks/>
        public void DeleteFileVersionsByMasterIdsUnconditionalAsync(long[] fileMasterIds, bool deleteUncontrolledVersions, int keepCount, int minAge, string comment) {
            // Short form with a null user state.
            this.DeleteFileVersionsByMasterIdsUnconditionalAsync(fileMasterIds, deleteUncontrolledVersions, keepCount, minAge, comment, null);
        }

        /// <remarks/>
        public void DeleteFileVersionsByMasterIdsUnconditionalAsync(long[] fileMasterIds, bool deleteUncontrolledVersions, int keepCount, int minAge, string comment, object userState) {
            // A separate cached callback keeps unconditional delete completions apart from the
            // conditional ones.
            if ((this.DeleteFileVersionsByMasterIdsUnconditionalOperationCompleted == null)) {
                this.DeleteFileVersionsByMasterIdsUnconditionalOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteFileVersionsByMasterIdsUnconditionalOperationCompleted);
            }
            // The name string picks this operation's SOAP metadata, so the argument order is the
            // same as in DeleteFileVersionsByMasterIds.
            this.InvokeAsync("DeleteFileVersionsByMasterIdsUnconditional", new object[] {
                        fileMasterIds,
                        deleteUncontrolledVersions,
                        keepCount,
                        minAge,
                        comment}, this.DeleteFileVersionsByMasterIdsUnconditionalOperationCompleted, userState);
        }

        /// <summary>
        /// Handles completion of the asynchronous unconditional master-id delete.
        /// </summary>
        private void OnDeleteFileVersionsByMasterIdsUnconditionalOperationCompleted(object arg) {
            if ((this.DeleteFileVersionsByMasterIdsUnconditionalCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Subscribers receive DeleteFileVersionsByMasterIdsUnconditionalCompletedEventArgs
                // built from the raw completion data.
                this.DeleteFileVersionsByMasterIdsUnconditionalCompleted(this, new DeleteFileVersionsByMasterIdsUnconditionalCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/GetTrackFileStatus", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public bool GetTrackFileStatus() {
            // The operation takes no arguments, but Invoke still expects an array, so an empty one
            // is passed rather than null.
            object[] results = this.Invoke("GetTrackFileStatus", new object[0]);
            // A single boolean comes back at index 0. The cast unboxes it and would throw if the
            // element were null or not a bool.
            return ((bool)(results[0]));
        }

        /// <remarks/>
        public void GetTrackFileStatusAsync() {
            // No arguments besides the user state, which is null here.
            this.GetTrackFileStatusAsync(null);
        }

        /// <remarks/>
        public void GetTrackFileStatusAsync(object userState) {
            // Lazily creates the callback that links this request's completion to its typed event.
            if ((this.GetTrackFileStatusOperationCompleted == null)) {
                this.GetTrackFileStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetTrackFileStatusOperationCompleted);
            }
            // An empty argument array, as in the synchronous call, because the operation has no
            // parameters.
            this.InvokeAsync("GetTrackFileStatus", new object[0], this.GetTrackFileStatusOperationCompleted, userState);
        }

        /// <summary>
        /// Completion handler for the asynchronous tracking-status query.
        /// </summary>
        private void OnGetTrackFileStatusOperationCompleted(object arg) {
            if ((this.GetTrackFileStatusCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The boolean stays in the results array and is exposed to subscribers through
                // GetTrackFileStatusCompletedEventArgs.
                this.GetTrackFileStatusCompleted(this, new GetTrackFileStatusCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/SetTrackFileStatus", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public void SetTrackFileStatus(bool trackStatus) {
            // Sends the flag and returns nothing. The call blocks until the service answers, and
            // failure shows up only as an exception.
            this.Invoke("SetTrackFileStatus", new object[] {
                        trackStatus});
        }

        /// <remarks/>
        public void SetTrackFileStatusAsync(bool trackStatus) {
            // Forwards the flag with a null user state.
            this.SetTrackFileStatusAsync(trackStatus, null);
        }

        /// <remarks/>
        public void SetTrackFileStatusAsync(bool trackStatus, object userState) {
            // Cached delegate for the asynchronous tracking-status update.
            if ((this.SetTrackFileStatusOperationCompleted == null)) {
                this.SetTrackFileStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetTrackFileStatusOperationCompleted);
            }
            // The single boolean is the whole request body.
            this.InvokeAsync("SetTrackFileStatus", new object[] {
                        trackStatus}, this.SetTrackFileStatusOperationCompleted, userState);
        }

        /// <summary>
        /// Completion handler for the asynchronous tracking-status update.
        /// </summary>
        private void OnSetTrackFileStatusOperationCompleted(object arg) {
            if ((this.SetTrackFileStatusCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // A void operation, so plain AsyncCompletedEventArgs is raised with no results
                // attached.
                this.SetTrackFileStatusCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/GetFilterConfigXml", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public string GetFilterConfigXml() {
            // Another parameterless call, so an empty argument array again.
            object[] results = this.Invoke("GetFilterConfigXml", new object[0]);
            // The configuration arrives as a plain string. No XML parsing or validation happens
            // here, so callers must parse it and deal with a null result.
            return ((string)(results[0]));
        }

        /// <remarks/>
        public void GetFilterConfigXmlAsync() {
            // No parameters, so only the null user state is forwarded.
            this.GetFilterConfigXmlAsync(null);
        }

        /// <remarks/>
        public void GetFilterConfigXmlAsync(object userState) {
            // Lazily creates the delegate for the asynchronous filter-configuration request.
            if ((this.GetFilterConfigXmlOperationCompleted == null)) {
                this.GetFilterConfigXmlOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetFilterConfigXmlOperationCompleted);
            }
            // Empty argument array, matching the parameterless synchronous operation.
            this.InvokeAsync("GetFilterConfigXml", new object[0], this.GetFilterConfigXmlOperationCompleted, userState);
        }

        /// <summary>
        /// Completion handler for the asynchronous filter-configuration request.
        /// </summary>
        private void OnGetFilterConfigXmlOperationCompleted(object arg) {
            if ((this.GetFilterConfigXmlCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The raw string stays in Results until GetFilterConfigXmlCompletedEventArgs
                // exposes it.
                this.GetFilterConfigXmlCompleted(this, new GetFilterConfigXmlCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/DeleteFileVersions", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public FileDelStatus[] DeleteFileVersions(long[] fileIds) {
            // Takes specific file ids rather than master ids, and none of the keep-count, age or
            // comment arguments the master-id forms send.
            object[] results = this.Invoke("DeleteFileVersions", new object[] {
                        fileIds});
            // Results come back as a FileDelStatus array, the same type the master-id deletes
            // return.
            return ((FileDelStatus[])(results[0]));
        }

        /// <remarks/>
        public void DeleteFileVersionsAsync(long[] fileIds) {
            // Short form of the id-based delete with a null user state.
            this.DeleteFileVersionsAsync(fileIds, null);
        }

        /// <remarks/>
        public void DeleteFileVersionsAsync(long[] fileIds, object userState) {
            // The id-based delete has its own cached callback, separate from the master-id
            // deletes.
            if ((this.DeleteFileVersionsOperationCompleted == null)) {
                this.DeleteFileVersionsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteFileVersionsOperationCompleted);
            }
            // The id array is the only argument.
            this.InvokeAsync("DeleteFileVersions", new object[] {
                        fileIds}, this.DeleteFileVersionsOperationCompleted, userState);
        }

        /// <summary>
        /// Completion handler for the asynchronous id-based delete.
        /// </summary>
        private void OnDeleteFileVersionsOperationCompleted(object arg) {
            if ((this.DeleteFileVersionsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps the deletion statuses and any error into
                // DeleteFileVersionsCompletedEventArgs.
                this.DeleteFileVersionsCompleted(this, new DeleteFileVersionsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/DeleteFileVersionsUnconditional", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public FileDelStatus[] DeleteFileVersionsUnconditional(long[] fileIds) {
            // Same single id-array payload as DeleteFileVersions; only the operation name string
            // differs.
            object[] results = this.Invoke("DeleteFileVersionsUnconditional", new object[] {
                        fileIds});
            // Element 0 is read as FileDelStatus entries, as in the other delete calls.
            return ((FileDelStatus[])(results[0]));
        }

        /// <remarks/>
        public void DeleteFileVersionsUnconditionalAsync(long[] fileIds) {
            // Null user state for the short overload.
            this.DeleteFileVersionsUnconditionalAsync(fileIds, null);
        }

        /// <remarks/>
        public void DeleteFileVersionsUnconditionalAsync(long[] fileIds, object userState) {
            // Cached delegate for the unconditional id-based delete.
            if ((this.DeleteFileVersionsUnconditionalOperationCompleted == null)) {
                this.DeleteFileVersionsUnconditionalOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteFileVersionsUnconditionalOperationCompleted);
            }
            // The name string must match DeleteFileVersionsUnconditional for its SOAP metadata to
            // be found.
            this.InvokeAsync("DeleteFileVersionsUnconditional", new object[] {
                        fileIds}, this.DeleteFileVersionsUnconditionalOperationCompleted, userState);
        }

        /// <summary>
        /// Completion handler for the asynchronous unconditional id-based delete.
        /// </summary>
        private void OnDeleteFileVersionsUnconditionalOperationCompleted(object arg) {
            if ((this.DeleteFileVersionsUnconditionalCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Subscribers get DeleteFileVersionsUnconditionalCompletedEventArgs built from the
                // raw completion data.
                this.DeleteFileVersionsUnconditionalCompleted(this, new DeleteFileVersionsUnconditionalCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/SetFileStatusByMasterId", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public File SetFileStatusByMasterId(long fileMasterId, FileStatus fileStatus) {
            // Single-master form: one master id and a FileStatus go in, and one File comes back.
            // The plural form takes an id array and returns an array.
            object[] results = this.Invoke("SetFileStatusByMasterId", new object[] {
                        fileMasterId,
                        fileStatus});
            // Element 0 is cast to File, the file object as the service returns it after the
            // change.
            return ((File)(results[0]));
        }

        /// <remarks/>
        public void SetFileStatusByMasterIdAsync(long fileMasterId, FileStatus fileStatus) {
            // Forwards the id and status with a null user state.
            this.SetFileStatusByMasterIdAsync(fileMasterId, fileStatus, null);
        }

        /// <remarks/>
        public void SetFileStatusByMasterIdAsync(long fileMasterId, FileStatus fileStatus, object userState) {
            // Lazily caches the callback for the single-master status change.
            if ((this.SetFileStatusByMasterIdOperationCompleted == null)) {
                this.SetFileStatusByMasterIdOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetFileStatusByMasterIdOperationCompleted);
            }
            // Master id first, status second, matching the synchronous signature.
            this.InvokeAsync("SetFileStatusByMasterId", new object[] {
                        fileMasterId,
                        fileStatus}, this.SetFileStatusByMasterIdOperationCompleted, userState);
        }

        /// <summary>
        /// Completion handler for the asynchronous single-master status change.
        /// </summary>
        private void OnSetFileStatusByMasterIdOperationCompleted(object arg) {
            if ((this.SetFileStatusByMasterIdCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The updated File stays in Results until
                // SetFileStatusByMasterIdCompletedEventArgs exposes it.
                this.SetFileStatusByMasterIdCompleted(this, new SetFileStatusByMasterIdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/SetFileStatusByMasterIds", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public File[] SetFileStatusByMasterIds(long[] fileMasterIds, FileStatus fileStatus) {
            // Batch form: one FileStatus is applied to every master id in the array. The reply is
            // a File array rather than a single File.
            object[] results = this.Invoke("SetFileStatusByMasterIds", new object[] {
                        fileMasterIds,
                        fileStatus});
            // A null element 0 passes through the array cast as null, so callers should check
            // before iterating.
            return ((File[])(results[0]));
        }

        /// <remarks/>
        public void SetFileStatusByMasterIdsAsync(long[] fileMasterIds, FileStatus fileStatus) {
            // Null user state; the id array and status are passed unchanged.
            this.SetFileStatusByMasterIdsAsync(fileMasterIds, fileStatus, null);
        }

        /// <remarks/>
        public void SetFileStatusByMasterIdsAsync(long[] fileMasterIds, FileStatus fileStatus, object userState) {
            // The batch status change keeps its own cached callback, separate from the
            // single-master form.
            if ((this.SetFileStatusByMasterIdsOperationCompleted == null)) {
                this.SetFileStatusByMasterIdsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetFileStatusByMasterIdsOperationCompleted);
            }
            // Sends the id array and the status in that order.
            this.InvokeAsync("SetFileStatusByMasterIds", new object[] {
                        fileMasterIds,
                        fileStatus}, this.SetFileStatusByMasterIdsOperationCompleted, userState);
        }

        /// <summary>
        /// Completion handler for the asynchronous batch status change.
        /// </summary>
        private void OnSetFileStatusByMasterIdsOperationCompleted(object arg) {
            if ((this.SetFileStatusByMasterIdsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps the File array and any error into
                // SetFileStatusByMasterIdsCompletedEventArgs.
                this.SetFileStatusByMasterIdsCompleted(this, new SetFileStatusByMasterIdsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/GetFileStatusSetRestrictionsByMasterIds", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public DocRestricArray[] GetFileStatusSetRestrictionsByMasterIds(long[] fileMasterIds, FileStatus fileStatus) {
            // Same argument list as SetFileStatusByMasterIds, so a caller can check restrictions
            // for a planned status change with identical inputs before making it.
            object[] results = this.Invoke("GetFileStatusSetRestrictionsByMasterIds", new object[] {
                        fileMasterIds,
                        fileStatus});
            // The reply's element 0 is cast to an array of DocRestricArray values.
            return ((DocRestricArray[])(results[0]));
        }

        /// <remarks/>
        public void GetFileStatusSetRestrictionsByMasterIdsAsync(long[] fileMasterIds, FileStatus fileStatus) {
            // Short overload with a null user state.
            this.GetFileStatusSetRestrictionsByMasterIdsAsync(fileMasterIds, fileStatus, null);
        }

        /// <remarks/>
        public void GetFileStatusSetRestrictionsByMasterIdsAsync(long[] fileMasterIds, FileStatus fileStatus, object userState) {
            // Last of the lazily cached callbacks; this one is for the status-restriction query.
            if ((this.GetFileStatusSetRestrictionsByMasterIdsOperationCompleted == null)) {
                this.GetFileStatusSetRestrictionsByMasterIdsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetFileStatusSetRestrictionsByMasterIdsOperationCompleted);
            }
            // Master ids then status, the order the synchronous restriction query declares.
            this.InvokeAsync("GetFileStatusSetRestrictionsByMasterIds", new object[] {
                        fileMasterIds,
                        fileStatus}, this.GetFileStatusSetRestrictionsByMasterIdsOperationCompleted, userState);
        }

        /// <summary>
        /// Completion handler for the asynchronous status-restriction query.
        /// </summary>
        private void OnGetFileStatusSetRestrictionsByMasterIdsOperationCompleted(object arg) {
            if ((this.GetFileStatusSetRestrictionsByMasterIdsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Subscribers receive GetFileStatusSetRestrictionsByMasterIdsCompletedEventArgs.
                // When Error is set, the restriction arrays in Results should not be relied on.
                this.GetFileStatusSetRestrictionsByMasterIdsCompleted(this, new GetFileStatusSetRestrictionsByMasterIdsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }

}
