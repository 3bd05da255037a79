// Generated-style plumbing of the document service proxy's asynchronous calls: the completion
// delegates and event-argument classes that DocumentServiceWse declares and does not hold.
namespace Connectivity.Proxies.Document.DocumentServiceProxy
{
    /// <summary>
    /// Defines the completion callbacks and result carriers for the document service proxy's
    /// event-based asynchronous calls. When a call finishes, code in this assembly builds one of
    /// the CompletedEventArgs classes from the raw reply array, the exception if any, the cancelled
    /// flag and the caller's user state, and passes it to the matching handler delegate. Each
    /// derived class keeps that reply array as given and exposes typed views of its slots: slot 0
    /// for Result and, in the search variants, slot 1 for a search status. Every typed getter first
    /// calls RaiseExceptionIfNecessary, so a handler must check Error and Cancelled before touching
    /// Result. Delegates typed with the plain AsyncCompletedEventArgs give their handlers no result
    /// value, only the error, the cancellation flag and the user state.
    /// </summary>
    public delegate void GetUniqueFileNameRequiredCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    /// <summary>
    /// The setter's handler receives only Error, Cancelled and UserState, so a handler can tell
    /// success only from Error being null and Cancelled being false.
    /// </summary>
    public delegate void SetUniqueFileNameRequiredCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    /// <summary>
    /// This handler is named for a Get operation but is typed with the base class, so e has no
    /// Result member to read a value from.
    /// </summary>
    public delegate void GetEnableDWFAttachmentCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void SetEnableDWFAttachmentCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    /// <summary>
    /// The paired Get and Set handlers here share one signature, so a single method can be attached
    /// to both events; it cannot tell them apart from e alone unless the UserState objects differ.
    /// </summary>
    public delegate void GetDWFPublishFolderLocationCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void SetDWFPublishFolderLocationCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetDWFPublishPreserveFolderHierarchyCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void SetDWFPublishPreserveFolderHierarchyCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    /// <summary>
    /// As with the other plain handlers, cancellation shows up as e.Cancelled being true rather
    /// than as an exception, because reading Error or Cancelled on the base class does not throw.
    /// </summary>
    public delegate void GetEnforceWorkingFolderCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void SetEnforceWorkingFolderCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetRequiredWorkingFolderLocationCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void SetRequiredWorkingFolderLocationCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    /// <summary>
    /// No fetched limit is part of e here; only the completion outcome and the UserState object
    /// given to the arguments' constructor are available to the handler.
    /// </summary>
    public delegate void GetWorkspaceSyncFileLimitCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void SetWorkspaceSyncFileLimitCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetBulkFileThresholdCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void SetBulkFileThresholdCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    /// <summary>
    /// This handler is typed with a derived argument class, so its handlers can read a
    /// BreakDesignVisualizationLinkCommandList from e.Result.
    /// </summary>
    public delegate void GetBreakDesignVisualizationLinkCommandListCompletedEventHandler(object sender, GetBreakDesignVisualizationLinkCommandListCompletedEventArgs e);

    public partial class GetBreakDesignVisualizationLinkCommandListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        /// <summary>
        /// Raw reply array exactly as supplied; only the reference is kept, so the array's creator
        /// and this object share the same slots afterwards.
        /// </summary>
        private object[] results;

