/*
 * Wraps remote document-service operations as client methods on a SOAP proxy. They cover numbering
 * schemes, content-source properties, file properties, a design-visualization warning flag and
 * folder lookups. Each blocking method passes its operation name and an argument array to the
 * inherited Invoke, which sends a document/literal wrapped request carrying the
 * SecurityHeaderValue header and returns the response parts. Each async pair funnels into one
 * overload that creates its completion delegate on first use, stores it in a field and hands it to
 * InvokeAsync. A private handler then turns the protocol's completion arguments into the public
 * event's argument type and raises that event.
 */
namespace Connectivity.Proxies.Document.DocumentServiceProxy {
    /// <remarks/>
    public partial class DocumentServiceWse : Microsoft.Web.Services3.WebServicesClientProtocol, Connectivity.Proxies.Utils.ISecurityService {
        
        /// <remarks/>
        public void DeleteNumberingSchemeAsync(long numberingSchemeId, object userState) {
            // The completion delegate is built only while its field is still null. Every later
            // async call of this operation then reuses the same SendOrPostCallback instead of
            // allocating a new one.
            if ((this.DeleteNumberingSchemeOperationCompleted == null)) {
                // The delegate targets the private handler below, which InvokeAsync calls with an
                // InvokeCompletedEventArgs once the response or an error has arrived.
                this.DeleteNumberingSchemeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteNumberingSchemeOperationCompleted);
            }
            // Starts the request without blocking. The name must equal the synchronous method's
            // name because the protocol looks up the SOAP binding attributes by it. The array must
            // list values in that method's parameter order. userState comes back unchanged in the
            // completion arguments, so callers can match replies to requests.
            this.InvokeAsync("DeleteNumberingScheme", new object[] {
                        numberingSchemeId}, this.DeleteNumberingSchemeOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs when the remote delete finishes. The protocol posts it through the synchronization
        /// context that was current when the async call began, so a UI caller gets it back on its
        /// own thread.
        /// </summary>
        private void OnDeleteNumberingSchemeOperationCompleted(object arg) {
            // With no subscriber the handler does nothing, so the outcome, including any error the
            // call produced, is dropped without notice.
            if ((this.DeleteNumberingSchemeCompleted != null)) {
                // The cast is valid because the protocol hands its completion callback an
                // InvokeCompletedEventArgs, which carries results, error, cancel flag and user
                // state together.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The delete returns no value, so only error, cancel flag and user state are
                // forwarded, wrapped in the base AsyncCompletedEventArgs rather than a
                // result-carrying type.
                this.DeleteNumberingSchemeCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/DeleteNumberingSchemeUnconditiona" +
            "l", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public void DeleteNumberingSchemeUnconditional(long numberingSchemeId) {
            // Blocks until the server answers. A SOAP fault surfaces as an exception thrown from
            // Invoke, and success returns nothing. The SoapHeader attribute makes the request
            // carry whatever SecurityHeaderValue holds at the moment of the call.
            this.Invoke("DeleteNumberingSchemeUnconditional", new object[] {
                        numberingSchemeId});
        }
        
        /// <remarks/>
        public void DeleteNumberingSchemeUnconditionalAsync(long numberingSchemeId) {
            // Forwards with a null user state. Completion handlers therefore cannot tell
            // overlapping calls of this operation apart by UserState.
            this.DeleteNumberingSchemeUnconditionalAsync(numberingSchemeId, null);
        }
        
        /// <remarks/>
        public void DeleteNumberingSchemeUnconditionalAsync(long numberingSchemeId, object userState) {
            // This field is separate from the one used by the plain delete. The two operations
            // keep independent callbacks and raise independent events.
            if ((this.DeleteNumberingSchemeUnconditionalOperationCompleted == null)) {
                // Bound once to this operation's private handler; later calls find the field set
                // and skip this step.
                this.DeleteNumberingSchemeUnconditionalOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteNumberingSchemeUnconditionalOperationCompleted);
            }
            // The operation name string must match DeleteNumberingSchemeUnconditional exactly. A
            // mismatch sends the request under a different operation or fails the method lookup.
            this.InvokeAsync("DeleteNumberingSchemeUnconditional", new object[] {
                        numberingSchemeId}, this.DeleteNumberingSchemeUnconditionalOperationCompleted, userState);
        }
        
        /// <summary>
        /// Converts the raw completion object for the unconditional delete into the public event.
        /// It follows the same steps as the plain delete handler above.
        /// </summary>
        private void OnDeleteNumberingSchemeUnconditionalOperationCompleted(object arg) {
            // Skipped entirely when no handler is attached, so a failed unconditional delete
            // started asynchronously goes unreported.
            if ((this.DeleteNumberingSchemeUnconditionalCompleted != null)) {
                // Unpacks the protocol's completion record; its Results array is not needed
                // because the operation has no return value.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Error is passed along rather than thrown, so subscribers must inspect it
                // themselves to learn whether the delete succeeded.
                this.DeleteNumberingSchemeUnconditionalCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/ActivateNumberingSchemes", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public NumSchm[] ActivateNumberingSchemes(long[] numberingSchemeIds) {
            // Invoke returns the deserialized response parts as an object array. For this wrapped
            // operation the single return value sits at index 0.
            object[] results = this.Invoke("ActivateNumberingSchemes", new object[] {
                        numberingSchemeIds});
            // Direct cast: a null element gives a null array, and an element of another type would
            // throw InvalidCastException here.
            return ((NumSchm[])(results[0]));
        }
        
        /// <remarks/>
        public void ActivateNumberingSchemesAsync(long[] numberingSchemeIds) {
            // Passes a null user state to the full overload, which does the actual work.
            this.ActivateNumberingSchemesAsync(numberingSchemeIds, null);
        }
        
        /// <remarks/>
        public void ActivateNumberingSchemesAsync(long[] numberingSchemeIds, object userState) {
            // Lazily creates the activation callback; the same delegate then serves every later
            // asynchronous activation from this proxy instance.
            if ((this.ActivateNumberingSchemesOperationCompleted == null)) {
                // Binds the callback to the private handler that turns the raw result into the
                // typed activation event.
                this.ActivateNumberingSchemesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnActivateNumberingSchemesOperationCompleted);
            }
            // The id array is sent as one wrapped parameter. Its contents, null or empty included,
            // are serialized as given, with no checks on this side.
            this.InvokeAsync("ActivateNumberingSchemes", new object[] {
                        numberingSchemeIds}, this.ActivateNumberingSchemesOperationCompleted, userState);
        }
        
        /// <summary>
        /// Handles completion of an asynchronous activation and raises the public event with the
        /// returned schemes.
        /// </summary>
        private void OnActivateNumberingSchemesOperationCompleted(object arg) {
            // No subscriber means the returned schemes and any error are discarded.
            if ((this.ActivateNumberingSchemesCompleted != null)) {
                // Casts the opaque callback argument to the protocol's completion record so its
                // parts can be read.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Unlike the void operations, the whole Results array is handed to the dedicated
                // event-argument type together with error, cancel flag and state.
                this.ActivateNumberingSchemesCompleted(this, new ActivateNumberingSchemesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/DeactivateNumberingSchemes", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public NumSchm[] DeactivateNumberingSchemes(long[] numberingSchemeIds) {
            // Mirrors the activation call with a different operation name. The server's response
            // parts come back as an object array whose first element is the scheme array.
            object[] results = this.Invoke("DeactivateNumberingSchemes", new object[] {
                        numberingSchemeIds});
            // Only index 0 is read; a null element becomes a null return value rather than an
            // empty array.
            return ((NumSchm[])(results[0]));
        }
        
        /// <remarks/>
        public void DeactivateNumberingSchemesAsync(long[] numberingSchemeIds) {
            // Forwards with null user state to the overload that owns the callback setup.
            this.DeactivateNumberingSchemesAsync(numberingSchemeIds, null);
        }
        
        /// <remarks/>
        public void DeactivateNumberingSchemesAsync(long[] numberingSchemeIds, object userState) {
            // Creates the deactivation callback on first use only and keeps it in its own field.
            if ((this.DeactivateNumberingSchemesOperationCompleted == null)) {
                // Points the callback at the deactivation handler, not the activation one, so each
                // event fires only for its own operation.
                this.DeactivateNumberingSchemesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeactivateNumberingSchemesOperationCompleted);
            }
            // Queues the deactivation request; control returns at once and the result arrives
            // through the callback.
            this.InvokeAsync("DeactivateNumberingSchemes", new object[] {
                        numberingSchemeIds}, this.DeactivateNumberingSchemesOperationCompleted, userState);
        }
        
        /// <summary>
        /// Receives the finished deactivation and republishes it as a typed event.
        /// </summary>
        private void OnDeactivateNumberingSchemesOperationCompleted(object arg) {
            // Returns without effect when nothing is subscribed.
            if ((this.DeactivateNumberingSchemesCompleted != null)) {
                // Reads the completion record that the protocol passes as a plain object.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Builds the typed deactivation arguments from the raw Results plus error, cancel
                // and state, so subscribers read the schemes from there.
                this.DeactivateNumberingSchemesCompleted(this, new DeactivateNumberingSchemesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/SetDefaultNumberingScheme", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public void SetDefaultNumberingScheme(long numberingSchemeId) {
            // Sends the single id and waits. There is no return value; a server-side rejection
            // appears only as an exception from Invoke.
            this.Invoke("SetDefaultNumberingScheme", new object[] {
                        numberingSchemeId});
        }
        
        /// <remarks/>
        public void SetDefaultNumberingSchemeAsync(long numberingSchemeId) {
            // Shortcut overload with null user state.
            this.SetDefaultNumberingSchemeAsync(numberingSchemeId, null);
        }
        
        /// <remarks/>
        public void SetDefaultNumberingSchemeAsync(long numberingSchemeId, object userState) {
            // First asynchronous call creates the callback; later calls reuse it.
            if ((this.SetDefaultNumberingSchemeOperationCompleted == null)) {
                // Binds to the handler that raises SetDefaultNumberingSchemeCompleted.
                this.SetDefaultNumberingSchemeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetDefaultNumberingSchemeOperationCompleted);
            }
            // Starts the request asynchronously with the id wrapped in a one-element argument
            // array.
            this.InvokeAsync("SetDefaultNumberingScheme", new object[] {
                        numberingSchemeId}, this.SetDefaultNumberingSchemeOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion for the set-default call; it carries no result, only status.
        /// </summary>
        private void OnSetDefaultNumberingSchemeOperationCompleted(object arg) {
            // Nothing is raised when the event has no subscribers.
            if ((this.SetDefaultNumberingSchemeCompleted != null)) {
                // Casts to the protocol's completion record to read error, cancel flag and state.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Uses the base event-argument type because the operation returns nothing.
                this.SetDefaultNumberingSchemeCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/GetNumberingSchemesByType", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public NumSchm[] GetNumberingSchemesByType(NumSchmType nst) {
            // The enum argument is serialized by the XML serializer as its enumeration name, not
            // its numeric value. A server with a different set of names can therefore reject it.
            object[] results = this.Invoke("GetNumberingSchemesByType", new object[] {
                        nst});
            // Returns the scheme array found at index 0 of the response parts, or null if that
            // element is null.
            return ((NumSchm[])(results[0]));
        }
        
        /// <remarks/>
        public void GetNumberingSchemesByTypeAsync(NumSchmType nst) {
            // Null user state is supplied for callers that do not need to correlate replies.
            this.GetNumberingSchemesByTypeAsync(nst, null);
        }
        
        /// <remarks/>
        public void GetNumberingSchemesByTypeAsync(NumSchmType nst, object userState) {
            // Lazily creates the by-type lookup callback and stores it for reuse.
            if ((this.GetNumberingSchemesByTypeOperationCompleted == null)) {
                // Wires the callback to the by-type completion handler.
                this.GetNumberingSchemesByTypeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetNumberingSchemesByTypeOperationCompleted);
            }
            // Passes the enum value as the only element of the argument array, in the same
            // position as the synchronous parameter.
            this.InvokeAsync("GetNumberingSchemesByType", new object[] {
                        nst}, this.GetNumberingSchemesByTypeOperationCompleted, userState);
        }
        
        /// <summary>
        /// Converts the raw lookup result into the typed by-type completion event.
        /// </summary>
        private void OnGetNumberingSchemesByTypeOperationCompleted(object arg) {
            // Unsubscribed: the result is dropped.
            if ((this.GetNumberingSchemesByTypeCompleted != null)) {
                // Unpacks the protocol completion record.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results goes to the dedicated event-argument type, which exposes the scheme
                // array to subscribers.
                this.GetNumberingSchemesByTypeCompleted(this, new GetNumberingSchemesByTypeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/GetContentSourceIdsByFileIds", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public long[] GetContentSourceIdsByFileIds(long[] fileIds) {
            // Sends the file id array and reads back a long array. Nothing here ties output
            // positions to input positions; any pairing comes from the server.
            object[] results = this.Invoke("GetContentSourceIdsByFileIds", new object[] {
                        fileIds});
            // Casts index 0 to long[]; a null element yields null.
            return ((long[])(results[0]));
        }
        
        /// <remarks/>
        public void GetContentSourceIdsByFileIdsAsync(long[] fileIds) {
            // Delegates to the full overload with null user state.
            this.GetContentSourceIdsByFileIdsAsync(fileIds, null);
        }
        
        /// <remarks/>
        public void GetContentSourceIdsByFileIdsAsync(long[] fileIds, object userState) {
            // Creates the callback for this lookup only on the first asynchronous call.
            if ((this.GetContentSourceIdsByFileIdsOperationCompleted == null)) {
                // Binds it to the content-source id completion handler.
                this.GetContentSourceIdsByFileIdsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetContentSourceIdsByFileIdsOperationCompleted);
            }
            // Launches the lookup asynchronously with the id array as its one parameter.
            this.InvokeAsync("GetContentSourceIdsByFileIds", new object[] {
                        fileIds}, this.GetContentSourceIdsByFileIdsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Delivers the asynchronous content-source id result to subscribers.
        /// </summary>
        private void OnGetContentSourceIdsByFileIdsOperationCompleted(object arg) {
            // Does nothing if no one listens.
            if ((this.GetContentSourceIdsByFileIdsCompleted != null)) {
                // Reads the completion record passed as a plain object.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Hands Results on unchanged inside the typed argument object.
                this.GetContentSourceIdsByFileIdsCompleted(this, new GetContentSourceIdsByFileIdsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/GetContentSourcePropertyDefinitions" +
            "ByFileMasterId", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public CtntSrcPropDef[] GetContentSourcePropertyDefinitionsByFileMasterId(long fileMasterId) {
            // Takes a single master id and returns an array of property definitions read from
            // index 0 of the response.
            object[] results = this.Invoke("GetContentSourcePropertyDefinitionsByFileMasterId", new object[] {
                        fileMasterId});
            // A null element is returned as null, so callers should not assume a non-null array.
            return ((CtntSrcPropDef[])(results[0]));
        }
        
        /// <remarks/>
        public void GetContentSourcePropertyDefinitionsByFileMasterIdAsync(long fileMasterId) {
            // Forwards with null user state.
            this.GetContentSourcePropertyDefinitionsByFileMasterIdAsync(fileMasterId, null);
        }
        
        /// <remarks/>
        public void GetContentSourcePropertyDefinitionsByFileMasterIdAsync(long fileMasterId, object userState) {
            // Lazily allocates the property-definition callback.
            if ((this.GetContentSourcePropertyDefinitionsByFileMasterIdOperationCompleted == null)) {
                // The long method name here must match the handler's name exactly, since the
                // delegate binds to that method.
                this.GetContentSourcePropertyDefinitionsByFileMasterIdOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetContentSourcePropertyDefinitionsByFileMasterIdOperationCompleted);
            }
            // The operation name string must equal the synchronous method's name, or the protocol
            // cannot find the SOAP metadata for the call.
            this.InvokeAsync("GetContentSourcePropertyDefinitionsByFileMasterId", new object[] {
                        fileMasterId}, this.GetContentSourcePropertyDefinitionsByFileMasterIdOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for the asynchronous property-definition query.
        /// </summary>
        private void OnGetContentSourcePropertyDefinitionsByFileMasterIdOperationCompleted(object arg) {
            // Returns quietly without subscribers.
            if ((this.GetContentSourcePropertyDefinitionsByFileMasterIdCompleted != null)) {
                // Unpacks the completion record.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Passes Results, error, cancel flag and state into the typed event arguments.
                this.GetContentSourcePropertyDefinitionsByFileMasterIdCompleted(this, new GetContentSourcePropertyDefinitionsByFileMasterIdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/UpdateFileProperties", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public void UpdateFileProperties(long[] masterIds, long[] propDefIds, object[] values) {
            // The three arrays are sent as separate elements in this order, and nothing here
            // checks that their lengths agree. Each values element is serialized by its runtime
            // type, so an element of a type the serializer does not know can make the call fail
            // before it is sent.
            this.Invoke("UpdateFileProperties", new object[] {
                        masterIds,
                        propDefIds,
                        values});
        }
        
        /// <remarks/>
        public void UpdateFilePropertiesAsync(long[] masterIds, long[] propDefIds, object[] values) {
            // Forwards all three arrays plus a null user state.
            this.UpdateFilePropertiesAsync(masterIds, propDefIds, values, null);
        }
        
        /// <remarks/>
        public void UpdateFilePropertiesAsync(long[] masterIds, long[] propDefIds, object[] values, object userState) {
            // Creates the update callback once per proxy instance.
            if ((this.UpdateFilePropertiesOperationCompleted == null)) {
                // Binds it to the update completion handler.
                this.UpdateFilePropertiesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateFilePropertiesOperationCompleted);
            }
            // Argument order must stay masterIds, propDefIds, values to match the synchronous
            // signature the protocol reads the SOAP parameters from.
            this.InvokeAsync("UpdateFileProperties", new object[] {
                        masterIds,
                        propDefIds,
                        values}, this.UpdateFilePropertiesOperationCompleted, userState);
        }
        
        /// <summary>
        /// Reports completion of the asynchronous property update.
        /// </summary>
        private void OnUpdateFilePropertiesOperationCompleted(object arg) {
            // Skipped when no handler is attached, which also hides any failure.
            if ((this.UpdateFilePropertiesCompleted != null)) {
                // Casts the callback argument to read its status fields.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // No result is returned, so the base event-argument type is used.
                this.UpdateFilePropertiesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/UpdateFilePropertyDefinitions", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public File[] UpdateFilePropertyDefinitions(long[] masterIds, long[] addedPropDefIds, long[] removedPropDefIds, string comment) {
            // Sends the master ids, the added and removed definition ids, and the comment as four
            // wrapped parameters in this order. The reply's first part is the File array.
            object[] results = this.Invoke("UpdateFilePropertyDefinitions", new object[] {
                        masterIds,
                        addedPropDefIds,
                        removedPropDefIds,
                        comment});
            // Casts index 0 to File[]; a null element comes back as null.
            return ((File[])(results[0]));
        }
        
        /// <remarks/>
        public void UpdateFilePropertyDefinitionsAsync(long[] masterIds, long[] addedPropDefIds, long[] removedPropDefIds, string comment) {
            // Passes the four arguments on with a null user state.
            this.UpdateFilePropertyDefinitionsAsync(masterIds, addedPropDefIds, removedPropDefIds, comment, null);
        }
        
        /// <remarks/>
        public void UpdateFilePropertyDefinitionsAsync(long[] masterIds, long[] addedPropDefIds, long[] removedPropDefIds, string comment, object userState) {
            // Lazily creates the definition-update callback.
            if ((this.UpdateFilePropertyDefinitionsOperationCompleted == null)) {
                // Wires it to the matching completion handler.
                this.UpdateFilePropertyDefinitionsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateFilePropertyDefinitionsOperationCompleted);
            }
            // Argument order here must match the synchronous method so the same SOAP binding
            // applies.
            this.InvokeAsync("UpdateFilePropertyDefinitions", new object[] {
                        masterIds,
                        addedPropDefIds,
                        removedPropDefIds,
                        comment}, this.UpdateFilePropertyDefinitionsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises the typed event once the asynchronous definition update completes.
        /// </summary>
        private void OnUpdateFilePropertyDefinitionsOperationCompleted(object arg) {
            // No subscribers: result and error are dropped.
            if ((this.UpdateFilePropertyDefinitionsCompleted != null)) {
                // Reads the completion record.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Forwards Results so subscribers can read the returned files from the typed
                // arguments.
                this.UpdateFilePropertyDefinitionsCompleted(this, new UpdateFilePropertyDefinitionsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/GetTurnOffWarningForUserGenerate" +
            "dDesignVisualization", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public bool GetTurnOffWarningForUserGeneratedDesignVisualization() {
            // The operation takes no parameters, so an empty array is passed rather than null.
            object[] results = this.Invoke("GetTurnOffWarningForUserGeneratedDesignVisualization", new object[0]);
            // Unboxes the first response part as a bool.
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void GetTurnOffWarningForUserGeneratedDesignVisualizationAsync() {
            // Supplies a null user state for the parameterless asynchronous read.
            this.GetTurnOffWarningForUserGeneratedDesignVisualizationAsync(null);
        }
        
        /// <remarks/>
        public void GetTurnOffWarningForUserGeneratedDesignVisualizationAsync(object userState) {
            // Lazily creates the flag-read callback.
            if ((this.GetTurnOffWarningForUserGeneratedDesignVisualizationOperationCompleted == null)) {
                // Binds it to the flag-read completion handler.
                this.GetTurnOffWarningForUserGeneratedDesignVisualizationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetTurnOffWarningForUserGeneratedDesignVisualizationOperationCompleted);
            }
            // Starts the read with an empty argument array, matching the parameterless synchronous
            // form.
            this.InvokeAsync("GetTurnOffWarningForUserGeneratedDesignVisualization", new object[0], this.GetTurnOffWarningForUserGeneratedDesignVisualizationOperationCompleted, userState);
        }
        
        /// <summary>
        /// Turns the asynchronous flag read into its typed completion event.
        /// </summary>
        private void OnGetTurnOffWarningForUserGeneratedDesignVisualizationOperationCompleted(object arg) {
            // Nothing happens when no handler is attached.
            if ((this.GetTurnOffWarningForUserGeneratedDesignVisualizationCompleted != null)) {
                // Unpacks the completion record.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results carries the boolean into the typed arguments.
                this.GetTurnOffWarningForUserGeneratedDesignVisualizationCompleted(this, new GetTurnOffWarningForUserGeneratedDesignVisualizationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/SetTurnOffWarningForUserGenerated" +
            "DesignVisualization", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public void SetTurnOffWarningForUserGeneratedDesignVisualization(bool enabled) {
            // Sends the bool as the only parameter; there is no return value, and failure appears
            // only as an exception.
            this.Invoke("SetTurnOffWarningForUserGeneratedDesignVisualization", new object[] {
                        enabled});
        }
        
        /// <remarks/>
        public void SetTurnOffWarningForUserGeneratedDesignVisualizationAsync(bool enabled) {
            // Forwards with null user state.
            this.SetTurnOffWarningForUserGeneratedDesignVisualizationAsync(enabled, null);
        }
        
        /// <remarks/>
        public void SetTurnOffWarningForUserGeneratedDesignVisualizationAsync(bool enabled, object userState) {
            // Creates the flag-write callback on first use.
            if ((this.SetTurnOffWarningForUserGeneratedDesignVisualizationOperationCompleted == null)) {
                // Binds it to the flag-write handler, distinct from the read handler above.
                this.SetTurnOffWarningForUserGeneratedDesignVisualizationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetTurnOffWarningForUserGeneratedDesignVisualizationOperationCompleted);
            }
            // Queues the write with the bool wrapped in a one-element array.
            this.InvokeAsync("SetTurnOffWarningForUserGeneratedDesignVisualization", new object[] {
                        enabled}, this.SetTurnOffWarningForUserGeneratedDesignVisualizationOperationCompleted, userState);
        }
        
        /// <summary>
        /// Signals completion of the asynchronous flag write.
        /// </summary>
        private void OnSetTurnOffWarningForUserGeneratedDesignVisualizationOperationCompleted(object arg) {
            // Returns without effect if unsubscribed.
            if ((this.SetTurnOffWarningForUserGeneratedDesignVisualizationCompleted != null)) {
                // Reads status fields from the completion record.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // No value is returned, so only error, cancel flag and state are passed on.
                this.SetTurnOffWarningForUserGeneratedDesignVisualizationCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/GetFolderRoot", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public Folder GetFolderRoot() {
            // Parameterless call; the single Folder in the response is at index 0.
            object[] results = this.Invoke("GetFolderRoot", new object[0]);
            // Casts to Folder; a null element returns null.
            return ((Folder)(results[0]));
        }
        
        /// <remarks/>
        public void GetFolderRootAsync() {
            // Null user state shortcut.
            this.GetFolderRootAsync(null);
        }
        
        /// <remarks/>
        public void GetFolderRootAsync(object userState) {
            // Lazily creates the root-folder callback.
            if ((this.GetFolderRootOperationCompleted == null)) {
                // Binds it to the root-folder handler.
                this.GetFolderRootOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetFolderRootOperationCompleted);
            }
            // Starts the call with an empty argument array.
            this.InvokeAsync("GetFolderRoot", new object[0], this.GetFolderRootOperationCompleted, userState);
        }
        
        /// <summary>
        /// Publishes the asynchronous root-folder result.
        /// </summary>
        private void OnGetFolderRootOperationCompleted(object arg) {
            // Dropped when there are no subscribers.
            if ((this.GetFolderRootCompleted != null)) {
                // Unpacks the completion record.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Passes Results into the typed arguments holding the folder.
                this.GetFolderRootCompleted(this, new GetFolderRootCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/GetFolderByPath", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public Folder GetFolderByPath(string path) {
            // The path string is sent exactly as given; no normalization or validation happens on
            // the client.
            object[] results = this.Invoke("GetFolderByPath", new object[] {
                        path});
            // Returns index 0 as a Folder, or null when that element is null.
            return ((Folder)(results[0]));
        }
        
        /// <remarks/>
        public void GetFolderByPathAsync(string path) {
            // Forwards with null user state.
            this.GetFolderByPathAsync(path, null);
        }
        
        /// <remarks/>
        public void GetFolderByPathAsync(string path, object userState) {
            // Creates the path lookup callback once.
            if ((this.GetFolderByPathOperationCompleted == null)) {
                // Binds it to the path lookup handler.
                this.GetFolderByPathOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetFolderByPathOperationCompleted);
            }
            // Queues the lookup with the path as the only argument.
            this.InvokeAsync("GetFolderByPath", new object[] {
                        path}, this.GetFolderByPathOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises the typed event after an asynchronous path lookup.
        /// </summary>
        private void OnGetFolderByPathOperationCompleted(object arg) {
            // No listener, no event.
            if ((this.GetFolderByPathCompleted != null)) {
                // Reads the completion record.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Hands Results to the typed argument object.
                this.GetFolderByPathCompleted(this, new GetFolderByPathCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/GetFoldersByPaths", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public Folder[] GetFoldersByPaths(string[] paths) {
            // Sends the whole path array in one request and reads back a Folder array from index
            // 0. Any correspondence between input and output positions comes from the server.
            object[] results = this.Invoke("GetFoldersByPaths", new object[] {
                        paths});
            // A null element gives a null array.
            return ((Folder[])(results[0]));
        }
        
        /// <remarks/>
        public void GetFoldersByPathsAsync(string[] paths) {
            // Forwards with null user state.
            this.GetFoldersByPathsAsync(paths, null);
        }
        
        /// <remarks/>
        public void GetFoldersByPathsAsync(string[] paths, object userState) {
            // Lazily creates the callback for the plural path lookup.
            if ((this.GetFoldersByPathsOperationCompleted == null)) {
                // Binds it to its own handler, separate from the single-path lookup.
                this.GetFoldersByPathsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetFoldersByPathsOperationCompleted);
            }
            // Starts the request with the path array as its one parameter.
            this.InvokeAsync("GetFoldersByPaths", new object[] {
                        paths}, this.GetFoldersByPathsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Delivers the asynchronous plural path result.
        /// </summary>
        private void OnGetFoldersByPathsOperationCompleted(object arg) {
            // Skipped without subscribers.
            if ((this.GetFoldersByPathsCompleted != null)) {
                // Unpacks the completion record.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results is passed through to the typed arguments.
                this.GetFoldersByPathsCompleted(this, new GetFoldersByPathsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/FindFoldersByPaths", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public Folder[] FindFoldersByPaths(string[] paths) {
            // Has the same client-side shape as GetFoldersByPaths, differing only in operation
            // name. Any difference in results, such as for paths that do not exist, comes from the
            // server.
            object[] results = this.Invoke("FindFoldersByPaths", new object[] {
                        paths});
            // Casts index 0 to Folder[], where null stays null.
            return ((Folder[])(results[0]));
        }
        
        /// <remarks/>
        public void FindFoldersByPathsAsync(string[] paths) {
            // Forwards with null user state.
            this.FindFoldersByPathsAsync(paths, null);
        }
        
        /// <remarks/>
        public void FindFoldersByPathsAsync(string[] paths, object userState) {
            // Creates the find callback on first use.
            if ((this.FindFoldersByPathsOperationCompleted == null)) {
                // Binds it to the find handler.
                this.FindFoldersByPathsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnFindFoldersByPathsOperationCompleted);
            }
            // Queues the find request with the path array.
            this.InvokeAsync("FindFoldersByPaths", new object[] {
                        paths}, this.FindFoldersByPathsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises the typed event after an asynchronous find.
        /// </summary>
        private void OnFindFoldersByPathsOperationCompleted(object arg) {
            // Nothing is raised without subscribers.
            if ((this.FindFoldersByPathsCompleted != null)) {
                // Reads the completion record.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Passes Results into the typed find arguments.
                this.FindFoldersByPathsCompleted(this, new FindFoldersByPathsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/GetFolderById", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public Folder GetFolderById(long folderId) {
            // Sends a single id and returns the Folder found at index 0 of the response.
            object[] results = this.Invoke("GetFolderById", new object[] {
                        folderId});
            // A null element yields a null Folder.
            return ((Folder)(results[0]));
        }
        
        /// <remarks/>
        public void GetFolderByIdAsync(long folderId) {
            // Forwards with null user state.
            this.GetFolderByIdAsync(folderId, null);
        }
        
        /// <remarks/>
        public void GetFolderByIdAsync(long folderId, object userState) {
            // Lazily creates the id lookup callback.
            if ((this.GetFolderByIdOperationCompleted == null)) {
                // Binds it to the id lookup handler.
                this.GetFolderByIdOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetFolderByIdOperationCompleted);
            }
            // Queues the lookup with the id as the only argument.
            this.InvokeAsync("GetFolderById", new object[] {
                        folderId}, this.GetFolderByIdOperationCompleted, userState);
        }
        
        /// <summary>
        /// Publishes the asynchronous id lookup result.
        /// </summary>
        private void OnGetFolderByIdOperationCompleted(object arg) {
            // Dropped when nothing listens.
            if ((this.GetFolderByIdCompleted != null)) {
                // Unpacks the completion record.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results is handed to the typed arguments holding the folder.
                this.GetFolderByIdCompleted(this, new GetFolderByIdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://AutodeskDM/Services/Document/1/25/2010/GetFoldersByIds", RequestNamespace="http://AutodeskDM/Services/Document/1/25/2010/", ResponseNamespace="http://AutodeskDM/Services/Document/1/25/2010/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        public Folder[] GetFoldersByIds(long[] folderIds) {
            // Sends the id array in one request and reads back a Folder array from index 0.
            object[] results = this.Invoke("GetFoldersByIds", new object[] {
                        folderIds});
            // Casts to Folder[]; a null element becomes a null return.
            return ((Folder[])(results[0]));
        }
        
        /// <remarks/>
        public void GetFoldersByIdsAsync(long[] folderIds) {
            // Supplies a null user state to the overload that takes one.
            this.GetFoldersByIdsAsync(folderIds, null);
        }
    }
}
