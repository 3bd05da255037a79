/*
 * Client-side SOAP calls for file naming schemes, numbering schemes, file-number generation,
 * design-visualization attachments, file-version delete restrictions and basic-search property
 * ids. Most operations come in three forms: a blocking method, an async method without user state,
 * and an async method with user state. The blocking method passes its arguments, in declared
 * order, to the inherited Invoke, which sends the request with the SecurityHeaderValue header and
 * returns the response parts; element 0 is the result. The async overloads with user state create
 * one SendOrPostCallback per operation on first use, cache it in a field, and hand it to
 * InvokeAsync. When a call ends, the matching On...OperationCompleted method raises that
 * operation's Completed event only if a handler is attached.
 */
namespace Connectivity.Proxies.Document.DocumentServiceProxy {
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using Microsoft.Web.Services3;
    
    
    public partial class DocumentServiceWse : Microsoft.Web.Services3.WebServicesClientProtocol, Connectivity.Proxies.Utils.ISecurityService {
        
        /// <summary>
        /// The first string becomes the SOAPAction of the request. Literal use with Wrapped style
        /// puts one element, named after the operation and in the request namespace, in the body,
        /// with fileIds as a child element. The response is unwrapped the same way. The SoapHeader
        /// attribute names the member SecurityHeaderValue; whatever that member holds when the call
        /// is made is serialized into the outgoing SOAP header. This applies to every operation
        /// below that carries the same attribute.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/GetFileVersionDeleteRestrictionsByF" +
            "ileIds", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public FileDelRestricEx[] GetFileVersionDeleteRestrictionsByFileIds(long[] fileIds) {
            // Invoke blocks until the response arrives. It finds this method's SOAP attributes by
            // the name string, so the string must stay equal to the C# method name. The object
            // array must list the arguments in parameter order. A SOAP fault from the server
            // surfaces as a thrown SoapException, not as a returned value.
            object[] results = this.Invoke("GetFileVersionDeleteRestrictionsByFileIds", new object[] {
                        fileIds});
            // Invoke returns the return value first, followed by any out or ref parameters. This
            // method has none, so only element 0 is read. Casting a null element to this array
            // type yields null, not an exception.
            return ((FileDelRestricEx[])(results[0]));
        }
        
        /// <summary>
        /// Convenience overload: the completion event will carry a null UserState, so a caller with
        /// several of these calls in flight cannot tell their completions apart through this
        /// overload.
        /// </summary>
        public void GetFileVersionDeleteRestrictionsByFileIdsAsync(long[] fileIds) {
            this.GetFileVersionDeleteRestrictionsByFileIdsAsync(fileIds, null);
        }
        
