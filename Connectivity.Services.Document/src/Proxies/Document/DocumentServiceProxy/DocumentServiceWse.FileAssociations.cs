/*
 * Client-side SOAP calls for document-service settings and file-association queries, as part of a
 * partial proxy class. Each operation follows one pattern: a blocking method sends its arguments
 * through Invoke and casts element 0 of the reply; an Async pair starts InvokeAsync instead; a
 * private handler later turns the framework's InvokeCompletedEventArgs into that operation's
 * Completed event. Shared state is limited to one lazily created SendOrPostCallback field per
 * operation and the SecurityHeaderValue member, which is sent as a SOAP header on every call. A
 * Completed event must have a subscriber when the call finishes, otherwise the outcome is dropped.
 */
namespace Connectivity.Proxies.Document.DocumentServiceProxy
{
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    using Microsoft.Web.Services3;
    
    
    public partial class DocumentServiceWse : Microsoft.Web.Services3.WebServicesClientProtocol, Connectivity.Proxies.Utils.ISecurityService
    {
        /// <summary>
        /// Completion callback for the bulk-file-threshold setter. It raises
        /// SetBulkFileThresholdCompleted with a plain AsyncCompletedEventArgs, because that setter
        /// returns nothing to carry.
        /// </summary>
        private void OnSetBulkFileThresholdOperationCompleted(object arg)
        {
            // The subscriber check happens at completion time, not at start time. A listener
            // attached after the call began but before it finished still gets the event, and with
            // none the outcome, including any error, is silently discarded.
            if ((this.SetBulkFileThresholdCompleted != null))
            {
                // InvokeAsync always hands its callback an InvokeCompletedEventArgs, so this cast
                // does not fail for callbacks registered through the Async methods here.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Only Error, Cancelled and UserState are forwarded; the Results array is ignored
                // because the operation has no return value.
                this.SetBulkFileThresholdCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The action string and the namespaces identify the remote operation; they must match the
        /// service contract exactly. Wrapped/Literal means the arguments are serialized as children
        /// of one element named after the operation.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/GetBreakDesignVisualizationLinkCom" +
            "mandList", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public BreakDesignVisualizationLinkCommandList GetBreakDesignVisualizationLinkCommandList()
        {
            // Invoke blocks until the reply arrives; a SOAP fault is thrown as an exception rather
            // than returned. With no parameters, an empty array is sent so the request body
            // carries only the wrapper element.
            object[] results = this.Invoke("GetBreakDesignVisualizationLinkCommandList", new object[0]);
            // Element 0 of the reply array holds the return value; any out parameters would follow
            // it, and this operation has none.
            return ((BreakDesignVisualizationLinkCommandList)(results[0]));
        }
        
        /// <summary>
        /// Convenience overload that passes a null userState; the result then arrives only through
        /// GetBreakDesignVisualizationLinkCommandListCompleted.
        /// </summary>
        public void GetBreakDesignVisualizationLinkCommandListAsync()
        {
            this.GetBreakDesignVisualizationLinkCommandListAsync(null);
        }
        
        /// <summary>
        /// Starts the call without blocking. The result comes back through the callback field, then
        /// the Completed event, on the synchronization context that was current when this method
        /// ran.
        /// </summary>
        public void GetBreakDesignVisualizationLinkCommandListAsync(object userState)
        {
            // The delegate is created on first use and then reused by every later call of this
            // operation on the same instance, so the handler is bound only once.
            if ((this.GetBreakDesignVisualizationLinkCommandListOperationCompleted == null))
            {
                this.GetBreakDesignVisualizationLinkCommandListOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetBreakDesignVisualizationLinkCommandListOperationCompleted);
            }
            // A non-null userState identifies this call in the Completed event and must be unique
            // among calls still pending on this instance; the framework rejects a duplicate while
            // the first is outstanding.
            this.InvokeAsync("GetBreakDesignVisualizationLinkCommandList", new object[0], this.GetBreakDesignVisualizationLinkCommandListOperationCompleted, userState);
        }
        
        /// <summary>
        /// Routes the framework's completion data into
        /// GetBreakDesignVisualizationLinkCommandListCompletedEventArgs, which exposes the returned
        /// command list taken from the Results array.
        /// </summary>
        private void OnGetBreakDesignVisualizationLinkCommandListOperationCompleted(object arg)
        {
            // Without a subscriber the returned list is dropped; nothing stores it on the proxy.
            if ((this.GetBreakDesignVisualizationLinkCommandListCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results is passed whole; the typed event-args class is what picks element 0 out
                // of it for the subscriber.
                this.GetBreakDesignVisualizationLinkCommandListCompleted(this, new GetBreakDesignVisualizationLinkCommandListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Setter counterpart of the command-list getter; it uses the same namespace and
        /// wrapped-literal style, so both travel in the same message shape.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/SetBreakDesignVisualizationLinkC" +
            "ommandList", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public void SetBreakDesignVisualizationLinkCommandList(BreakDesignVisualizationLinkCommandList commandList)
        {
            // The single-element array maps positionally onto the commandList parameter; the reply
            // array is not read because the operation returns nothing.
            this.Invoke("SetBreakDesignVisualizationLinkCommandList", new object[] {
                        commandList});
        }
        
        /// <summary>
        /// Forwards with a null userState, so callers cannot tell concurrent calls of this setter
        /// apart in the Completed event.
        /// </summary>
        public void SetBreakDesignVisualizationLinkCommandListAsync(BreakDesignVisualizationLinkCommandList commandList)
        {
            this.SetBreakDesignVisualizationLinkCommandListAsync(commandList, null);
        }
        
        /// <summary>
        /// Sends the command list in the background; success or failure is reported only through
        /// SetBreakDesignVisualizationLinkCommandListCompleted.
        /// </summary>
        public void SetBreakDesignVisualizationLinkCommandListAsync(BreakDesignVisualizationLinkCommandList commandList, object userState)
        {
            if ((this.SetBreakDesignVisualizationLinkCommandListOperationCompleted == null))
            {
                this.SetBreakDesignVisualizationLinkCommandListOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetBreakDesignVisualizationLinkCommandListOperationCompleted);
            }
            // The argument array must list commandList in the same position as the synchronous
            // method, because serialization matches values to parameters by index.
            this.InvokeAsync("SetBreakDesignVisualizationLinkCommandList", new object[] {
                        commandList}, this.SetBreakDesignVisualizationLinkCommandListOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for the setter; it reports only error, cancellation and user state.
        /// </summary>
        private void OnSetBreakDesignVisualizationLinkCommandListOperationCompleted(object arg)
        {
            if ((this.SetBreakDesignVisualizationLinkCommandListCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // A server fault surfaces here as invokeArgs.Error and is not thrown, so
                // subscribers must check Error themselves.
                this.SetBreakDesignVisualizationLinkCommandListCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Getter for a single boolean service setting; the returned bool is unboxed from the
        /// reply.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/GetBlockExplorerDesignFileCheckin" +
            "", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public bool GetBlockExplorerDesignFileCheckin()
        {
            // The empty argument array matches the parameterless signature; Invoke still attaches
            // the SecurityHeaderValue header.
            object[] results = this.Invoke("GetBlockExplorerDesignFileCheckin", new object[0]);
            // This is an unboxing cast: the reply element must be a boxed bool, and a null element
            // would throw rather than read as false.
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Starts the getter with no user state; the boolean is delivered through
        /// GetBlockExplorerDesignFileCheckinCompleted.
        /// </summary>
        public void GetBlockExplorerDesignFileCheckinAsync()
        {
            this.GetBlockExplorerDesignFileCheckinAsync(null);
        }
        
        /// <summary>
        /// Asynchronous form of the boolean getter; it reuses the same lazily created callback
        /// field across calls.
        /// </summary>
        public void GetBlockExplorerDesignFileCheckinAsync(object userState)
        {
            if ((this.GetBlockExplorerDesignFileCheckinOperationCompleted == null))
            {
                this.GetBlockExplorerDesignFileCheckinOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetBlockExplorerDesignFileCheckinOperationCompleted);
            }
            // The operation name passed here must equal the one in the method attribute;
            // InvokeAsync looks up the serialization metadata by this name.
            this.InvokeAsync("GetBlockExplorerDesignFileCheckin", new object[0], this.GetBlockExplorerDesignFileCheckinOperationCompleted, userState);
        }
        
        /// <summary>
        /// Wraps the reply in GetBlockExplorerDesignFileCheckinCompletedEventArgs so the subscriber
        /// can read the bool from Results.
        /// </summary>
        private void OnGetBlockExplorerDesignFileCheckinOperationCompleted(object arg)
        {
            if ((this.GetBlockExplorerDesignFileCheckinCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // When Error is set, the typed args still receive Results, and reading the result
                // then reports the error instead of a value.
                this.GetBlockExplorerDesignFileCheckinCompleted(this, new GetBlockExplorerDesignFileCheckinCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Writes the boolean setting read by GetBlockExplorerDesignFileCheckin; the wrapped style
        /// names the child element after the blockCheckin parameter.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/SetBlockExplorerDesignFileChecki" +
            "n", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public void SetBlockExplorerDesignFileCheckin(bool blockCheckin)
        {
            // Fire-and-return call: the boolean is boxed into the argument array and the reply is
            // not inspected.
            this.Invoke("SetBlockExplorerDesignFileCheckin", new object[] {
                        blockCheckin});
        }
        
        /// <summary>
        /// Overload that sends the flag with a null userState.
        /// </summary>
        public void SetBlockExplorerDesignFileCheckinAsync(bool blockCheckin)
        {
            this.SetBlockExplorerDesignFileCheckinAsync(blockCheckin, null);
        }
        
        /// <summary>
        /// Background version of the setter; the Completed event is the only place a failure shows
        /// up.
        /// </summary>
        public void SetBlockExplorerDesignFileCheckinAsync(bool blockCheckin, object userState)
        {
            if ((this.SetBlockExplorerDesignFileCheckinOperationCompleted == null))
            {
                this.SetBlockExplorerDesignFileCheckinOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetBlockExplorerDesignFileCheckinOperationCompleted);
            }
            // The boxed flag sits at index 0, the same position as in the synchronous call.
            this.InvokeAsync("SetBlockExplorerDesignFileCheckin", new object[] {
                        blockCheckin}, this.SetBlockExplorerDesignFileCheckinOperationCompleted, userState);
        }
        
        /// <summary>
        /// Reports completion of the check-in flag setter without a result value.
        /// </summary>
        private void OnSetBlockExplorerDesignFileCheckinOperationCompleted(object arg)
        {
            if ((this.SetBlockExplorerDesignFileCheckinCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Cancellation and errors travel in the same AsyncCompletedEventArgs, so a
                // subscriber checks both before assuming success.
                this.SetBlockExplorerDesignFileCheckinCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Reads another boolean service setting; it follows the same getter/setter pairing as the
        /// check-in flag.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/GetRestrictMoveOnRevision", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public bool GetRestrictMoveOnRevision()
        {
            // Blocking call with no arguments; the reply carries the bool as element 0.
            object[] results = this.Invoke("GetRestrictMoveOnRevision", new object[0]);
            // Unboxing cast, same rule as the other boolean getter: the element must be a boxed
            // bool.
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Null-userState shortcut for the async getter.
        /// </summary>
        public void GetRestrictMoveOnRevisionAsync()
        {
            this.GetRestrictMoveOnRevisionAsync(null);
        }
        
        /// <summary>
        /// Starts the read without blocking; GetRestrictMoveOnRevisionCompleted must have a
        /// subscriber to receive the value.
        /// </summary>
        public void GetRestrictMoveOnRevisionAsync(object userState)
        {
            if ((this.GetRestrictMoveOnRevisionOperationCompleted == null))
            {
                this.GetRestrictMoveOnRevisionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetRestrictMoveOnRevisionOperationCompleted);
            }
            // Runs on the framework's async path; the callback is posted back through the captured
            // synchronization context.
            this.InvokeAsync("GetRestrictMoveOnRevision", new object[0], this.GetRestrictMoveOnRevisionOperationCompleted, userState);
        }
        
        /// <summary>
        /// Turns the raw completion into GetRestrictMoveOnRevisionCompletedEventArgs carrying the
        /// reply array.
        /// </summary>
        private void OnGetRestrictMoveOnRevisionOperationCompleted(object arg)
        {
            if ((this.GetRestrictMoveOnRevisionCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Passing invokeArgs.Results unchanged keeps element 0 as the boolean the typed
                // args read.
                this.GetRestrictMoveOnRevisionCompleted(this, new GetRestrictMoveOnRevisionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Setter paired with GetRestrictMoveOnRevision; it sends one boolean parameter named
        /// restrictMove.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/SetRestrictMoveOnRevision", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public void SetRestrictMoveOnRevision(bool restrictMove)
        {
            // The value is boxed into a one-element array; the reply is ignored because nothing is
            // returned.
            this.Invoke("SetRestrictMoveOnRevision", new object[] {
                        restrictMove});
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void SetRestrictMoveOnRevisionAsync(bool restrictMove)
        {
            this.SetRestrictMoveOnRevisionAsync(restrictMove, null);
        }
        
        /// <summary>
        /// Async setter; errors arrive only through SetRestrictMoveOnRevisionCompleted.
        /// </summary>
        public void SetRestrictMoveOnRevisionAsync(bool restrictMove, object userState)
        {
            if ((this.SetRestrictMoveOnRevisionOperationCompleted == null))
            {
                this.SetRestrictMoveOnRevisionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetRestrictMoveOnRevisionOperationCompleted);
            }
            // Argument order and the operation name mirror the synchronous call so both serialize
            // identically.
            this.InvokeAsync("SetRestrictMoveOnRevision", new object[] {
                        restrictMove}, this.SetRestrictMoveOnRevisionOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises the setter's Completed event with error, cancellation and user state only.
        /// </summary>
        private void OnSetRestrictMoveOnRevisionOperationCompleted(object arg)
        {
            if ((this.SetRestrictMoveOnRevisionCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The event fires on the context captured when InvokeAsync started, which for UI
                // callers is the UI thread.
                this.SetRestrictMoveOnRevisionCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Queries associations for several files in one round trip. Parent and child directions
        /// each get their own type filter and recursion flag.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/GetFileAssociationsByIds", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public FileAssocArray[] GetFileAssociationsByIds(long[] fileIds, FileAssociationTypeEnum parentAssociationType, bool parentRecurse, FileAssociationTypeEnum childAssociationType, bool childRecurse, bool includeRelatedDocuments, bool includeHidden)
        {
            // Seven arguments are sent in positions 0 to 6 in declaration order. For example,
            // fileIds {10, 20} with parentRecurse false and childRecurse true puts true at index
            // 4. Several adjacent parameters are bools, so reordering this array would compile and
            // silently send flags to the wrong elements.
            object[] results = this.Invoke("GetFileAssociationsByIds", new object[] {
                        fileIds,
                        parentAssociationType,
                        parentRecurse,
                        childAssociationType,
                        childRecurse,
                        includeRelatedDocuments,
                        includeHidden});
            // The array of association groups is element 0 of the reply; the cast requires the
            // deserialized type to match exactly.
            return ((FileAssocArray[])(results[0]));
        }
        
        /// <summary>
        /// Null-userState overload that forwards all seven query arguments unchanged.
        /// </summary>
        public void GetFileAssociationsByIdsAsync(long[] fileIds, FileAssociationTypeEnum parentAssociationType, bool parentRecurse, FileAssociationTypeEnum childAssociationType, bool childRecurse, bool includeRelatedDocuments, bool includeHidden)
        {
            this.GetFileAssociationsByIdsAsync(fileIds, parentAssociationType, parentRecurse, childAssociationType, childRecurse, includeRelatedDocuments, includeHidden, null);
        }
        
        /// <summary>
        /// Starts the association query in the background; the array arrives through
        /// GetFileAssociationsByIdsCompleted.
        /// </summary>
        public void GetFileAssociationsByIdsAsync(long[] fileIds, FileAssociationTypeEnum parentAssociationType, bool parentRecurse, FileAssociationTypeEnum childAssociationType, bool childRecurse, bool includeRelatedDocuments, bool includeHidden, object userState)
        {
            if ((this.GetFileAssociationsByIdsOperationCompleted == null))
            {
                this.GetFileAssociationsByIdsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetFileAssociationsByIdsOperationCompleted);
            }
            // The same seven values in the same order as the blocking call, followed by the reused
            // callback and the caller's userState.
            this.InvokeAsync("GetFileAssociationsByIds", new object[] {
                        fileIds,
                        parentAssociationType,
                        parentRecurse,
                        childAssociationType,
                        childRecurse,
                        includeRelatedDocuments,
                        includeHidden}, this.GetFileAssociationsByIdsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Packs the reply array into GetFileAssociationsByIdsCompletedEventArgs for subscribers.
        /// </summary>
        private void OnGetFileAssociationsByIdsOperationCompleted(object arg)
        {
            if ((this.GetFileAssociationsByIdsCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // When no handler is attached, the fetched association data is discarded and the
                // call leaves no trace on the proxy.
                this.GetFileAssociationsByIdsCompleted(this, new GetFileAssociationsByIdsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Variant keyed by master ids instead of file ids, with an extra releasedBiased flag sent
        /// last.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/GetLatestFileAssociationsByMasterId" +
            "s", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public FileAssocArray[] GetLatestFileAssociationsByMasterIds(long[] fileMasterIds, FileAssociationTypeEnum parentAssociationType, bool parentRecurse, FileAssociationTypeEnum childAssociationType, bool childRecurse, bool includeRelatedDocuments, bool includeHidden, bool releasedBiased)
        {
            // Eight arguments: the seven shared with GetFileAssociationsByIds, then releasedBiased
            // at index 7.
            object[] results = this.Invoke("GetLatestFileAssociationsByMasterIds", new object[] {
                        fileMasterIds,
                        parentAssociationType,
                        parentRecurse,
                        childAssociationType,
                        childRecurse,
                        includeRelatedDocuments,
                        includeHidden,
                        releasedBiased});
            // Returns the same FileAssocArray[] shape as the id-based query, taken from element 0.
            return ((FileAssocArray[])(results[0]));
        }
        
        /// <summary>
        /// Forwards the eight query values with a null userState.
        /// </summary>
        public void GetLatestFileAssociationsByMasterIdsAsync(long[] fileMasterIds, FileAssociationTypeEnum parentAssociationType, bool parentRecurse, FileAssociationTypeEnum childAssociationType, bool childRecurse, bool includeRelatedDocuments, bool includeHidden, bool releasedBiased)
        {
            this.GetLatestFileAssociationsByMasterIdsAsync(fileMasterIds, parentAssociationType, parentRecurse, childAssociationType, childRecurse, includeRelatedDocuments, includeHidden, releasedBiased, null);
        }
        
        /// <summary>
        /// Background master-id query; it shares no callback field with the id-based query, so both
        /// can be pending at once.
        /// </summary>
        public void GetLatestFileAssociationsByMasterIdsAsync(long[] fileMasterIds, FileAssociationTypeEnum parentAssociationType, bool parentRecurse, FileAssociationTypeEnum childAssociationType, bool childRecurse, bool includeRelatedDocuments, bool includeHidden, bool releasedBiased, object userState)
        {
            if ((this.GetLatestFileAssociationsByMasterIdsOperationCompleted == null))
            {
                this.GetLatestFileAssociationsByMasterIdsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetLatestFileAssociationsByMasterIdsOperationCompleted);
            }
            // releasedBiased must stay at index 7 to match the synchronous signature the
            // serializer was built from.
            this.InvokeAsync("GetLatestFileAssociationsByMasterIds", new object[] {
                        fileMasterIds,
                        parentAssociationType,
                        parentRecurse,
                        childAssociationType,
                        childRecurse,
                        includeRelatedDocuments,
                        includeHidden,
                        releasedBiased}, this.GetLatestFileAssociationsByMasterIdsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Delivers the master-id query result through its own typed event args.
        /// </summary>
        private void OnGetLatestFileAssociationsByMasterIdsOperationCompleted(object arg)
        {
            if ((this.GetLatestFileAssociationsByMasterIdsCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState are forwarded in the order the
                // event-args constructor expects.
                this.GetLatestFileAssociationsByMasterIdsCompleted(this, new GetLatestFileAssociationsByMasterIdsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Revision-based association query over file ids; it takes the same eight parameters as
        /// the master-id variant.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/GetRevisionFileAssociationsByIds", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public FileAssocArray[] GetRevisionFileAssociationsByIds(long[] fileIds, FileAssociationTypeEnum parentAssociationType, bool parentRecurse, FileAssociationTypeEnum childAssociationType, bool childRecurse, bool includeRelatedDocuments, bool includeHidden, bool releasedBiased)
        {
            // Eight positional arguments, releasedBiased last at index 7.
            object[] results = this.Invoke("GetRevisionFileAssociationsByIds", new object[] {
                        fileIds,
                        parentAssociationType,
                        parentRecurse,
                        childAssociationType,
                        childRecurse,
                        includeRelatedDocuments,
                        includeHidden,
                        releasedBiased});
            // Element 0 of the reply is cast to the association array type.
            return ((FileAssocArray[])(results[0]));
        }
        
        /// <summary>
        /// Null-userState shortcut for the revision query.
        /// </summary>
        public void GetRevisionFileAssociationsByIdsAsync(long[] fileIds, FileAssociationTypeEnum parentAssociationType, bool parentRecurse, FileAssociationTypeEnum childAssociationType, bool childRecurse, bool includeRelatedDocuments, bool includeHidden, bool releasedBiased)
        {
            this.GetRevisionFileAssociationsByIdsAsync(fileIds, parentAssociationType, parentRecurse, childAssociationType, childRecurse, includeRelatedDocuments, includeHidden, releasedBiased, null);
        }
        
        /// <summary>
        /// Async revision query; its result comes back through
        /// GetRevisionFileAssociationsByIdsCompleted.
        /// </summary>
        public void GetRevisionFileAssociationsByIdsAsync(long[] fileIds, FileAssociationTypeEnum parentAssociationType, bool parentRecurse, FileAssociationTypeEnum childAssociationType, bool childRecurse, bool includeRelatedDocuments, bool includeHidden, bool releasedBiased, object userState)
        {
            if ((this.GetRevisionFileAssociationsByIdsOperationCompleted == null))
            {
                this.GetRevisionFileAssociationsByIdsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetRevisionFileAssociationsByIdsOperationCompleted);
            }
            // Mirrors the blocking call's argument order, then passes the lazily created callback.
            this.InvokeAsync("GetRevisionFileAssociationsByIds", new object[] {
                        fileIds,
                        parentAssociationType,
                        parentRecurse,
                        childAssociationType,
                        childRecurse,
                        includeRelatedDocuments,
                        includeHidden,
                        releasedBiased}, this.GetRevisionFileAssociationsByIdsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler that exposes the revision query's reply through typed event args.
        /// </summary>
        private void OnGetRevisionFileAssociationsByIdsOperationCompleted(object arg)
        {
            if ((this.GetRevisionFileAssociationsByIdsCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Errors from the server are handed to subscribers here instead of being thrown.
                this.GetRevisionFileAssociationsByIdsCompleted(this, new GetRevisionFileAssociationsByIdsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Extended revision query adding dateBiased before releasedBiased; it is a separate remote
        /// operation, not an overload of the one above.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/GetRevisionFileAssociationsByIds2", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public FileAssocArray[] GetRevisionFileAssociationsByIds2(long[] fileIds, FileAssociationTypeEnum parentAssociationType, bool parentRecurse, FileAssociationTypeEnum childAssociationType, bool childRecurse, bool includeRelatedDocuments, bool includeHidden, bool dateBiased, bool releasedBiased)
        {
            // Nine arguments: dateBiased at index 7 and releasedBiased at index 8. Both are bool,
            // so swapping them in this array would compile and invert their meaning on the server
            // side.
            object[] results = this.Invoke("GetRevisionFileAssociationsByIds2", new object[] {
                        fileIds,
                        parentAssociationType,
                        parentRecurse,
                        childAssociationType,
                        childRecurse,
                        includeRelatedDocuments,
                        includeHidden,
                        dateBiased,
                        releasedBiased});
            // The reply shape is unchanged from the other association queries.
            return ((FileAssocArray[])(results[0]));
        }
        
        /// <summary>
        /// Forwards nine values plus a null userState.
        /// </summary>
        public void GetRevisionFileAssociationsByIds2Async(long[] fileIds, FileAssociationTypeEnum parentAssociationType, bool parentRecurse, FileAssociationTypeEnum childAssociationType, bool childRecurse, bool includeRelatedDocuments, bool includeHidden, bool dateBiased, bool releasedBiased)
        {
            this.GetRevisionFileAssociationsByIds2Async(fileIds, parentAssociationType, parentRecurse, childAssociationType, childRecurse, includeRelatedDocuments, includeHidden, dateBiased, releasedBiased, null);
        }
        
        /// <summary>
        /// Async form of the nine-argument query, with its own callback field and Completed event.
        /// </summary>
        public void GetRevisionFileAssociationsByIds2Async(long[] fileIds, FileAssociationTypeEnum parentAssociationType, bool parentRecurse, FileAssociationTypeEnum childAssociationType, bool childRecurse, bool includeRelatedDocuments, bool includeHidden, bool dateBiased, bool releasedBiased, object userState)
        {
            if ((this.GetRevisionFileAssociationsByIds2OperationCompleted == null))
            {
                this.GetRevisionFileAssociationsByIds2OperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetRevisionFileAssociationsByIds2OperationCompleted);
            }
            // Keeps dateBiased before releasedBiased, exactly as in the blocking call.
            this.InvokeAsync("GetRevisionFileAssociationsByIds2", new object[] {
                        fileIds,
                        parentAssociationType,
                        parentRecurse,
                        childAssociationType,
                        childRecurse,
                        includeRelatedDocuments,
                        includeHidden,
                        dateBiased,
                        releasedBiased}, this.GetRevisionFileAssociationsByIds2OperationCompleted, userState);
        }
        
        /// <summary>
        /// Wraps the nine-argument query's reply for its own Completed event.
        /// </summary>
        private void OnGetRevisionFileAssociationsByIds2OperationCompleted(object arg)
        {
            if ((this.GetRevisionFileAssociationsByIds2Completed != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The typed args read the association array from element 0 of Results when
                // accessed.
                this.GetRevisionFileAssociationsByIds2Completed(this, new GetRevisionFileAssociationsByIds2CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same filtering parameters as GetFileAssociationsByIds, but the reply is FilePathArray[]
        /// instead of association records.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/GetAssociatedFilePathsByIds", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public FilePathArray[] GetAssociatedFilePathsByIds(long[] fileIds, FileAssociationTypeEnum parentAssociationType, bool parentRecurse, FileAssociationTypeEnum childAssociationType, bool childRecurse, bool includeRelatedDocuments, bool includeHidden)
        {
            // Seven positional arguments, identical in order to the association-record query.
            object[] results = this.Invoke("GetAssociatedFilePathsByIds", new object[] {
                        fileIds,
                        parentAssociationType,
                        parentRecurse,
                        childAssociationType,
                        childRecurse,
                        includeRelatedDocuments,
                        includeHidden});
            // Element 0 is cast to FilePathArray[]; a reply of a different type would fail this
            // cast.
            return ((FilePathArray[])(results[0]));
        }
        
        /// <summary>
        /// Null-userState overload for the path query.
        /// </summary>
        public void GetAssociatedFilePathsByIdsAsync(long[] fileIds, FileAssociationTypeEnum parentAssociationType, bool parentRecurse, FileAssociationTypeEnum childAssociationType, bool childRecurse, bool includeRelatedDocuments, bool includeHidden)
        {
            this.GetAssociatedFilePathsByIdsAsync(fileIds, parentAssociationType, parentRecurse, childAssociationType, childRecurse, includeRelatedDocuments, includeHidden, null);
        }
        
        /// <summary>
        /// Background path query; its result goes to GetAssociatedFilePathsByIdsCompleted.
        /// </summary>
        public void GetAssociatedFilePathsByIdsAsync(long[] fileIds, FileAssociationTypeEnum parentAssociationType, bool parentRecurse, FileAssociationTypeEnum childAssociationType, bool childRecurse, bool includeRelatedDocuments, bool includeHidden, object userState)
        {
            if ((this.GetAssociatedFilePathsByIdsOperationCompleted == null))
            {
                this.GetAssociatedFilePathsByIdsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAssociatedFilePathsByIdsOperationCompleted);
            }
            // Same seven values and order as the synchronous path query.
            this.InvokeAsync("GetAssociatedFilePathsByIds", new object[] {
                        fileIds,
                        parentAssociationType,
                        parentRecurse,
                        childAssociationType,
                        childRecurse,
                        includeRelatedDocuments,
                        includeHidden}, this.GetAssociatedFilePathsByIdsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Delivers the path array through GetAssociatedFilePathsByIdsCompletedEventArgs.
        /// </summary>
        private void OnGetAssociatedFilePathsByIdsOperationCompleted(object arg)
        {
            if ((this.GetAssociatedFilePathsByIdsCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // A cancelled call still raises the event, with Cancelled set.
                this.GetAssociatedFilePathsByIdsCompleted(this, new GetAssociatedFilePathsByIdsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Revision-aware path query with releasedBiased appended as the eighth argument.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/GetRevisionAssociatedFilePathsByIds", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public FilePathArray[] GetRevisionAssociatedFilePathsByIds(long[] fileIds, FileAssociationTypeEnum parentAssociationType, bool parentRecurse, FileAssociationTypeEnum childAssociationType, bool childRecurse, bool includeRelatedDocuments, bool includeHidden, bool releasedBiased)
        {
            // releasedBiased is at index 7, after the seven shared filter arguments.
            object[] results = this.Invoke("GetRevisionAssociatedFilePathsByIds", new object[] {
                        fileIds,
                        parentAssociationType,
                        parentRecurse,
                        childAssociationType,
                        childRecurse,
                        includeRelatedDocuments,
                        includeHidden,
                        releasedBiased});
            // Path arrays are taken from element 0 of the reply.
            return ((FilePathArray[])(results[0]));
        }
        
        /// <summary>
        /// Forwards eight values and a null userState.
        /// </summary>
        public void GetRevisionAssociatedFilePathsByIdsAsync(long[] fileIds, FileAssociationTypeEnum parentAssociationType, bool parentRecurse, FileAssociationTypeEnum childAssociationType, bool childRecurse, bool includeRelatedDocuments, bool includeHidden, bool releasedBiased)
        {
            this.GetRevisionAssociatedFilePathsByIdsAsync(fileIds, parentAssociationType, parentRecurse, childAssociationType, childRecurse, includeRelatedDocuments, includeHidden, releasedBiased, null);
        }
        
        /// <summary>
        /// Async revision path query, using its own lazily created callback field.
        /// </summary>
        public void GetRevisionAssociatedFilePathsByIdsAsync(long[] fileIds, FileAssociationTypeEnum parentAssociationType, bool parentRecurse, FileAssociationTypeEnum childAssociationType, bool childRecurse, bool includeRelatedDocuments, bool includeHidden, bool releasedBiased, object userState)
        {
            if ((this.GetRevisionAssociatedFilePathsByIdsOperationCompleted == null))
            {
                this.GetRevisionAssociatedFilePathsByIdsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetRevisionAssociatedFilePathsByIdsOperationCompleted);
            }
            // Argument order must match the blocking version for positional serialization.
            this.InvokeAsync("GetRevisionAssociatedFilePathsByIds", new object[] {
                        fileIds,
                        parentAssociationType,
                        parentRecurse,
                        childAssociationType,
                        childRecurse,
                        includeRelatedDocuments,
                        includeHidden,
                        releasedBiased}, this.GetRevisionAssociatedFilePathsByIdsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises the revision path query's Completed event with the reply array.
        /// </summary>
        private void OnGetRevisionAssociatedFilePathsByIdsOperationCompleted(object arg)
        {
            if ((this.GetRevisionAssociatedFilePathsByIdsCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Subscribers receive Error instead of an exception when the remote call fails.
                this.GetRevisionAssociatedFilePathsByIdsCompleted(this, new GetRevisionAssociatedFilePathsByIdsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Master-id path query; it returns the same FilePathArray[] shape as the id-based path
        /// queries.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/GetLatestAssociatedFilePathsByMas" +
            "terIds", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public FilePathArray[] GetLatestAssociatedFilePathsByMasterIds(long[] fileMasterIds, FileAssociationTypeEnum parentAssociationType, bool parentRecurse, FileAssociationTypeEnum childAssociationType, bool childRecurse, bool includeRelatedDocuments, bool includeHidden, bool releasedBiased)
        {
            // Master ids at index 0, releasedBiased at index 7.
            object[] results = this.Invoke("GetLatestAssociatedFilePathsByMasterIds", new object[] {
                        fileMasterIds,
                        parentAssociationType,
                        parentRecurse,
                        childAssociationType,
                        childRecurse,
                        includeRelatedDocuments,
                        includeHidden,
                        releasedBiased});
            // The path array is the first and only element read from the reply.
            return ((FilePathArray[])(results[0]));
        }
        
        /// <summary>
        /// Null-userState shortcut for the master-id path query.
        /// </summary>
        public void GetLatestAssociatedFilePathsByMasterIdsAsync(long[] fileMasterIds, FileAssociationTypeEnum parentAssociationType, bool parentRecurse, FileAssociationTypeEnum childAssociationType, bool childRecurse, bool includeRelatedDocuments, bool includeHidden, bool releasedBiased)
        {
            // Passes null as userState, so results of concurrent calls through this overload
            // cannot be told apart by state.
            this.GetLatestAssociatedFilePathsByMasterIdsAsync(fileMasterIds, parentAssociationType, parentRecurse, childAssociationType, childRecurse, includeRelatedDocuments, includeHidden, releasedBiased, null);
        }
    }
}