        /// <summary>
        /// The constructor is internal, so only code in this assembly creates these arguments;
        /// exception, cancelled and userState pass straight to the base class, where they surface
        /// as Error, Cancelled and UserState.
        /// </summary>
        internal GetBreakDesignVisualizationLinkCommandListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        /// <summary>
        /// Read this only after checking e.Error and e.Cancelled, because on a failed or cancelled
        /// call the getter throws instead of returning a value.
        /// </summary>
        public BreakDesignVisualizationLinkCommandList Result
        {
            get
            {
                // RaiseExceptionIfNecessary throws a TargetInvocationException wrapping Error when
                // Error is set, and otherwise an InvalidOperationException when Cancelled is true;
                // it runs on every read of Result, not only the first.
                this.RaiseExceptionIfNecessary();
                // Slot 0 holds the reply value, and a null slot casts to null. A null results
                // array throws NullReferenceException here, and an empty one throws
                // IndexOutOfRangeException.
                return ((BreakDesignVisualizationLinkCommandList)(this.results[0]));
            }
        }
    }
    public delegate void SetBreakDesignVisualizationLinkCommandListCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    /// <summary>
    /// Its argument class below carries a bool in e.Result once the outcome checks pass.
    /// </summary>
    public delegate void GetBlockExplorerDesignFileCheckinCompletedEventHandler(object sender, GetBlockExplorerDesignFileCheckinCompletedEventArgs e);

    public partial class GetBlockExplorerDesignFileCheckinCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        /// <summary>
        /// Shared by reference with whoever built the arguments; nothing in this class copies the
        /// array or checks its length.
        /// </summary>
        private object[] results;

        /// <summary>
        /// Built like every other argument class here: the three outcome values go to the base
        /// class and the reply array is kept for Result.
        /// </summary>
        internal GetBlockExplorerDesignFileCheckinCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        /// <summary>
        /// Exposed as a non-nullable bool, so there is no "no value" result; a missing value
        /// surfaces as an exception from the unboxing below.
        /// </summary>
        public bool Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                // Unboxes slot 0. For results = new object[] { true }, Result is true. A null slot
                // throws NullReferenceException, and a boxed int or a string throws
                // InvalidCastException, because unboxing needs exactly a boxed bool.
                return ((bool)(this.results[0]));
            }
        }
    }
    /// <summary>
    /// Setter counterpart typed with the plain base arguments, so nothing comes back through e.
    /// </summary>
    public delegate void SetBlockExplorerDesignFileCheckinCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    /// <summary>
    /// Its e is the typed class that follows, whose Result is a bool.
    /// </summary>
    public delegate void GetRestrictMoveOnRevisionCompletedEventHandler(object sender, GetRestrictMoveOnRevisionCompletedEventArgs e);

    public partial class GetRestrictMoveOnRevisionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        /// <summary>
        /// If exception is non-null, the results array can be anything, including null, without
        /// harm, because the getter throws before it indexes the array.
        /// </summary>
        internal GetRestrictMoveOnRevisionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        /// <summary>
        /// As with the other bool results, a handler that reads this without first checking Error
        /// gets an exception rather than a false value.
        /// </summary>
        public bool Result
        {
            get
            {
                // The outcome check comes before the index into results, so a failed call reports
                // its own exception rather than a NullReferenceException from a null reply array.
                this.RaiseExceptionIfNecessary();
                // The same unboxing rule as the other bool results: only a boxed bool in slot 0
                // succeeds.
                return ((bool)(this.results[0]));
            }
        }
    }
    public delegate void SetRestrictMoveOnRevisionCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    /// <summary>
    /// Handler for an association lookup by ids; the answer arrives as a FileAssocArray[] through
    /// e.Result.
    /// </summary>
    public delegate void GetFileAssociationsByIdsCompletedEventHandler(object sender, GetFileAssociationsByIdsCompletedEventArgs e);

    public partial class GetFileAssociationsByIdsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        /// <summary>
        /// Stored without copying, and the FileAssocArray[] inside slot 0 is not copied when it is
        /// read later either.
        /// </summary>
        private object[] results;

        internal GetFileAssociationsByIdsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        /// <summary>
        /// Each read returns the same array instance from slot 0, not a fresh one.
        /// </summary>
        public FileAssocArray[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                // This is a reference cast: an array whose runtime element type is FileAssocArray
                // or a subtype passes, and anything else throws InvalidCastException. A null slot
                // gives a null array, so callers should guard before indexing it.
                return ((FileAssocArray[])(this.results[0]));
            }
        }
    }
    /// <summary>
    /// The argument class below has the same FileAssocArray[] shape as the by-ids association
    /// lookup above.
    /// </summary>
    public delegate void GetLatestFileAssociationsByMasterIdsCompletedEventHandler(object sender, GetLatestFileAssociationsByMasterIdsCompletedEventArgs e);

    public partial class GetLatestFileAssociationsByMasterIdsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        /// <summary>
        /// Outcome values are fixed at construction; nothing in this class changes Error, Cancelled
        /// or the stored array afterwards.
        /// </summary>
        internal GetLatestFileAssociationsByMasterIdsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        /// <summary>
        /// All handlers subscribed to one event invocation receive the same e, so a handler that
        /// modifies elements of this array changes what the later handlers see.
        /// </summary>
        public FileAssocArray[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                // The cast does not check array length or contents; an empty array is returned as
                // is, and the handler has to cope with zero entries.
                return ((FileAssocArray[])(this.results[0]));
            }
        }
    }
    /// <summary>
    /// Handler whose e exposes revision associations as a FileAssocArray[].
    /// </summary>
    public delegate void GetRevisionFileAssociationsByIdsCompletedEventHandler(object sender, GetRevisionFileAssociationsByIdsCompletedEventArgs e);

    public partial class GetRevisionFileAssociationsByIdsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        /// <summary>
        /// The reply array may hold more than one slot, but only slot 0 is read by this class.
        /// </summary>
        internal GetRevisionFileAssociationsByIdsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        /// <summary>
        /// Reading this repeats the outcome check every time, so caching the value in a local
        /// avoids rethrowing and re-casting.
        /// </summary>
        public FileAssocArray[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((FileAssocArray[])(this.results[0]));
            }
        }
    }
    /// <summary>
    /// The trailing 2 is part of the declared name; the class below has the same shape as the one
    /// for GetRevisionFileAssociationsByIds.
    /// </summary>
    public delegate void GetRevisionFileAssociationsByIds2CompletedEventHandler(object sender, GetRevisionFileAssociationsByIds2CompletedEventArgs e);

    public partial class GetRevisionFileAssociationsByIds2CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetRevisionFileAssociationsByIds2CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        /// <summary>
        /// Like its sibling without the 2, this returns slot 0 as a FileAssocArray[] after the
        /// outcome check.
        /// </summary>
        public FileAssocArray[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                // A slot holding an object[] filled with FileAssocArray items would still fail
                // this cast, because the runtime array type is what counts.
                return ((FileAssocArray[])(this.results[0]));
            }
        }
    }
    /// <summary>
    /// Handler whose e carries file paths as a FilePathArray[].
    /// </summary>
    public delegate void GetAssociatedFilePathsByIdsCompletedEventHandler(object sender, GetAssociatedFilePathsByIdsCompletedEventArgs e);

    public partial class GetAssociatedFilePathsByIdsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        /// <summary>
        /// The userState passed here is returned unchanged through e.UserState, which lets a
        /// handler match this completion to the call that started it.
        /// </summary>
        internal GetAssociatedFilePathsByIdsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        /// <summary>
        /// Valid only for a completed call without error or cancellation; otherwise reading this
        /// throws.
        /// </summary>
        public FilePathArray[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                // The cast keeps the stored reference; a null slot 0 becomes a null Result without
                // any exception.
                return ((FilePathArray[])(this.results[0]));
            }
        }
    }
    /// <summary>
    /// Revision-based variant of the path lookup; its e is the same shape as the one above.
    /// </summary>
    public delegate void GetRevisionAssociatedFilePathsByIdsCompletedEventHandler(object sender, GetRevisionAssociatedFilePathsByIdsCompletedEventArgs e);

    public partial class GetRevisionAssociatedFilePathsByIdsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetRevisionAssociatedFilePathsByIdsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        /// <summary>
        /// Returns whatever FilePathArray[] instance sits in slot 0, including null.
        /// </summary>
        public FilePathArray[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((FilePathArray[])(this.results[0]));
            }
        }
    }
    /// <summary>
    /// Path lookup keyed by master ids; its e returns a FilePathArray[].
    /// </summary>
    public delegate void GetLatestAssociatedFilePathsByMasterIdsCompletedEventHandler(object sender, GetLatestAssociatedFilePathsByMasterIdsCompletedEventArgs e);

    public partial class GetLatestAssociatedFilePathsByMasterIdsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetLatestAssociatedFilePathsByMasterIdsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        /// <summary>
        /// Reading this on a cancelled call throws InvalidOperationException from the base class,
        /// not a null array.
        /// </summary>
        public FilePathArray[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                // An array of any other element type in slot 0 throws InvalidCastException here.
                return ((FilePathArray[])(this.results[0]));
            }
        }
    }
    /// <summary>
    /// Its e carries a bool result in Result.
    /// </summary>
    public delegate void ValidateBOMByFileIdCompletedEventHandler(object sender, ValidateBOMByFileIdCompletedEventArgs e);

    public partial class ValidateBOMByFileIdCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal ValidateBOMByFileIdCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            // Keeping the array instead of unboxing in the constructor defers every cast error
            // until Result is first read.
            this.results = results;
        }
        /// <summary>
        /// This bool comes from slot 0 only after the outcome check, so a failed call cannot be
        /// mistaken for a false result.
        /// </summary>
        public bool Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                // Only a boxed bool unboxes here; a null slot throws NullReferenceException and
                // any other boxed type throws InvalidCastException.
                return ((bool)(this.results[0]));
            }
        }
    }
    /// <summary>
    /// Handler whose e exposes component properties as a CompProp[].
    /// </summary>
    public delegate void GetComponentPropertiesCompletedEventHandler(object sender, GetComponentPropertiesCompletedEventArgs e);

    public partial class GetComponentPropertiesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetComponentPropertiesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        /// <summary>
        /// Read after confirming e.Error is null and e.Cancelled is false; otherwise this throws.
        /// </summary>
        public CompProp[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                // A null slot yields a null array; an empty array yields zero properties, and the
                // two are distinct results for the handler.
                return ((CompProp[])(this.results[0]));
            }
        }
    }

    public partial class AddComponentCustomPropertyDefinitionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        /// <summary>
        /// The reply array is held as given; this class reads only its first slot.
        /// </summary>
        private object[] results;

        internal AddComponentCustomPropertyDefinitionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        /// <summary>
        /// Result is a single PropDef rather than an array, and a null slot 0 makes it null without
        /// any error, so only Error tells a failure apart from a null reply.
        /// </summary>
        public PropDef Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                // A reference cast; an object that is not a PropDef or a subtype of it throws
                // InvalidCastException.
                return ((PropDef)(this.results[0]));
            }
        }
    }
    /// <summary>
    /// Handler whose e returns delete restrictions as a FileDelRestricEx[].
    /// </summary>
    public delegate void GetFileVersionDeleteRestrictionsByMasterIdsCompletedEventHandler(object sender, GetFileVersionDeleteRestrictionsByMasterIdsCompletedEventArgs e);

    public partial class GetFileVersionDeleteRestrictionsByMasterIdsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetFileVersionDeleteRestrictionsByMasterIdsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        /// <summary>
        /// The getter returns the stored array itself, so an empty array and null both reach the
        /// handler as they are.
        /// </summary>
        public FileDelRestricEx[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                // The outcome check runs before the index, so a cancelled call never reaches the
                // cast.
                return ((FileDelRestricEx[])(this.results[0]));
            }
        }
    }

    public partial class DeleteFileVersionsByMasterIdsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        /// <summary>
        /// Reference to the reply slots, read only through Result below.
        /// </summary>
        private object[] results;

        internal DeleteFileVersionsByMasterIdsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        /// <summary>
        /// One FileDelStatus entry per element of slot 0's array; the getter neither counts nor
        /// checks them.
        /// </summary>
        public FileDelStatus[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                // Casts slot 0 to FileDelStatus[]; a mismatched element type throws
                // InvalidCastException.
                return ((FileDelStatus[])(this.results[0]));
            }
        }
    }

    public partial class DeleteFileVersionsByMasterIdsUnconditionalCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        /// <summary>
        /// The unconditional variant stores its reply the same way as the conditional one above.
        /// </summary>
        private object[] results;

        internal DeleteFileVersionsByMasterIdsUnconditionalCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        /// <summary>
        /// The same shape and checks as the conditional delete result: an outcome check first, then
        /// slot 0 as FileDelStatus[].
        /// </summary>
        public FileDelStatus[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                // A null slot gives null, so a handler iterating the result should test for null
                // first.
                return ((FileDelStatus[])(this.results[0]));
            }
        }
    }
    /// <summary>
    /// Handler whose e carries a bool in Result.
    /// </summary>
    public delegate void GetTrackFileStatusCompletedEventHandler(object sender, GetTrackFileStatusCompletedEventArgs e);

    public partial class GetTrackFileStatusCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetTrackFileStatusCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        /// <summary>
        /// Non-nullable bool, so a null reply slot surfaces as an exception when read rather than
        /// as false.
        /// </summary>
        public bool Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                // Requires a boxed bool in slot 0; any other content throws when this line runs.
                return ((bool)(this.results[0]));
            }
        }
    }
    /// <summary>
    /// Setter counterpart with the plain base arguments; e carries no value.
    /// </summary>
    public delegate void SetTrackFileStatusCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    /// <summary>
    /// Handler whose e carries a single string in Result.
    /// </summary>
    public delegate void GetFilterConfigXmlCompletedEventHandler(object sender, GetFilterConfigXmlCompletedEventArgs e);

    public partial class GetFilterConfigXmlCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetFilterConfigXmlCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        /// <summary>
        /// Returned as a plain string; the getter does not parse or check it, so any parsing is up
        /// to the handler.
        /// </summary>
        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                // A null slot yields null, and a non-string object throws InvalidCastException,
                // because a reference cast does not call ToString.
                return ((string)(this.results[0]));
            }
        }
    }

    public partial class DeleteFileVersionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        /// <summary>
        /// Reply slots held by reference for the Result getter below.
        /// </summary>
        private object[] results;

        internal DeleteFileVersionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        /// <summary>
        /// The same FileDelStatus[] shape as the master-id delete results, with the same outcome
        /// checks.
        /// </summary>
        public FileDelStatus[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((FileDelStatus[])(this.results[0]));
            }
        }
    }

    public partial class DeleteFileVersionsUnconditionalCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        /// <summary>
        /// Stored as given; only slot 0 is read.
        /// </summary>
        private object[] results;

        internal DeleteFileVersionsUnconditionalCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        /// <summary>
        /// Throws on error or cancellation, and otherwise returns slot 0 as FileDelStatus[].
        /// </summary>
        public FileDelStatus[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((FileDelStatus[])(this.results[0]));
            }
        }
    }
    /// <summary>
    /// Handler whose e carries a single File in Result.
    /// </summary>
    public delegate void SetFileStatusByMasterIdCompletedEventHandler(object sender, SetFileStatusByMasterIdCompletedEventArgs e);

    public partial class SetFileStatusByMasterIdCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal SetFileStatusByMasterIdCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        /// <summary>
        /// File resolves to the proxy type declared in this namespace, the same type spelled out in
        /// full further down, not System.IO.File, which is not imported here.
        /// </summary>
        public File Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                // A null slot gives a null File; a handler that dereferences it without checking
                // will throw there, not here.
                return ((File)(this.results[0]));
            }
        }
    }
    /// <summary>
    /// Plural variant: its e carries a File[] in Result.
    /// </summary>
    public delegate void SetFileStatusByMasterIdsCompletedEventHandler(object sender, SetFileStatusByMasterIdsCompletedEventArgs e);

    public partial class SetFileStatusByMasterIdsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal SetFileStatusByMasterIdsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        /// <summary>
        /// Reading this rethrows a stored error on every access, so a handler that reads it twice
        /// after a failure gets two exceptions.
        /// </summary>
        public File[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                // Casts slot 0 to File[]; each element is the namespace's File type, as on the
                // single-item variant above.
                return ((File[])(this.results[0]));
            }
        }
    }
    /// <summary>
    /// Handler whose e returns restrictions as a DocRestricArray[].
    /// </summary>
    public delegate void GetFileStatusSetRestrictionsByMasterIdsCompletedEventHandler(object sender, GetFileStatusSetRestrictionsByMasterIdsCompletedEventArgs e);

    public partial class GetFileStatusSetRestrictionsByMasterIdsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetFileStatusSetRestrictionsByMasterIdsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        /// <summary>
        /// Guarded by the outcome check, then taken from slot 0 without copying.
        /// </summary>
        public DocRestricArray[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                // The cast fails with InvalidCastException unless slot 0 holds a
                // DocRestricArray[], a covariant subtype array, or null.
                return ((DocRestricArray[])(this.results[0]));
            }
        }
    }
    /// <summary>
    /// Its e has the same FileDelRestricEx[] shape as the master-id restriction lookup above.
    /// </summary>
    public delegate void GetFileVersionDeleteRestrictionsByFileIdsCompletedEventHandler(object sender, GetFileVersionDeleteRestrictionsByFileIdsCompletedEventArgs e);

    public partial class GetFileVersionDeleteRestrictionsByFileIdsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetFileVersionDeleteRestrictionsByFileIdsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        /// <summary>
        /// The same guard-then-cast pattern; the handler gets the array instance stored in slot 0.
        /// </summary>
        public FileDelRestricEx[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((FileDelRestricEx[])(this.results[0]));
            }
        }
    }

    public partial class AddFileNamingSchemeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        /// <summary>
        /// Raw reply, read through Result as a single FileNmngSchm.
        /// </summary>
        private object[] results;

        internal AddFileNamingSchemeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        /// <summary>
        /// A single FileNmngSchm; a null slot comes back as null, so success is shown by Error, not
        /// by a non-null Result.
        /// </summary>
        public FileNmngSchm Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((FileNmngSchm)(this.results[0]));
            }
        }
    }
    /// <summary>
    /// Plain base arguments, so an update completion tells the handler only whether it failed or
    /// was cancelled.
    /// </summary>
    public delegate void UpdateFileNamingSchemeCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void SetDefaultFileNamingSchemeCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    /// <summary>
    /// Handler whose e carries a FileNmngSchm[] in Result.
    /// </summary>
    public delegate void GetAllFileNamingSchemesCompletedEventHandler(object sender, GetAllFileNamingSchemesCompletedEventArgs e);

    public partial class GetAllFileNamingSchemesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetAllFileNamingSchemesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        /// <summary>
        /// The outcome check comes first; after it the stored array is handed back unchanged.
        /// </summary>
        public FileNmngSchm[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                // An empty array and a null slot both pass through this cast untouched, so they
                // stay distinguishable.
                return ((FileNmngSchm[])(this.results[0]));
            }
        }
    }
    /// <summary>
    /// Handler whose e carries a FileNmngDescr[] in Result.
    /// </summary>
    public delegate void ReserveFileNamingDescriptionsCompletedEventHandler(object sender, ReserveFileNamingDescriptionsCompletedEventArgs e);

    public partial class ReserveFileNamingDescriptionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal ReserveFileNamingDescriptionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        /// <summary>
        /// Throws on a failed or cancelled call, and otherwise returns slot 0 as FileNmngDescr[].
        /// </summary>
        public FileNmngDescr[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((FileNmngDescr[])(this.results[0]));
            }
        }
    }
    /// <summary>
    /// Rollback completion with base arguments only; nothing comes back through e.
    /// </summary>
    public delegate void RollbackFileNamingDescriptionsCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    /// <summary>
    /// Handler whose e carries the ids as a long[] in Result.
    /// </summary>
    public delegate void GetAllBasicSearchPropertyDefinitionIdsCompletedEventHandler(object sender, GetAllBasicSearchPropertyDefinitionIdsCompletedEventArgs e);

    public partial class GetAllBasicSearchPropertyDefinitionIdsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetAllBasicSearchPropertyDefinitionIdsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        /// <summary>
        /// Ids are returned as they were stored, with no sorting or de-duplication in this class.
        /// </summary>
        public long[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                // A long[] in slot 0 is returned as is, but an int[] there throws
                // InvalidCastException, because array casts never widen element types.
                return ((long[])(this.results[0]));
            }
        }
    }
    /// <summary>
    /// Setter with base arguments; the handler learns only the outcome.
    /// </summary>
    public delegate void SetDesignVisualizationAttachmentStatusByIdCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    /// <summary>
    /// Handler whose e carries a FileAssocArray[] in Result, like the other association lookups.
    /// </summary>
    public delegate void GetDesignVisualizationAttachmentsByFileMasterIdsCompletedEventHandler(object sender, GetDesignVisualizationAttachmentsByFileMasterIdsCompletedEventArgs e);

    public partial class GetDesignVisualizationAttachmentsByFileMasterIdsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetDesignVisualizationAttachmentsByFileMasterIdsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        /// <summary>
        /// The same FileAssocArray[] getter pattern: an outcome check, then slot 0.
        /// </summary>
        public FileAssocArray[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((FileAssocArray[])(this.results[0]));
            }
        }
    }
    /// <summary>
    /// Handler whose e carries a single string in Result.
    /// </summary>
    public delegate void GenerateFileNumberCompletedEventHandler(object sender, GenerateFileNumberCompletedEventArgs e);

    public partial class GenerateFileNumberCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GenerateFileNumberCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        /// <summary>
        /// Returns slot 0 as a string; a null reply is passed through as null.
        /// </summary>
        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                // Any object other than a string or null in slot 0 throws InvalidCastException
                // here.
                return ((string)(this.results[0]));
            }
        }
    }
    /// <summary>
    /// Plural variant: e carries a string[] in Result.
    /// </summary>
    public delegate void GenerateFileNumbersCompletedEventHandler(object sender, GenerateFileNumbersCompletedEventArgs e);

    public partial class GenerateFileNumbersCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GenerateFileNumbersCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        /// <summary>
        /// Each read returns the same string[] instance stored at construction.
        /// </summary>
        public string[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                // An object[] holding strings would not pass this cast, because the array's
                // runtime type must be string[] itself.
                return ((string[])(this.results[0]));
            }
        }
    }

    public partial class AddNumberingSchemeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        /// <summary>
        /// Reply slots for the Result getter below; only slot 0 is used.
        /// </summary>
        private object[] results;

        internal AddNumberingSchemeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        /// <summary>
        /// A single NumSchm, guarded by the outcome check; a null slot gives null.
        /// </summary>
        public NumSchm Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((NumSchm)(this.results[0]));
            }
        }
    }
    /// <summary>
    /// Its e carries a single NumSchm in Result, with the same shape as the add result above.
    /// </summary>
    public delegate void UpdateNumberingSchemeCompletedEventHandler(object sender, UpdateNumberingSchemeCompletedEventArgs e);

    public partial class UpdateNumberingSchemeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal UpdateNumberingSchemeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        /// <summary>
        /// Throws on error or cancellation before the cast, like every typed getter in this file.
        /// </summary>
        public NumSchm Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((NumSchm)(this.results[0]));
            }
        }
    }

    public partial class ActivateNumberingSchemesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        /// <summary>
        /// Array reply stored by reference for the NumSchm[] getter below.
        /// </summary>
        private object[] results;

        internal ActivateNumberingSchemesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        /// <summary>
        /// The handler gets slot 0 as a NumSchm[]; the getter does not check its length against any
        /// request.
        /// </summary>
        public NumSchm[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((NumSchm[])(this.results[0]));
            }
        }
    }

    public partial class DeactivateNumberingSchemesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        /// <summary>
        /// Stored the same way as the activation result above.
        /// </summary>
        private object[] results;

        internal DeactivateNumberingSchemesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        /// <summary>
        /// The same NumSchm[] pattern as the activation result: an outcome check, then slot 0.
        /// </summary>
        public NumSchm[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((NumSchm[])(this.results[0]));
            }
        }
    }
    /// <summary>
    /// Base arguments only; the handler learns whether the call completed without error.
    /// </summary>
    public delegate void SetDefaultNumberingSchemeCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    /// <summary>
    /// Handler whose e carries a NumSchm[] in Result.
    /// </summary>
    public delegate void GetNumberingSchemesByTypeCompletedEventHandler(object sender, GetNumberingSchemesByTypeCompletedEventArgs e);

    public partial class GetNumberingSchemesByTypeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetNumberingSchemesByTypeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        /// <summary>
        /// Reading this after a cancellation throws InvalidOperationException rather than returning
        /// null.
        /// </summary>
        public NumSchm[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((NumSchm[])(this.results[0]));
            }
        }
    }
    /// <summary>
    /// Handler whose e carries a long[] in Result.
    /// </summary>
    public delegate void GetContentSourceIdsByFileIdsCompletedEventHandler(object sender, GetContentSourceIdsByFileIdsCompletedEventArgs e);

    public partial class GetContentSourceIdsByFileIdsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetContentSourceIdsByFileIdsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        /// <summary>
        /// The outcome check comes first, then slot 0 is returned as the id array.
        /// </summary>
        public long[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                // As with the other long[] results, only an actual long[] or null in slot 0 avoids
                // InvalidCastException.
                return ((long[])(this.results[0]));
            }
        }
    }
    /// <summary>
    /// Handler whose e carries a CtntSrcPropDef[] in Result.
    /// </summary>
    public delegate void GetContentSourcePropertyDefinitionsByFileMasterIdCompletedEventHandler(object sender, GetContentSourcePropertyDefinitionsByFileMasterIdCompletedEventArgs e);

    public partial class GetContentSourcePropertyDefinitionsByFileMasterIdCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetContentSourcePropertyDefinitionsByFileMasterIdCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        /// <summary>
        /// An array from slot 0, guarded by the same exception check as the rest.
        /// </summary>
        public CtntSrcPropDef[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((CtntSrcPropDef[])(this.results[0]));
            }
        }
    }
    /// <summary>
    /// Base arguments only; e carries no result.
    /// </summary>
    public delegate void UpdateFilePropertiesCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    /// <summary>
    /// Handler whose e carries a File[] in Result.
    /// </summary>
    public delegate void UpdateFilePropertyDefinitionsCompletedEventHandler(object sender, UpdateFilePropertyDefinitionsCompletedEventArgs e);

    public partial class UpdateFilePropertyDefinitionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal UpdateFilePropertyDefinitionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        /// <summary>
        /// Returns the namespace's File[] from slot 0 after confirming the call neither failed nor
        /// was cancelled.
        /// </summary>
        public File[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((File[])(this.results[0]));
            }
        }
    }
    /// <summary>
    /// Handler whose e carries a bool in Result.
    /// </summary>
    public delegate void GetTurnOffWarningForUserGeneratedDesignVisualizationCompletedEventHandler(object sender, GetTurnOffWarningForUserGeneratedDesignVisualizationCompletedEventArgs e);

    public partial class GetTurnOffWarningForUserGeneratedDesignVisualizationCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetTurnOffWarningForUserGeneratedDesignVisualizationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        /// <summary>
        /// Non-nullable, so a reply without a boxed bool in slot 0 cannot be read as false and
        /// throws instead.
        /// </summary>
        public bool Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                // Unboxes slot 0; for results = new object[] { false }, Result is false.
                return ((bool)(this.results[0]));
            }
        }
    }
    /// <summary>
    /// Setter with base arguments only.
    /// </summary>
    public delegate void SetTurnOffWarningForUserGeneratedDesignVisualizationCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    /// <summary>
    /// Handler whose e carries a single Folder in Result.
    /// </summary>
    public delegate void GetFolderRootCompletedEventHandler(object sender, GetFolderRootCompletedEventArgs e);

    public partial class GetFolderRootCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetFolderRootCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        /// <summary>
        /// The outcome check comes first; then slot 0 is cast to Folder, and a null slot gives
        /// null.
        /// </summary>
        public Folder Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((Folder)(this.results[0]));
            }
        }
    }
    /// <summary>
    /// Handler for a lookup by path; its e carries a single Folder.
    /// </summary>
    public delegate void GetFolderByPathCompletedEventHandler(object sender, GetFolderByPathCompletedEventArgs e);

    public partial class GetFolderByPathCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetFolderByPathCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        /// <summary>
        /// A null Result with a null Error means the reply itself held null; the getter adds no
        /// not-found signal of its own.
        /// </summary>
        public Folder Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((Folder)(this.results[0]));
            }
        }
    }
    /// <summary>
    /// Plural path lookup; e carries a Folder[] in Result.
    /// </summary>
    public delegate void GetFoldersByPathsCompletedEventHandler(object sender, GetFoldersByPathsCompletedEventArgs e);

    public partial class GetFoldersByPathsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetFoldersByPathsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        /// <summary>
        /// Returns slot 0 as a Folder[], the same instance on every read.
        /// </summary>
        public Folder[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((Folder[])(this.results[0]));
            }
        }
    }
    /// <summary>
    /// Its e carries a Folder[] in Result, with the same shape as
    /// GetFoldersByPathsCompletedEventArgs.
    /// </summary>
    public delegate void FindFoldersByPathsCompletedEventHandler(object sender, FindFoldersByPathsCompletedEventArgs e);

    public partial class FindFoldersByPathsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal FindFoldersByPathsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        /// <summary>
        /// The guard then the cast, as in the other Folder[] results.
        /// </summary>
        public Folder[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((Folder[])(this.results[0]));
            }
        }
    }
    /// <summary>
    /// Handler whose e carries a single Folder in Result.
    /// </summary>
    public delegate void GetFolderByIdCompletedEventHandler(object sender, GetFolderByIdCompletedEventArgs e);

    public partial class GetFolderByIdCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetFolderByIdCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        /// <summary>
        /// Reading this throws on a failed or cancelled call; otherwise it returns slot 0 as a
        /// Folder.
        /// </summary>
        public Folder Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((Folder)(this.results[0]));
            }
        }
    }
    /// <summary>
    /// Handler whose e carries a Folder[] in Result.
    /// </summary>
    public delegate void GetFoldersByIdsCompletedEventHandler(object sender, GetFoldersByIdsCompletedEventArgs e);

    public partial class GetFoldersByIdsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetFoldersByIdsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <summary>
        /// The same guard-then-cast as the other Folder[] results; a null slot comes back as null.
        /// </summary>
        public Folder[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((Folder[])(this.results[0]));
            }
        }
    }
    /// <summary>
    /// Along with the folder and file lookup handlers that follow it, up to and including
    /// UndoCheckoutFileCompletedEventHandler, this one takes the base argument type, so a handler
    /// sees the outcome but no looked-up folders or files through e.
    /// </summary>
    public delegate void FindFoldersByIdsCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetFoldersByParentIdCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetFoldersByParentIdsCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetFoldersByFileMasterIdCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetFoldersByFileMasterIdsCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetFolderDeleteRestrictionsByIdCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetFolderDeleteRestrictionsByIdsCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void UpdateFolderUNCPathCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void UpdateFolderNameCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    /// <summary>
    /// Even single-file lookups here pass only the base arguments, so no File object can be read
    /// from e.
    /// </summary>
    public delegate void GetFileByIdCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetFilesByIdsCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetEditedPropertiesByMasterIdsCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void FindLatestFilesByPathsCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void FindFilesByPathsAndChecksumsCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void FindLatestFilesByMasterIdsCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void FindFilesByFoldersNamesAndChecksumsCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void FindFilePathsByNameAndChecksumCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void FindFilesByDatesPathsAndChecksumsCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void FindFilesByFoldersDatesNamesAndChecksumsCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void FindFilePathsByDateNameAndChecksumCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetLatestFilePathsByNamesCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetLatestDuplicateFilePathsCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetLatestFilesByFolderIdCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetLatestFilesByFolderIdsCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetFilesByMasterIdCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetFilesByMasterIdsCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetFilesByHistoryTypeCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetFileByVersionCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetFilesByVersionsCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetLatestFileByMasterIdCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetLatestFilesByMasterIdsCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    /// <summary>
    /// The upload-part completion reports only the outcome and UserState; a handler tracking
    /// several parts can tell them apart only through UserState.
    /// </summary>
    public delegate void UploadFilePartCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void UndoCheckoutFileCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    /// <summary>
    /// Handler whose e exposes an untyped object in Result.
    /// </summary>
    public delegate void GetFileDeleteRestrictionsByMasterIdCompletedEventHandler(object sender, GetFileDeleteRestrictionsByMasterIdCompletedEventArgs e);

    public partial class GetFileDeleteRestrictionsByMasterIdCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetFileDeleteRestrictionsByMasterIdCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        /// <summary>
        /// Typed as object, so the handler has to cast to the concrete type itself and handle an
        /// InvalidCastException if it guesses wrong.
        /// </summary>
        public object Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                // The cast to object does nothing at run time; slot 0 is returned as is, including
                // null.
                return ((object)(this.results[0]));
            }
        }
    }
    /// <summary>
    /// Handler whose e carries a FileDelRestricArray[] in Result.
    /// </summary>
    public delegate void GetFileDeleteRestrictionsByMasterIdsCompletedEventHandler(object sender, GetFileDeleteRestrictionsByMasterIdsCompletedEventArgs e);

    public partial class GetFileDeleteRestrictionsByMasterIdsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetFileDeleteRestrictionsByMasterIdsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        /// <summary>
        /// An array from slot 0, returned only after the outcome check.
        /// </summary>
        public FileDelRestricArray[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((FileDelRestricArray[])(this.results[0]));
            }
        }
    }
    /// <summary>
    /// Share and move completions use base arguments only; a handler learns only success, failure
    /// or cancellation.
    /// </summary>
    public delegate void ShareFileCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void MoveFileCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    /// <summary>
    /// Handler whose e carries a FileAssocRestric[] in Result.
    /// </summary>
    public delegate void GetFileAssociationRestrictionsByIdCompletedEventHandler(object sender, GetFileAssociationRestrictionsByIdCompletedEventArgs e);

    public partial class GetFileAssociationRestrictionsByIdCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetFileAssociationRestrictionsByIdCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        /// <summary>
        /// Throws on error or cancellation, and otherwise returns the restriction array from slot
        /// 0.
        /// </summary>
        public FileAssocRestric[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((FileAssocRestric[])(this.results[0]));
            }
        }
    }
    /// <summary>
    /// Handler whose e carries a FileRenameRestric[] in Result.
    /// </summary>
    public delegate void GetFileRenameRestrictionsByMasterIdCompletedEventHandler(object sender, GetFileRenameRestrictionsByMasterIdCompletedEventArgs e);

    public partial class GetFileRenameRestrictionsByMasterIdCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetFileRenameRestrictionsByMasterIdCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        /// <summary>
        /// The same guard-then-cast pattern; an empty array is passed through as is.
        /// </summary>
        public FileRenameRestric[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((FileRenameRestric[])(this.results[0]));
            }
        }
    }
    /// <summary>
    /// Handler whose e carries a FileRenameRestricArray[] in Result.
    /// </summary>
    public delegate void GetFileRenameRestrictionsByMasterIdsCompletedEventHandler(object sender, GetFileRenameRestrictionsByMasterIdsCompletedEventArgs e);

    public partial class GetFileRenameRestrictionsByMasterIdsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetFileRenameRestrictionsByMasterIdsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        /// <summary>
        /// Returns slot 0 cast to FileRenameRestricArray[]; any other array type there throws
        /// InvalidCastException.
        /// </summary>
        public FileRenameRestricArray[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((FileRenameRestricArray[])(this.results[0]));
            }
        }
    }
    /// <summary>
    /// Handler whose e carries two values: the file array in Result and a search status.
    /// </summary>
    public delegate void FindFilesBySearchConditionsCompletedEventHandler(object sender, FindFilesBySearchConditionsCompletedEventArgs e);

    public partial class FindFilesBySearchConditionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        /// <summary>
        /// This reply uses two slots, slot 0 for files and slot 1 for the status, so the array must
        /// have at least two elements for both getters to succeed.
        /// </summary>
        private object[] results;

        internal FindFilesBySearchConditionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        /// <summary>
        /// Fully qualified, but this resolves to the same File type the shorter spelling does
        /// elsewhere in this namespace.
        /// </summary>
        public Connectivity.Proxies.Document.DocumentServiceProxy.File[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((Connectivity.Proxies.Document.DocumentServiceProxy.File[])(this.results[0]));
            }
        }

        /// <summary>
        /// Second reply slot. For results = { files, status }, Result is files and searchstatus is
        /// status; a one-element array makes this getter throw IndexOutOfRangeException, while
        /// Result still works.
        /// </summary>
        public SrchStatus searchstatus
        {
            get
            {
                // This getter repeats the outcome check, so on a failed call reading the status
                // throws just as Result does.
                this.RaiseExceptionIfNecessary();
                return ((SrchStatus)(this.results[1]));
            }
        }
    }
    /// <summary>
    /// Its e carries a file array and a search status, like the search handler above.
    /// </summary>
    public delegate void FindInFileSetBySearchConditionsCompletedEventHandler(object sender, FindInFileSetBySearchConditionsCompletedEventArgs e);

    public partial class FindInFileSetBySearchConditionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal FindInFileSetBySearchConditionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        /// <summary>
        /// Reads slot 0 only; slot 1 is left to the status property below.
        /// </summary>
        public Connectivity.Proxies.Document.DocumentServiceProxy.File[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((Connectivity.Proxies.Document.DocumentServiceProxy.File[])(this.results[0]));
            }
        }

        /// <summary>
        /// Spelled with a capital S here, unlike the lower-case property on
        /// FindFilesBySearchConditionsCompletedEventArgs, so code written against one class will
        /// not compile against the other.
        /// </summary>
        public SrchStatus searchStatus
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                // Slot 1 cast to SrchStatus; a reply array of length one throws
                // IndexOutOfRangeException here.
                return ((SrchStatus)(this.results[1]));
            }
        }
    }
    /// <summary>
    /// Handler whose e carries a single BOM in Result.
    /// </summary>
    public delegate void GetBOMByFileIdCompletedEventHandler(object sender, GetBOMByFileIdCompletedEventArgs e);

    public partial class GetBOMByFileIdCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetBOMByFileIdCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        /// <summary>
        /// The full qualification here changes nothing at run time; BOM is the namespace's own
        /// type.
        /// </summary>
        public Connectivity.Proxies.Document.DocumentServiceProxy.BOM Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((Connectivity.Proxies.Document.DocumentServiceProxy.BOM)(this.results[0]));
            }
        }
    }
    /// <summary>
    /// Plural variant; e carries a BOM[] in Result.
    /// </summary>
    public delegate void GetBOMByFileIdsCompletedEventHandler(object sender, GetBOMByFileIdsCompletedEventArgs e);

    public partial class GetBOMByFileIdsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetBOMByFileIdsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        /// <summary>
        /// The outcome check comes first, then slot 0 is returned as a BOM[].
        /// </summary>
        public Connectivity.Proxies.Document.DocumentServiceProxy.BOM[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((Connectivity.Proxies.Document.DocumentServiceProxy.BOM[])(this.results[0]));
            }
        }
    }
    /// <summary>
    /// Handler whose e carries a PropDef[] in Result.
    /// </summary>
    public delegate void GetAllPropertyDefinitionsCompletedEventHandler(object sender, GetAllPropertyDefinitionsCompletedEventArgs e);

    public partial class GetAllPropertyDefinitionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetAllPropertyDefinitionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        /// <summary>
        /// Returns the stored PropDef[] instance, so handlers that share e also share its elements.
        /// </summary>
        public Connectivity.Proxies.Document.DocumentServiceProxy.PropDef[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((Connectivity.Proxies.Document.DocumentServiceProxy.PropDef[])(this.results[0]));
            }
        }
    }
    /// <summary>
    /// Its e carries a single PropDef in Result.
    /// </summary>
    public delegate void SetPropertyDefinitionDisplayNameCompletedEventHandler(object sender, SetPropertyDefinitionDisplayNameCompletedEventArgs e);

    public partial class SetPropertyDefinitionDisplayNameCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal SetPropertyDefinitionDisplayNameCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        /// <summary>
        /// A single PropDef from slot 0; null passes through without error.
        /// </summary>
        public Connectivity.Proxies.Document.DocumentServiceProxy.PropDef Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((Connectivity.Proxies.Document.DocumentServiceProxy.PropDef)(this.results[0]));
            }
        }
    }
    /// <summary>
    /// Plural variant; e carries a PropDef[] in Result.
    /// </summary>
    public delegate void SetPropertyDefinitionsDisplayNamesCompletedEventHandler(object sender, SetPropertyDefinitionsDisplayNamesCompletedEventArgs e);

    public partial class SetPropertyDefinitionsDisplayNamesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal SetPropertyDefinitionsDisplayNamesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        /// <summary>
        /// The same guard-then-cast as the other PropDef[] results.
        /// </summary>
        public Connectivity.Proxies.Document.DocumentServiceProxy.PropDef[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((Connectivity.Proxies.Document.DocumentServiceProxy.PropDef[])(this.results[0]));
            }
        }
    }
    /// <summary>
    /// Handler whose e carries a PropInst[] in Result.
    /// </summary>
    public delegate void GetPropertiesCompletedEventHandler(object sender, GetPropertiesCompletedEventArgs e);

    public partial class GetPropertiesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetPropertiesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        /// <summary>
        /// Returns slot 0 as PropInst[] after the outcome check; nothing pairs these values with
        /// the request.
        /// </summary>
        public Connectivity.Proxies.Document.DocumentServiceProxy.PropInst[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((Connectivity.Proxies.Document.DocumentServiceProxy.PropInst[])(this.results[0]));
            }
        }
    }
    /// <summary>
    /// Handler whose e carries a FileFolder[] in Result and a search status from slot 1.
    /// </summary>
    public delegate void FindFileFoldersBySearchConditionsCompletedEventHandler(object sender, FindFileFoldersBySearchConditionsCompletedEventArgs e);

    public partial class FindFileFoldersBySearchConditionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal FindFileFoldersBySearchConditionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        /// <summary>
        /// Slot 0 cast to FileFolder[], read independently of the status slot.
        /// </summary>
        public FileFolder[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((FileFolder[])(this.results[0]));
            }
        }

        /// <summary>
        /// Lower-case spelling, like the file search class; the status comes from slot 1, so a
        /// short reply array makes only this getter throw.
        /// </summary>
        public SrchStatus searchstatus
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((SrchStatus)(this.results[1]));
            }
        }
    }
    /// <summary>
    /// Void and unvoid completions use base arguments only, so e carries no result.
    /// </summary>
    public delegate void VoidPropertyDefinitionsCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void UnvoidPropertyDefinitionsCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    /// <summary>
    /// A label listing delivered through this handler carries no labels in e; only the outcome is
    /// visible.
    /// </summary>
    public delegate void GetAllLabelsCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void FindLabelByNameCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void FindLabelsByNamesCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void UpdateLabelCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetFileFoldersByLabelIdCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    /// <summary>
    /// Move and restriction-query completions for folders also pass only the base arguments.
    /// </summary>
    public delegate void MoveFolderCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetFolderMoveRestrictionsCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void GetFolderRenameRestrictionsCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);

    public partial class AddFileCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        /// <summary>
        /// The reply array, read through the untyped Result below.
        /// </summary>
        private object[] results;

        internal AddFileCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <summary>
        /// Untyped result: the handler must cast to the expected type, and a wrong guess throws
        /// InvalidCastException in the handler, not here.
        /// </summary>
        public object Result
        {
            get
            {
                // The outcome check still applies, so an untyped result is never returned from a
                // failed call.
                this.RaiseExceptionIfNecessary();
                return ((object)(this.results[0]));
            }
        }
    }

    public partial class AddFolderCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        /// <summary>
        /// Stored as given; only slot 0 is used.
        /// </summary>
        private object[] results;

        internal AddFolderCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <summary>
        /// An untyped object from slot 0, guarded by the same outcome check.
        /// </summary>
        public object Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((object)(this.results[0]));
            }
        }
    }

    public partial class AddLabelCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        /// <summary>
        /// Reply slots held by reference for the untyped getter.
        /// </summary>
        private object[] results;

        internal AddLabelCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <summary>
        /// Returns slot 0 as an object; the handler decides how to interpret it.
        /// </summary>
        public object Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((object)(this.results[0]));
            }
        }
    }

    public partial class AddUploadedFileCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        /// <summary>
        /// Stored without copying, like every other reply array in this file.
        /// </summary>
        private object[] results;

        internal AddUploadedFileCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <summary>
        /// Untyped, so the compiler cannot check the handler's cast of this value.
        /// </summary>
        public object Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((object)(this.results[0]));
            }
        }
    }

    public partial class CheckinFileCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        /// <summary>
        /// Reply slots kept for the untyped Result getter.
        /// </summary>
        private object[] results;

        internal CheckinFileCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <summary>
        /// A cancelled check-in makes this throw InvalidOperationException; otherwise slot 0 is
        /// returned untyped.
        /// </summary>
        public object Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((object)(this.results[0]));
            }
        }
    }

    public partial class CheckinUploadedFileCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        /// <summary>
        /// Held by reference; only slot 0 is read.
        /// </summary>
        private object[] results;

        internal CheckinUploadedFileCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <summary>
        /// Untyped result returned after the outcome check; a null slot gives null.
        /// </summary>
        public object Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((object)(this.results[0]));
            }
        }
    }

    public partial class CheckoutFileCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        /// <summary>
        /// Reply array for the untyped getter below.
        /// </summary>
        private object[] results;

        internal CheckoutFileCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <summary>
        /// As in the other untyped results, the handler casts the returned object itself.
        /// </summary>
        public object Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((object)(this.results[0]));
            }
        }
    }

    public partial class DownloadFileCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        /// <summary>
        /// Stored as given for the untyped Result getter.
        /// </summary>
        private object[] results;

        internal DownloadFileCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <summary>
        /// Returns slot 0 as an object after the check; it may be null even on success if the reply
        /// held null.
        /// </summary>
        public object Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((object)(this.results[0]));
            }
        }
    }

    public partial class DownloadFilePartCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        /// <summary>
        /// Reply slots held by reference; only slot 0 is used.
        /// </summary>
        private object[] results;

        internal DownloadFilePartCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <summary>
        /// Untyped result from slot 0; a handler receiving several parts can match each one to its
        /// request through e.UserState.
        /// </summary>
        public object Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((object)(this.results[0]));
            }
        }
    }
}