        /// <summary>
        /// Starts the request and returns at once. The result arrives only through
        /// GetFileVersionDeleteRestrictionsByFileIdsCompleted, so attach a handler before calling
        /// or the outcome, including any error, is lost.
        /// </summary>
        public void GetFileVersionDeleteRestrictionsByFileIdsAsync(long[] fileIds, object userState) {
            // The callback delegate is built on the first async call and stored in the field.
            // Every later call reuses the same instance instead of allocating a new one.
            if ((this.GetFileVersionDeleteRestrictionsByFileIdsOperationCompleted == null)) {
                this.GetFileVersionDeleteRestrictionsByFileIdsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetFileVersionDeleteRestrictionsByFileIdsOperationCompleted);
            }
            // InvokeAsync runs the request in the background. When it finishes, it posts the
            // cached callback through the AsyncOperation it created at start. Under a UI
            // synchronization context, the completion handler therefore runs on the thread that
            // started the call. userState is passed back untouched in the completion arguments.
            this.InvokeAsync("GetFileVersionDeleteRestrictionsByFileIds", new object[] {
                        fileIds}, this.GetFileVersionDeleteRestrictionsByFileIdsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs on the posted completion. arg is the InvokeCompletedEventArgs that InvokeAsync
        /// built for this call, which is why the cast below holds.
        /// </summary>
        private void OnGetFileVersionDeleteRestrictionsByFileIdsOperationCompleted(object arg) {
            // With no subscriber, the completion is dropped silently, whether it succeeded, failed
            // or was cancelled.
            if ((this.GetFileVersionDeleteRestrictionsByFileIdsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The whole Results array is handed to the typed event args, which expose the
                // deserialized restriction array. Error, Cancelled and UserState are forwarded
                // unchanged, so a failed call reports its exception here rather than throwing on
                // the worker thread.
                this.GetFileVersionDeleteRestrictionsByFileIdsCompleted(this, new GetFileVersionDeleteRestrictionsByFileIdsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same SOAP shape as the operations above. The single scheme object is serialized as the
        /// one child of the wrapper element.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/AddFileNamingScheme", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public FileNmngSchm AddFileNamingScheme(FileNmngSchm scheme) {
            // The argument is serialized into the request. The object the caller passed is not
            // updated by this call.
            object[] results = this.Invoke("AddFileNamingScheme", new object[] {
                        scheme});
            // The returned scheme is a newly deserialized instance built from the response,
            // separate from the argument. Callers wanting the server's view of the stored scheme
            // must use this return value.
            return ((FileNmngSchm)(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null user state. Completion is reported through
        /// AddFileNamingSchemeCompleted.
        /// </summary>
        public void AddFileNamingSchemeAsync(FileNmngSchm scheme) {
            this.AddFileNamingSchemeAsync(scheme, null);
        }
        
        public void AddFileNamingSchemeAsync(FileNmngSchm scheme, object userState) {
            // Lazily creates and caches the completion delegate for this operation, as in the
            // other async methods.
            if ((this.AddFileNamingSchemeOperationCompleted == null)) {
                this.AddFileNamingSchemeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddFileNamingSchemeOperationCompleted);
            }
            // The scheme goes into the argument array exactly as in the blocking call, so both
            // paths send the same request body.
            this.InvokeAsync("AddFileNamingScheme", new object[] {
                        scheme}, this.AddFileNamingSchemeOperationCompleted, userState);
        }
        
        private void OnAddFileNamingSchemeOperationCompleted(object arg) {
            // Skips all work when no handler is attached to AddFileNamingSchemeCompleted.
            if ((this.AddFileNamingSchemeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The typed args receive Results so a handler can read the scheme returned by the
                // server. Error and Cancelled should be checked first when reading it.
                this.AddFileNamingSchemeCompleted(this, new AddFileNamingSchemeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same action namespace and binding as the add operation, but the response carries no
        /// value.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/UpdateFileNamingScheme", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public void UpdateFileNamingScheme(FileNmngSchm scheme) {
            // Invoke still returns an array, but it is discarded because the operation has no
            // result. Success is signalled only by the absence of an exception.
            this.Invoke("UpdateFileNamingScheme", new object[] {
                        scheme});
        }
        
        /// <summary>
        /// Null user state. Completion is observed through UpdateFileNamingSchemeCompleted.
        /// </summary>
        public void UpdateFileNamingSchemeAsync(FileNmngSchm scheme) {
            this.UpdateFileNamingSchemeAsync(scheme, null);
        }
        
        public void UpdateFileNamingSchemeAsync(FileNmngSchm scheme, object userState) {
            // Creates the cached SendOrPostCallback once. Concurrent first calls may each build
            // one, and the last assignment is kept.
            if ((this.UpdateFileNamingSchemeOperationCompleted == null)) {
                this.UpdateFileNamingSchemeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateFileNamingSchemeOperationCompleted);
            }
            // Sends the scheme in the background with the cached callback and the caller's state.
            this.InvokeAsync("UpdateFileNamingScheme", new object[] {
                        scheme}, this.UpdateFileNamingSchemeOperationCompleted, userState);
        }
        
        private void OnUpdateFileNamingSchemeOperationCompleted(object arg) {
            // The event is raised only when subscribed. Otherwise, any error from the update goes
            // unnoticed.
            if ((this.UpdateFileNamingSchemeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // With no return value, plain AsyncCompletedEventArgs is enough.
                // invokeArgs.Results is ignored, and only Error, Cancelled and UserState reach the
                // handler.
                this.UpdateFileNamingSchemeCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The scheme is identified only by its numeric id, sent as a single long element.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/DeleteFileNamingScheme", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public void DeleteFileNamingScheme(long schemeId) {
            // The id is sent as given. This proxy does not check it, so zero or negative values
            // reach the server unchanged, and any rejection comes back as a SOAP fault.
            this.Invoke("DeleteFileNamingScheme", new object[] {
                        schemeId});
        }
        
        /// <summary>
        /// Overload without user state, forwarding null.
        /// </summary>
        public void DeleteFileNamingSchemeAsync(long schemeId) {
            this.DeleteFileNamingSchemeAsync(schemeId, null);
        }
        
        public void DeleteFileNamingSchemeAsync(long schemeId, object userState) {
            // Caches the completion delegate for the delete operation on first use.
            if ((this.DeleteFileNamingSchemeOperationCompleted == null)) {
                this.DeleteFileNamingSchemeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteFileNamingSchemeOperationCompleted);
            }
            // Issues the delete in the background and returns immediately. Completion is reported
            // by OnDeleteFileNamingSchemeOperationCompleted.
            this.InvokeAsync("DeleteFileNamingScheme", new object[] {
                        schemeId}, this.DeleteFileNamingSchemeOperationCompleted, userState);
        }
        
        private void OnDeleteFileNamingSchemeOperationCompleted(object arg) {
            // Guards against raising DeleteFileNamingSchemeCompleted when nothing listens.
            if ((this.DeleteFileNamingSchemeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Reports only error, cancellation and state, because the delete has no result.
                this.DeleteFileNamingSchemeCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Takes the same kind of scheme id as the delete operation, passed as a long.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/SetDefaultFileNamingScheme", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public void SetDefaultFileNamingScheme(long schemeId) {
            // Blocking call with no result. A server-side failure appears as an exception from
            // Invoke.
            this.Invoke("SetDefaultFileNamingScheme", new object[] {
                        schemeId});
        }
        
        /// <summary>
        /// Forwards with a null user state to the full overload.
        /// </summary>
        public void SetDefaultFileNamingSchemeAsync(long schemeId) {
            this.SetDefaultFileNamingSchemeAsync(schemeId, null);
        }
        
        public void SetDefaultFileNamingSchemeAsync(long schemeId, object userState) {
            // Builds the cached callback only when the field is still null.
            if ((this.SetDefaultFileNamingSchemeOperationCompleted == null)) {
                this.SetDefaultFileNamingSchemeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetDefaultFileNamingSchemeOperationCompleted);
            }
            // Queues the request with the cached callback. userState comes back in the completion
            // args.
            this.InvokeAsync("SetDefaultFileNamingScheme", new object[] {
                        schemeId}, this.SetDefaultFileNamingSchemeOperationCompleted, userState);
        }
        
        private void OnSetDefaultFileNamingSchemeOperationCompleted(object arg) {
            // Completion is delivered only if SetDefaultFileNamingSchemeCompleted has a handler.
            if ((this.SetDefaultFileNamingSchemeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Void operation, so the plain AsyncCompletedEventArgs type is used.
                this.SetDefaultFileNamingSchemeCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Parameterless operation. With the Wrapped style, the request body is still an empty
        /// wrapper element named after the operation.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/GetAllFileNamingSchemes", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public FileNmngSchm[] GetAllFileNamingSchemes() {
            // An empty argument array matches the empty parameter list. Passing anything else
            // would not match the method signature that Invoke reflects on.
            object[] results = this.Invoke("GetAllFileNamingSchemes", new object[0]);
            // Returns the deserialized array of schemes. Casting a null element yields null.
            return ((FileNmngSchm[])(results[0]));
        }
        
        /// <summary>
        /// Only overload taking no arguments at all. It forwards a null user state.
        /// </summary>
        public void GetAllFileNamingSchemesAsync() {
            this.GetAllFileNamingSchemesAsync(null);
        }
        
        public void GetAllFileNamingSchemesAsync(object userState) {
            // Creates the cached completion delegate on the first async request.
            if ((this.GetAllFileNamingSchemesOperationCompleted == null)) {
                this.GetAllFileNamingSchemesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAllFileNamingSchemesOperationCompleted);
            }
            // The empty argument array mirrors the blocking call.
            this.InvokeAsync("GetAllFileNamingSchemes", new object[0], this.GetAllFileNamingSchemesOperationCompleted, userState);
        }
        
        private void OnGetAllFileNamingSchemesOperationCompleted(object arg) {
            // No handler means the fetched schemes are discarded.
            if ((this.GetAllFileNamingSchemesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Hands Results to the typed args so a handler can read the scheme array.
                this.GetAllFileNamingSchemesCompleted(this, new GetAllFileNamingSchemesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Two parameters are serialized as sibling child elements in declared order: the scheme
        /// id, then the size.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/ReserveFileNamingDescriptions", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public FileNmngDescr[] ReserveFileNamingDescriptions(long fileNamingSchemeId, int size) {
            // The array order must match the parameter order fileNamingSchemeId, size. Swapping
            // them would bind the values to the wrong parameters.
            object[] results = this.Invoke("ReserveFileNamingDescriptions", new object[] {
                        fileNamingSchemeId,
                        size});
            // Returns the descriptions the server produced. The element type matches what
            // RollbackFileNamingDescriptions accepts.
            return ((FileNmngDescr[])(results[0]));
        }
        
        /// <summary>
        /// Forwards both arguments and a null user state.
        /// </summary>
        public void ReserveFileNamingDescriptionsAsync(long fileNamingSchemeId, int size) {
            this.ReserveFileNamingDescriptionsAsync(fileNamingSchemeId, size, null);
        }
        
        public void ReserveFileNamingDescriptionsAsync(long fileNamingSchemeId, int size, object userState) {
            // Creates the cached SendOrPostCallback for this operation once.
            if ((this.ReserveFileNamingDescriptionsOperationCompleted == null)) {
                this.ReserveFileNamingDescriptionsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnReserveFileNamingDescriptionsOperationCompleted);
            }
            // Both arguments go in the same order as in the blocking call.
            this.InvokeAsync("ReserveFileNamingDescriptions", new object[] {
                        fileNamingSchemeId,
                        size}, this.ReserveFileNamingDescriptionsOperationCompleted, userState);
        }
        
        private void OnReserveFileNamingDescriptionsOperationCompleted(object arg) {
            // The event is raised only when ReserveFileNamingDescriptionsCompleted is subscribed.
            if ((this.ReserveFileNamingDescriptionsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results are passed whole, and the typed args expose the description array.
                this.ReserveFileNamingDescriptionsCompleted(this, new ReserveFileNamingDescriptionsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Takes an array of the same FileNmngDescr type that the reserve operation returns.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/RollbackFileNamingDescriptions", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public void RollbackFileNamingDescriptions(FileNmngDescr[] descriptions) {
            // The whole array is serialized as one parameter element. A null array is passed to
            // the serializer as is, not replaced by an empty one.
            this.Invoke("RollbackFileNamingDescriptions", new object[] {
                        descriptions});
        }
        
        /// <summary>
        /// Null user state for callers that do not need to correlate completions.
        /// </summary>
        public void RollbackFileNamingDescriptionsAsync(FileNmngDescr[] descriptions) {
            this.RollbackFileNamingDescriptionsAsync(descriptions, null);
        }
        
        public void RollbackFileNamingDescriptionsAsync(FileNmngDescr[] descriptions, object userState) {
            // First use builds the delegate, and later calls reuse it.
            if ((this.RollbackFileNamingDescriptionsOperationCompleted == null)) {
                this.RollbackFileNamingDescriptionsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRollbackFileNamingDescriptionsOperationCompleted);
            }
            // Sends the descriptions in the background, with completion routed through the cached
            // callback.
            this.InvokeAsync("RollbackFileNamingDescriptions", new object[] {
                        descriptions}, this.RollbackFileNamingDescriptionsOperationCompleted, userState);
        }
        
        private void OnRollbackFileNamingDescriptionsOperationCompleted(object arg) {
            // Drops the completion when no handler is attached.
            if ((this.RollbackFileNamingDescriptionsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Void operation, so only error, cancellation and state are reported.
                this.RollbackFileNamingDescriptionsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The action URI is split across two literals joined at compile time, which yields a
        /// single action string. Any edit must keep the pieces contiguous.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/GetAllBasicSearchPropertyDefinition" +
            "Ids", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public long[] GetAllBasicSearchPropertyDefinitionIds() {
            // No parameters, so an empty argument array is sent.
            object[] results = this.Invoke("GetAllBasicSearchPropertyDefinitionIds", new object[0]);
            // Returns an array of long ids straight from element 0.
            return ((long[])(results[0]));
        }
        
        /// <summary>
        /// Forwards a null user state to the full overload.
        /// </summary>
        public void GetAllBasicSearchPropertyDefinitionIdsAsync() {
            this.GetAllBasicSearchPropertyDefinitionIdsAsync(null);
        }
        
        public void GetAllBasicSearchPropertyDefinitionIdsAsync(object userState) {
            // Caches the completion delegate on first call.
            if ((this.GetAllBasicSearchPropertyDefinitionIdsOperationCompleted == null)) {
                this.GetAllBasicSearchPropertyDefinitionIdsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAllBasicSearchPropertyDefinitionIdsOperationCompleted);
            }
            // Queues the parameterless request with the caller's state.
            this.InvokeAsync("GetAllBasicSearchPropertyDefinitionIds", new object[0], this.GetAllBasicSearchPropertyDefinitionIdsOperationCompleted, userState);
        }
        
        private void OnGetAllBasicSearchPropertyDefinitionIdsOperationCompleted(object arg) {
            // Raises the completed event only when a handler exists.
            if ((this.GetAllBasicSearchPropertyDefinitionIdsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The typed args wrap Results, exposing the id array to the handler.
                this.GetAllBasicSearchPropertyDefinitionIdsCompleted(this, new GetAllBasicSearchPropertyDefinitionIdsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Three parameters are serialized in declared order: fileId, attachFileId, attachSource.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/AddDesignVisualizationFileAttachment", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public void AddDesignVisualizationFileAttachment(long fileId, long attachFileId, string attachSource) {
            // Argument order must match the signature. Swapping the two long ids would compile, so
            // an ordering mistake here would not be caught at build time.
            this.Invoke("AddDesignVisualizationFileAttachment", new object[] {
                        fileId,
                        attachFileId,
                        attachSource});
        }
        
        /// <summary>
        /// Forwards all three arguments and a null user state.
        /// </summary>
        public void AddDesignVisualizationFileAttachmentAsync(long fileId, long attachFileId, string attachSource) {
            this.AddDesignVisualizationFileAttachmentAsync(fileId, attachFileId, attachSource, null);
        }
        
        public void AddDesignVisualizationFileAttachmentAsync(long fileId, long attachFileId, string attachSource, object userState) {
            // Lazily creates the cached callback for the attachment operation.
            if ((this.AddDesignVisualizationFileAttachmentOperationCompleted == null)) {
                this.AddDesignVisualizationFileAttachmentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddDesignVisualizationFileAttachmentOperationCompleted);
            }
            // Same argument order as the blocking call, plus the cached callback and user state.
            this.InvokeAsync("AddDesignVisualizationFileAttachment", new object[] {
                        fileId,
                        attachFileId,
                        attachSource}, this.AddDesignVisualizationFileAttachmentOperationCompleted, userState);
        }
        
        private void OnAddDesignVisualizationFileAttachmentOperationCompleted(object arg) {
            // No subscriber means success or failure goes unreported.
            if ((this.AddDesignVisualizationFileAttachmentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // No result, so the plain completion args are used.
                this.AddDesignVisualizationFileAttachmentCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Another action URI split over two literals. The parameters are a file id and a
        /// DesignVisualizationAttachmentStatus value.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/SetDesignVisualizationAttachmentSta" +
            "tusById", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public void SetDesignVisualizationAttachmentStatusById(long fileId, DesignVisualizationAttachmentStatus status) {
            // The status is serialized by XmlSerializer as the text of its enum member, and the
            // file id as a long.
            this.Invoke("SetDesignVisualizationAttachmentStatusById", new object[] {
                        fileId,
                        status});
        }
        
        /// <summary>
        /// Forwards with a null user state.
        /// </summary>
        public void SetDesignVisualizationAttachmentStatusByIdAsync(long fileId, DesignVisualizationAttachmentStatus status) {
            this.SetDesignVisualizationAttachmentStatusByIdAsync(fileId, status, null);
        }
        
        public void SetDesignVisualizationAttachmentStatusByIdAsync(long fileId, DesignVisualizationAttachmentStatus status, object userState) {
            // Creates the delegate once and stores it in the field.
            if ((this.SetDesignVisualizationAttachmentStatusByIdOperationCompleted == null)) {
                this.SetDesignVisualizationAttachmentStatusByIdOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetDesignVisualizationAttachmentStatusByIdOperationCompleted);
            }
            // Queues the status change with the cached callback.
            this.InvokeAsync("SetDesignVisualizationAttachmentStatusById", new object[] {
                        fileId,
                        status}, this.SetDesignVisualizationAttachmentStatusByIdOperationCompleted, userState);
        }
        
        private void OnSetDesignVisualizationAttachmentStatusByIdOperationCompleted(object arg) {
            // Only subscribed handlers are notified.
            if ((this.SetDesignVisualizationAttachmentStatusByIdCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Void operation, reported with AsyncCompletedEventArgs.
                this.SetDesignVisualizationAttachmentStatusByIdCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The action name and its single parameter both refer to master ids, unlike the fileId
        /// parameters used by the attachment setters above.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/GetDesignVisualizationAttachmentsB" +
            "yFileMasterIds", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public FileAssocArray[] GetDesignVisualizationAttachmentsByFileMasterIds(long[] fileMasterIds) {
            // The id array is sent as one parameter element.
            object[] results = this.Invoke("GetDesignVisualizationAttachmentsByFileMasterIds", new object[] {
                        fileMasterIds});
            // Returns one FileAssocArray per element of the response.
            return ((FileAssocArray[])(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null user state.
        /// </summary>
        public void GetDesignVisualizationAttachmentsByFileMasterIdsAsync(long[] fileMasterIds) {
            this.GetDesignVisualizationAttachmentsByFileMasterIdsAsync(fileMasterIds, null);
        }
        
        public void GetDesignVisualizationAttachmentsByFileMasterIdsAsync(long[] fileMasterIds, object userState) {
            // Builds the cached completion delegate on first use.
            if ((this.GetDesignVisualizationAttachmentsByFileMasterIdsOperationCompleted == null)) {
                this.GetDesignVisualizationAttachmentsByFileMasterIdsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDesignVisualizationAttachmentsByFileMasterIdsOperationCompleted);
            }
            // Sends the master ids in the background.
            this.InvokeAsync("GetDesignVisualizationAttachmentsByFileMasterIds", new object[] {
                        fileMasterIds}, this.GetDesignVisualizationAttachmentsByFileMasterIdsOperationCompleted, userState);
        }
        
        private void OnGetDesignVisualizationAttachmentsByFileMasterIdsOperationCompleted(object arg) {
            // Skips the event when nobody is listening.
            if ((this.GetDesignVisualizationAttachmentsByFileMasterIdsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results go into the typed args, which expose the FileAssocArray array.
                this.GetDesignVisualizationAttachmentsByFileMasterIdsCompleted(this, new GetDesignVisualizationAttachmentsByFileMasterIdsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The parameters are a numbering scheme id and a string array of field inputs, in that
        /// order.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/GenerateFileNumber", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public string GenerateFileNumber(long numberingSchemeId, string[] fieldInputs) {
            // Arguments are passed in parameter order, and the field inputs are sent as given.
            object[] results = this.Invoke("GenerateFileNumber", new object[] {
                        numberingSchemeId,
                        fieldInputs});
            // The single generated number comes back as a string. Casting a null element gives a
            // null string.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null user state to the full overload.
        /// </summary>
        public void GenerateFileNumberAsync(long numberingSchemeId, string[] fieldInputs) {
            this.GenerateFileNumberAsync(numberingSchemeId, fieldInputs, null);
        }
        
        public void GenerateFileNumberAsync(long numberingSchemeId, string[] fieldInputs, object userState) {
            // Caches the callback for GenerateFileNumber on the first async call.
            if ((this.GenerateFileNumberOperationCompleted == null)) {
                this.GenerateFileNumberOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGenerateFileNumberOperationCompleted);
            }
            // Same argument order as the blocking call.
            this.InvokeAsync("GenerateFileNumber", new object[] {
                        numberingSchemeId,
                        fieldInputs}, this.GenerateFileNumberOperationCompleted, userState);
        }
        
        private void OnGenerateFileNumberOperationCompleted(object arg) {
            // Raised only when GenerateFileNumberCompleted has a handler.
            if ((this.GenerateFileNumberCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The typed args wrap Results, letting a handler read the generated string.
                this.GenerateFileNumberCompleted(this, new GenerateFileNumberCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Batch form: an array of scheme ids and an array of StringArray field inputs, each
        /// serialized as one parameter.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/GenerateFileNumbers", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public string[] GenerateFileNumbers(long[] numberingSchemeIds, StringArray[] fieldInputs) {
            // Both arrays are sent as they are. This proxy does not compare their lengths or pair
            // their elements.
            object[] results = this.Invoke("GenerateFileNumbers", new object[] {
                        numberingSchemeIds,
                        fieldInputs});
            // Returns the generated numbers as a string array from element 0.
            return ((string[])(results[0]));
        }
        
        /// <summary>
        /// Forwards both arrays with a null user state.
        /// </summary>
        public void GenerateFileNumbersAsync(long[] numberingSchemeIds, StringArray[] fieldInputs) {
            this.GenerateFileNumbersAsync(numberingSchemeIds, fieldInputs, null);
        }
        
        public void GenerateFileNumbersAsync(long[] numberingSchemeIds, StringArray[] fieldInputs, object userState) {
            // First use creates the delegate for the batch operation.
            if ((this.GenerateFileNumbersOperationCompleted == null)) {
                this.GenerateFileNumbersOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGenerateFileNumbersOperationCompleted);
            }
            // Queues the batch request with the cached callback.
            this.InvokeAsync("GenerateFileNumbers", new object[] {
                        numberingSchemeIds,
                        fieldInputs}, this.GenerateFileNumbersOperationCompleted, userState);
        }
        
        private void OnGenerateFileNumbersOperationCompleted(object arg) {
            // Completion is delivered only to subscribed handlers.
            if ((this.GenerateFileNumbersCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Typed args carry Results so the handler can read the string array.
                this.GenerateFileNumbersCompleted(this, new GenerateFileNumbersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Three parameters in order: name, field definitions, and the toUpperCase flag.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/AddNumberingScheme", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public NumSchm AddNumberingScheme(string name, NumSchmField[] fields, bool toUpperCase) {
            // The bool is serialized as its own element after the fields array, so order must
            // match the signature.
            object[] results = this.Invoke("AddNumberingScheme", new object[] {
                        name,
                        fields,
                        toUpperCase});
            // Returns the scheme as deserialized from the response, a new NumSchm instance.
            return ((NumSchm)(results[0]));
        }
        
        /// <summary>
        /// Forwards all arguments with a null user state.
        /// </summary>
        public void AddNumberingSchemeAsync(string name, NumSchmField[] fields, bool toUpperCase) {
            this.AddNumberingSchemeAsync(name, fields, toUpperCase, null);
        }
        
        public void AddNumberingSchemeAsync(string name, NumSchmField[] fields, bool toUpperCase, object userState) {
            // Lazily creates and caches the completion callback.
            if ((this.AddNumberingSchemeOperationCompleted == null)) {
                this.AddNumberingSchemeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddNumberingSchemeOperationCompleted);
            }
            // Arguments are sent in the same order as in the blocking call.
            this.InvokeAsync("AddNumberingScheme", new object[] {
                        name,
                        fields,
                        toUpperCase}, this.AddNumberingSchemeOperationCompleted, userState);
        }
        
        private void OnAddNumberingSchemeOperationCompleted(object arg) {
            // No handler means the created scheme is not seen asynchronously.
            if ((this.AddNumberingSchemeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results go to the typed args, exposing the returned NumSchm.
                this.AddNumberingSchemeCompleted(this, new AddNumberingSchemeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Four parameters: the scheme id first, then the same three as the add operation.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/UpdateNumberingScheme", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public NumSchm UpdateNumberingScheme(long schemeId, string name, NumSchmField[] fields, bool toUpperCase) {
            // The order is schemeId, name, fields, toUpperCase, and it must match the signature.
            object[] results = this.Invoke("UpdateNumberingScheme", new object[] {
                        schemeId,
                        name,
                        fields,
                        toUpperCase});
            // Unlike UpdateFileNamingScheme, this update returns the scheme from the response.
            return ((NumSchm)(results[0]));
        }
        
        /// <summary>
        /// Forwards all four arguments with a null user state.
        /// </summary>
        public void UpdateNumberingSchemeAsync(long schemeId, string name, NumSchmField[] fields, bool toUpperCase) {
            this.UpdateNumberingSchemeAsync(schemeId, name, fields, toUpperCase, null);
        }
        
        public void UpdateNumberingSchemeAsync(long schemeId, string name, NumSchmField[] fields, bool toUpperCase, object userState) {
            // Creates the cached delegate once for the numbering-scheme update.
            if ((this.UpdateNumberingSchemeOperationCompleted == null)) {
                this.UpdateNumberingSchemeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateNumberingSchemeOperationCompleted);
            }
            // Queues the update with the cached callback and the caller's state.
            this.InvokeAsync("UpdateNumberingScheme", new object[] {
                        schemeId,
                        name,
                        fields,
                        toUpperCase}, this.UpdateNumberingSchemeOperationCompleted, userState);
        }
        
        private void OnUpdateNumberingSchemeOperationCompleted(object arg) {
            // Raised only when UpdateNumberingSchemeCompleted is subscribed.
            if ((this.UpdateNumberingSchemeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Uses typed args because this update has a result, not the plain args used by
                // void operations.
                this.UpdateNumberingSchemeCompleted(this, new UpdateNumberingSchemeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The single parameter is the numbering scheme id, sent as a long element.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/DeleteNumberingScheme", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public void DeleteNumberingScheme(long numberingSchemeId) {
            // Void blocking call. A rejected delete surfaces as an exception from Invoke.
            this.Invoke("DeleteNumberingScheme", new object[] {
                        numberingSchemeId});
        }
        
        /// <summary>
        /// Convenience overload that supplies a null user state, so completions from overlapping
        /// deletes cannot be told apart.
        /// </summary>
        public void DeleteNumberingSchemeAsync(long numberingSchemeId) {
            this.DeleteNumberingSchemeAsync(numberingSchemeId, null);
        }
    }
}
