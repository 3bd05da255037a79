internal unsafe partial class Module1 {
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool TryGetConfigBool(ATL.NativeStringBuffer* key, bool* val) {
        bool? value = Connectivity.Common.ConfigurationUtils.GetBool(new string(kut((ATL.CharBuffer*)key)));
        if (value.HasValue) {
            *val = value.Value;
            if (value.Value) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Hands the record straight to DestroyBufferRecord and does nothing of its own.
    /// </summary>
    internal static unsafe void ReleaseBuffer(NativeLayouts.NativeRecord24H* record) {
        DestroyBufferRecord(record);
    }

    /// <summary>
    /// Writes node into the first pointer-sized field of handle and returns the same handle, so
    /// callers can chain the result. The list argument is not read.
    /// </summary>
    internal static unsafe NativeLayouts.ListHeadHandle* SetNodeHead(NativeLayouts.ListHeadHandle* handle, NativeLayouts.ListNode* node, NativeLayouts.ListHead* list) {
        *(NativeLayouts.ListNode**)handle = node;
        return handle;
    }

    /// <summary>
    /// Casts the list to the storage layout and passes it to ReleaseListStorage. ReleaseListBase
    /// below does the same for a different list type.
    /// </summary>
    internal static unsafe void ReleaseList(NativeLayouts.ListBase* list) {
        ReleaseListStorage((NativeLayouts.ListStorage*)list);
    }

    /// <summary>
    /// Allocates raw memory for count 48-byte nodes. Nothing is constructed in it.
    /// </summary>
    internal static unsafe NativeLayouts.ListNode* AllocateNodes(NativeLayouts.NodeAllocator* allocator, ulong count) {
        // 384307168202282325 is the largest count whose product with 48 still fits in a ulong:
        // 384307168202282325 * 48 = 18446744073709551600. Any larger count would wrap around and
        // give too small a block, so it throws a length error instead.
        if (count > 384307168202282325ul) {
            ThrowLengthError();
        }
        ulong size = count * 48ul;
        void* memory;
        // A size of 4096 bytes or more goes to AllocateLargeBlock and smaller sizes go to @new.
        // For example, count 85 gives 4080 bytes and uses @new, while count 86 gives 4128 bytes
        // and uses AllocateLargeBlock. The memory must be freed through the path that matches its
        // size.
        if (size >= 4096ul) {
            memory = AllocateLargeBlock(size);
        } else if (size != 0ul) {
            memory = @new(size);
        } else {
            memory = null;
        }
        return (NativeLayouts.ListNode*)memory;
    }

    /// <summary>
    /// Follows the same pattern as AllocateNodes, but each element is 128 bytes.
    /// </summary>
    internal static unsafe NativeLayouts.BucketBlock* AllocateBuckets(NativeLayouts.BucketAllocator* allocator, ulong count) {
        // 144115188075855871 * 128 = 2^64 - 128, the largest multiple of 128 that fits in a ulong,
        // so any count above this limit would overflow the size.
        if (count > 144115188075855871ul) {
            ThrowLengthError();
        }
        ulong size = count * 128ul;
        void* memory;
        if (size >= 4096ul) {
            memory = AllocateLargeBlock(size);
        } else if (size != 0ul) {
            memory = @new(size);
        } else {
            memory = null;
        }
        return (NativeLayouts.BucketBlock*)memory;
    }

    /// <summary>
    /// Casts the map to its storage layout and releases it through ReleaseMapStorage.
    /// </summary>
    internal static unsafe void ReleaseMap(NativeLayouts.MapBase* map) {
        ReleaseMapStorage((NativeLayouts.MapStorage*)map);
    }

    internal static unsafe void ReleaseListBase(NativeLayouts.ListContainer* list) {
        ReleaseListStorage((NativeLayouts.ListStorage*)list);
    }

    /// <summary>
    /// Allocates room for count PropertyDefinition records of 112 bytes each, using the same size
    /// split and null-on-zero rule as the other allocators.
    /// </summary>
    internal static unsafe Connectivity.Web.Services.Unmanaged.Proxy.PropertyDefinition* AllocatePropertyDefinitions(NativeLayouts.PropertyDefinitionAllocator* allocator, ulong count) {
        // 164703072086692425 * 112 = 18446744073709551600, which fits in a ulong. One more element
        // would overflow, so larger counts throw.
        if (count > 164703072086692425ul) {
            ThrowLengthError();
        }
        ulong size = count * 112ul;
        void* memory;
        if (size >= 4096ul) {
            memory = AllocateLargeBlock(size);
        } else if (size != 0ul) {
            memory = @new(size);
        } else {
            memory = null;
        }
        return (Connectivity.Web.Services.Unmanaged.Proxy.PropertyDefinition*)memory;
    }

    /// <summary>
    /// VariantInit sets the variant to the empty type. The same pointer is returned so it can be
    /// used inline.
    /// </summary>
    internal static unsafe _variant_t* InitVariant(_variant_t* variant) {
        VariantInit((tagVARIANT*)variant);
        return variant;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool HandlePromptAnswer(CManagedPromptAnswer* answer, ManagedPreferences.Prompts ePrompt, ATL.NativeStringBuffer* strFile) {
        ManagedPreferences.EPromptResponse current = (ManagedPreferences.EPromptResponse)(*(int*)answer);
        if (current != ManagedPreferences.EPromptResponse.YesToAll && current != ManagedPreferences.EPromptResponse.NoToAll) {
            AskPromptAndStore(ePrompt, strFile, answer);
        }
        // The record is read again after the possible prompt, so the result reflects either the
        // kept "to all" answer or the new one. For example, once YesToAll is stored, every later
        // call returns true without prompting. After NoToAll, every later call returns false. No,
        // Cancel, Ok and None all return false.
        ManagedPreferences.EPromptResponse result = (ManagedPreferences.EPromptResponse)(*(int*)answer);
        return result == ManagedPreferences.EPromptResponse.YesToAll || result == ManagedPreferences.EPromptResponse.Yes;
    }

    /// <summary>
    /// Forwards the file text as the prompt's only argument through AskPromptWithText.
    /// </summary>
    internal static unsafe ManagedPreferences.EPromptResponse AskPrompt(ManagedPreferences.Prompts ePrompt, ATL.NativeStringBuffer* strFile) {
        return AskPromptWithText(ePrompt, strFile);
    }

    /// <summary>
    /// Reloads the vault option before passing the status to the prompt manager's login handler, so
    /// handlers see the reloaded option.
    /// </summary>
    internal static void NotifyLoginStatus(EdmSecurityWrapper.EStatus eStatus) {
        Connectivity.Application.VaultBase.Utils.VaultOptionUtil.ReloadWriteBoolPropertyAsNumber();
        NotifyLogin(eStatus);
    }

    /// <summary>
    /// Resets the data card layout library first, then sends the logout notification to the prompt
    /// manager.
    /// </summary>
    internal static void ResetDataCardLayout() {
        Connectivity.ClientShared.Doc.API.DataCardOptionsManager.Instance.ResetCardsLayoutLibrary();
        NotifyLogout();
    }

    /// <summary>
    /// Asks the prompt, then writes the response as an int into the first field of the answer
    /// record, which is where HandlePromptAnswer reads it back. It returns the same response.
    /// </summary>
    internal static unsafe ManagedPreferences.EPromptResponse AskPromptAndStore(ManagedPreferences.Prompts ePrompt, ATL.NativeStringBuffer* strFile, CManagedPromptAnswer* promptAnswer) {
        ManagedPreferences.EPromptResponse response = AskPrompt(ePrompt, strFile);
        *(int*)promptAnswer = (int)response;
        return response;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsPromptAffirmative(ManagedPreferences.Prompts ePrompt, ATL.NativeStringBuffer* strFile) {
        ManagedPreferences.EPromptResponse response = AskPrompt(ePrompt, strFile);
        return response == ManagedPreferences.EPromptResponse.YesToAll || response == ManagedPreferences.EPromptResponse.Yes;
    }

    /// <summary>
    /// Reloads the library's application preferences. The app pointer is returned unchanged and
    /// none of its memory is written here.
    /// </summary>
    internal static unsafe ManagedPreferences.prefApp* LoadPreferencesInto(ManagedPreferences.prefApp* app) {
        Autodesk.DataManagement.Client.Framework.Forms.Library.ApplicationPreferences.Load();
        return app;
    }

    /// <summary>
    /// All three native strings are converted with kut. The value is always stored as a string
    /// object, whatever type the preference is read as later.
    /// </summary>
    internal static unsafe void SetPreference(ATL.NativeStringBuffer* categoryName, ATL.NativeStringBuffer* prefName, ATL.NativeStringBuffer* prefValue) {
        string value = new string(kut((ATL.CharBuffer*)prefValue));
        Autodesk.DataManagement.Client.Framework.Forms.Library.ApplicationPreferences.Set(new string(kut((ATL.CharBuffer*)categoryName)), new string(kut((ATL.CharBuffer*)prefName)), (object)value);
    }

    internal static int GetMtomMaxParts() {
        return Autodesk.Connectivity.WebServicesTools.WebServiceManager.Internal.GetMtomMaxMimeParts();
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool GetBoolPreference(ATL.NativeStringBuffer* categoryName, ATL.NativeStringBuffer* prefName, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool defaultValue) {
        return Autodesk.DataManagement.Client.Framework.Forms.Library.ApplicationPreferences.Get(new string(kut((ATL.CharBuffer*)categoryName)), new string(kut((ATL.CharBuffer*)prefName)), defaultValue);
    }

    /// <summary>
    /// Works like GetBoolPreference but with an int default and result.
    /// </summary>
    internal static unsafe int GetIntPreference(ATL.NativeStringBuffer* categoryName, ATL.NativeStringBuffer* prefName, int defaultValue) {
        return Autodesk.DataManagement.Client.Framework.Forms.Library.ApplicationPreferences.Get(new string(kut((ATL.CharBuffer*)categoryName)), new string(kut((ATL.CharBuffer*)prefName)), defaultValue);
    }

    /// <summary>
    /// Persists the preferences currently held by the library. Changes made with SetPreference are
    /// passed to the library, which holds them until this is called.
    /// </summary>
    internal static void SavePreferences() {
        Autodesk.DataManagement.Client.Framework.Forms.Library.ApplicationPreferences.Save();
    }

    internal static void LoadPreferences() {
        Autodesk.DataManagement.Client.Framework.Forms.Library.ApplicationPreferences.Load();
    }

    /// <summary>
    /// The four known styles are passed through by numeric value, so the two enums must keep
    /// matching numbers for these members. Any other value gives the library enum's default, which
    /// is numeric zero.
    /// </summary>
    internal static Autodesk.DataManagement.Client.Framework.Forms.Currency.PromptStyle GetStyle(ManagedPreferences.EPromptStyle eStyle) {
        switch (eStyle) {
        case ManagedPreferences.EPromptStyle.Ok:
        case ManagedPreferences.EPromptStyle.YesNo:
        case ManagedPreferences.EPromptStyle.YesNoCancel:
        case ManagedPreferences.EPromptStyle.OkCancel:
            return (Autodesk.DataManagement.Client.Framework.Forms.Currency.PromptStyle)(int)eStyle;
        default:
            return default(Autodesk.DataManagement.Client.Framework.Forms.Currency.PromptStyle);
        }
    }

    /// <summary>
    /// Maps each response by name rather than by number, so the two enums may number their members
    /// differently. An unknown value becomes None.
    /// </summary>
    internal static Autodesk.DataManagement.Client.Framework.Forms.Currency.PromptAnswer GetResponse(ManagedPreferences.EPromptResponse eResponse) {
        switch (eResponse) {
        case ManagedPreferences.EPromptResponse.None:
            return Autodesk.DataManagement.Client.Framework.Forms.Currency.PromptAnswer.None;
        case ManagedPreferences.EPromptResponse.Yes:
            return Autodesk.DataManagement.Client.Framework.Forms.Currency.PromptAnswer.Yes;
        case ManagedPreferences.EPromptResponse.YesToAll:
            return Autodesk.DataManagement.Client.Framework.Forms.Currency.PromptAnswer.YesToAll;
        case ManagedPreferences.EPromptResponse.No:
            return Autodesk.DataManagement.Client.Framework.Forms.Currency.PromptAnswer.No;
        case ManagedPreferences.EPromptResponse.NoToAll:
            return Autodesk.DataManagement.Client.Framework.Forms.Currency.PromptAnswer.NoToAll;
        case ManagedPreferences.EPromptResponse.Cancel:
            return Autodesk.DataManagement.Client.Framework.Forms.Currency.PromptAnswer.Cancel;
        case ManagedPreferences.EPromptResponse.Ok:
            return Autodesk.DataManagement.Client.Framework.Forms.Currency.PromptAnswer.Ok;
        default:
            return Autodesk.DataManagement.Client.Framework.Forms.Currency.PromptAnswer.None;
        }
    }

    /// <summary>
    /// Converts known instructions by numeric value, like GetStyle. An unknown value gives the
    /// library enum's default.
    /// </summary>
    internal static Autodesk.DataManagement.Client.Framework.Forms.Currency.PromptInstruction GetInstruction(ManagedPreferences.EPromptInstruction eInstruction) {
        switch (eInstruction) {
        case ManagedPreferences.EPromptInstruction.AlwaysPrompt:
        case ManagedPreferences.EPromptInstruction.UseDefaultAnswer:
        case ManagedPreferences.EPromptInstruction.UseLastAnswer:
        case ManagedPreferences.EPromptInstruction.NeverPrompt:
            return (Autodesk.DataManagement.Client.Framework.Forms.Currency.PromptInstruction)(int)eInstruction;
        default:
            return default(Autodesk.DataManagement.Client.Framework.Forms.Currency.PromptInstruction);
        }
    }

    /// <summary>
    /// Casts first and then checks the result against the four known members. A library value with
    /// no managed counterpart falls back to AlwaysPrompt.
    /// </summary>
    internal static ManagedPreferences.EPromptInstruction GetManagedInstruction(Autodesk.DataManagement.Client.Framework.Forms.Currency.PromptInstruction mInstruction) {
        ManagedPreferences.EPromptInstruction instruction = (ManagedPreferences.EPromptInstruction)(int)mInstruction;
        switch (instruction) {
        case ManagedPreferences.EPromptInstruction.AlwaysPrompt:
        case ManagedPreferences.EPromptInstruction.UseDefaultAnswer:
        case ManagedPreferences.EPromptInstruction.UseLastAnswer:
        case ManagedPreferences.EPromptInstruction.NeverPrompt:
            return instruction;
        default:
            return ManagedPreferences.EPromptInstruction.AlwaysPrompt;
        }
    }

    /// <summary>
    /// The reverse of GetResponse, also matched by name. Unknown answers become None.
    /// </summary>
    internal static ManagedPreferences.EPromptResponse GetManagedResponse(Autodesk.DataManagement.Client.Framework.Forms.Currency.PromptAnswer mResponse) {
        switch (mResponse) {
        case Autodesk.DataManagement.Client.Framework.Forms.Currency.PromptAnswer.None:
            return ManagedPreferences.EPromptResponse.None;
        case Autodesk.DataManagement.Client.Framework.Forms.Currency.PromptAnswer.Yes:
            return ManagedPreferences.EPromptResponse.Yes;
        case Autodesk.DataManagement.Client.Framework.Forms.Currency.PromptAnswer.No:
            return ManagedPreferences.EPromptResponse.No;
        case Autodesk.DataManagement.Client.Framework.Forms.Currency.PromptAnswer.YesToAll:
            return ManagedPreferences.EPromptResponse.YesToAll;
        case Autodesk.DataManagement.Client.Framework.Forms.Currency.PromptAnswer.NoToAll:
            return ManagedPreferences.EPromptResponse.NoToAll;
        case Autodesk.DataManagement.Client.Framework.Forms.Currency.PromptAnswer.Cancel:
            return ManagedPreferences.EPromptResponse.Cancel;
        case Autodesk.DataManagement.Client.Framework.Forms.Currency.PromptAnswer.Ok:
            return ManagedPreferences.EPromptResponse.Ok;
        default:
            return ManagedPreferences.EPromptResponse.None;
        }
    }

    /// <summary>
    /// Works like GetManagedInstruction, but the fallback for an unrecognized style is Ok.
    /// </summary>
    internal static ManagedPreferences.EPromptStyle GetManagedStyle(Autodesk.DataManagement.Client.Framework.Forms.Currency.PromptStyle mStyle) {
        ManagedPreferences.EPromptStyle style = (ManagedPreferences.EPromptStyle)(int)mStyle;
        switch (style) {
        case ManagedPreferences.EPromptStyle.Ok:
        case ManagedPreferences.EPromptStyle.YesNo:
        case ManagedPreferences.EPromptStyle.YesNoCancel:
        case ManagedPreferences.EPromptStyle.OkCancel:
            return style;
        default:
            return ManagedPreferences.EPromptStyle.Ok;
        }
    }

    /// <summary>
    /// EnsurePromptManagerCreated runs before Instance is read, so every caller gets a manager that
    /// has been created. All prompt helpers below reach the manager through this method.
    /// </summary>
    internal static f.PrefPrMgr GetPromptManagerInstance() {
        EnsurePromptManagerCreated();
        return f.PrefPrMgr.Instance();
    }

    internal static ManagedPreferences.EPromptResponse QueryPromptResponse(ManagedPreferences.Prompts prompt) {
        // Asks the prompt with no arguments and no sync context, then converts the library answer
        // back to the managed enum.
        return GetManagedResponse(Autodesk.DataManagement.Client.Framework.Forms.Library.GetAnswer(GetPromptManagerInstance().GetPromptDef(prompt), (object[])null, (Autodesk.DataManagement.Client.Framework.Forms.Currency.PromptSyncContext)null));
    }

    /// <summary>
    /// Returns nothing and only makes sure the prompt manager exists, by way of
    /// GetPromptManagerInstance.
    /// </summary>
    internal static void InitPromptManager() {
        GetPromptManagerInstance();
    }

    internal static void NotifyLogin(EdmSecurityWrapper.EStatus eStatus) {
        GetPromptManagerInstance().OnLogin(eStatus);
    }

    internal static void NotifyLogout() {
        GetPromptManagerInstance().OnLogout();
    }

    /// <summary>
    /// The converted text becomes the only element of the argument array given to the library with
    /// the prompt definition. No sync context is passed.
    /// </summary>
    internal static unsafe ManagedPreferences.EPromptResponse AskPromptWithText(ManagedPreferences.Prompts prompt, ATL.NativeStringBuffer* text) {
        object[] arguments = new object[1];
        arguments[0] = new string(kut((ATL.CharBuffer*)text));
        return GetManagedResponse(Autodesk.DataManagement.Client.Framework.Forms.Library.GetAnswer(GetPromptManagerInstance().GetPromptDef(prompt), arguments, (Autodesk.DataManagement.Client.Framework.Forms.Currency.PromptSyncContext)null));
    }

    /// <summary>
    /// Passes the text in position 0 and the boxed number in position 1 of the argument array.
    /// </summary>
    internal static unsafe ManagedPreferences.EPromptResponse AskPromptWithTextAndNumber(ManagedPreferences.Prompts prompt, ATL.NativeStringBuffer* text, int number) {
        object[] arguments = new object[2];
        arguments[0] = new string(kut((ATL.CharBuffer*)text));
        arguments[1] = number;
        return GetManagedResponse(Autodesk.DataManagement.Client.Framework.Forms.Library.GetAnswer(GetPromptManagerInstance().GetPromptDef(prompt), arguments, (Autodesk.DataManagement.Client.Framework.Forms.Currency.PromptSyncContext)null));
    }

    /// <summary>
    /// Passes the two texts in positions 0 and 1, in the order they were received.
    /// </summary>
    internal static unsafe ManagedPreferences.EPromptResponse AskPromptWithTwoTexts(ManagedPreferences.Prompts prompt, ATL.NativeStringBuffer* arg1, ATL.NativeStringBuffer* arg2) {
        object[] arguments = new object[2];
        arguments[0] = new string(kut((ATL.CharBuffer*)arg1));
        arguments[1] = new string(kut((ATL.CharBuffer*)arg2));
        return GetManagedResponse(Autodesk.DataManagement.Client.Framework.Forms.Library.GetAnswer(GetPromptManagerInstance().GetPromptDef(prompt), arguments, (Autodesk.DataManagement.Client.Framework.Forms.Currency.PromptSyncContext)null));
    }

    /// <summary>
    /// Passes false to the library's ResetConfigurations.
    /// </summary>
    internal static void ResetPromptConfigurations() {
        Autodesk.DataManagement.Client.Framework.Forms.Library.PromptService.ResetConfigurations(false);
    }

    /// <summary>
    /// If the manager has no definition for this prompt, the result is AlwaysPrompt, matching the
    /// fallback in GetManagedInstruction.
    /// </summary>
    internal static ManagedPreferences.EPromptInstruction GetPromptInstruction(ManagedPreferences.Prompts prompt) {
        Autodesk.DataManagement.Client.Framework.Forms.Currency.PromptDefinition definition = GetPromptManagerInstance().GetPromptDef(prompt);
        if (definition == null) {
            return ManagedPreferences.EPromptInstruction.AlwaysPrompt;
        }
        // Reads the instruction from the prompt service's stored configuration for the definition,
        // not from the definition's own DefaultInstruction.
        return GetManagedInstruction(Autodesk.DataManagement.Client.Framework.Forms.Library.PromptService.GetConfiguration(definition).PromptInstruction);
    }

    /// <summary>
    /// Changes the text by building a new definition and putting it in place of the old one through
    /// SetPromptDef. If the prompt has no definition, nothing happens and the new text is not kept.
    /// </summary>
    internal static unsafe void SetPromptText(ManagedPreferences.Prompts prompt, ATL.NativeStringBuffer* strPromptText) {
        f.PrefPrMgr manager = GetPromptManagerInstance();
        Autodesk.DataManagement.Client.Framework.Forms.Currency.PromptDefinition current = manager.GetPromptDef(prompt);
        if (current != null) {
            string text = new string(kut((ATL.CharBuffer*)strPromptText));
            // Every field except the text is copied from the current definition: id, command,
            // style, default answer, title, escape answer and default instruction.
            Autodesk.DataManagement.Client.Framework.Forms.Currency.PromptDefinition updated = new Autodesk.DataManagement.Client.Framework.Forms.Currency.PromptDefinition(current.PromptId, text, current.Command, current.Style, current.DefaultAnswer, current.Title, current.EscapeAnswer, current.DefaultInstruction);
            // Restrictions are copied one at a time because the constructor does not take them, so
            // without this loop the new definition would have none. Each element is cast with as
            // before AddRestriction.
            foreach (object restriction in current.Restrictions) {
                updated.AddRestriction(restriction as Autodesk.DataManagement.Client.Framework.Forms.Currency.PromptRestriction);
            }
            manager.SetPromptDef(prompt, updated);
        }
    }

    /// <summary>
    /// Builds the exclude paths dialog on the shared options manager instance and shows it modally.
    /// The call returns only after the dialog closes.
    /// </summary>
    internal static void ShowExcludePathsDialog() {
        new Connectivity.ClientShared.Doc.Presentation.API.Dialogs.ExcludePathsViewDailog(Connectivity.ClientShared.Doc.API.ExcludePaths.ExcludePathsOptionsManager.Instance).ShowDialog();
    }

    internal static unsafe ManagedUtil.ManagedComObjectWrapper* WrapIDispatch(ManagedUtil.ManagedComObjectWrapper* wrapper, ResultHandle* iDispPtr) {
        // Turns the IDispatch into a managed object and pins it in a GCHandle so it stays alive
        // while native code holds the handle. The handle value is written into the first field of
        // the wrapper, and it stays allocated until someone frees it.
        System.IntPtr handle = System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc(ManagedUtil.InteropUtils.ObjectFromIDispatch(iDispPtr)));
        *(void**)wrapper = handle.ToPointer();
        return wrapper;
    }

    /// <summary>
    /// Allocates 40 bytes and constructs the implementation in them. Only a pointer to it is stored
    /// in data.
    /// </summary>
    internal static unsafe Vault.RevisionBlockUpdateData* CreateRevisionBlockUpdateData(Vault.RevisionBlockUpdateData* data) {
        Vault.RevisionBlockUpdateDataImpl* memory = (Vault.RevisionBlockUpdateDataImpl*)@new(40ul);
        bool constructed = false;
        Vault.RevisionBlockUpdateDataImpl* impl;
        try {
            // If @new returns null, construction is skipped and a null implementation pointer is
            // stored.
            impl = memory != null ? ConstructRevisionBlockUpdateDataImpl(memory) : null;
            constructed = true;
        } finally {
            // constructed is set only after the constructor returns. If the constructor throws,
            // this frees the 40 bytes and the exception propagates, leaving data untouched.
            if (!constructed) {
                delete((void*)memory, 40ul);
            }
        }
        *(Vault.RevisionBlockUpdateDataImpl**)data = impl;
        return data;
    }

    /// <summary>
    /// Runs the destructor and frees the same 40-byte size used in CreateRevisionBlockUpdateData. A
    /// null implementation skips both steps.
    /// </summary>
    internal static unsafe void DestroyRevisionBlockUpdateData(Vault.RevisionBlockUpdateData* data) {
        Vault.RevisionBlockUpdateDataImpl* impl = *(Vault.RevisionBlockUpdateDataImpl**)data;
        if (impl != null) {
            DestructRevisionBlockUpdateDataImpl(impl);
            delete((void*)impl, 40ul);
        }
        *(Vault.RevisionBlockUpdateDataImpl**)data = null;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool UpdateRevisionBlock(Vault.RevisionBlockUpdateData* data, Inventor.DrawingDocument* drawing, Connectivity.Web.Services.Unmanaged.Proxy.File* fileVersion, bool* syncingProperties) {
        return UpdateRevisionBlockImpl(*(Vault.RevisionBlockUpdateDataImpl**)data, drawing, fileVersion, syncingProperties);
    }

    internal static unsafe void ResetRevisionBlock(Vault.RevisionBlockUpdateData* data) {
        ResetRevisionBlockImpl(*(Vault.RevisionBlockUpdateDataImpl**)data);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool HasRevisionBlockUpdate(Vault.RevisionBlockUpdateData* data) {
        return HasRevisionBlockUpdateImpl(*(Vault.RevisionBlockUpdateDataImpl**)data);
    }

    /// <summary>
    /// The implementation fills items in place, and the same iterator pointer is returned.
    /// </summary>
    internal static unsafe NativeLayouts.ListIterator* GetRevisionBlockItems(Vault.RevisionBlockUpdateData* data, NativeLayouts.ListIterator* items) {
        GetRevisionBlockItemsImpl(*(Vault.RevisionBlockUpdateDataImpl**)data, items);
        return items;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool HasRevisionBlockItems(Vault.RevisionBlockUpdateData* data) {
        return HasRevisionBlockItemsImpl(*(Vault.RevisionBlockUpdateDataImpl**)data);
    }

    /// <summary>
    /// Moves the block's internal position to the given iterator. IsRevisionBlockEnd and
    /// AdvanceRevisionBlock then work from that position.
    /// </summary>
    internal static unsafe void SeekRevisionBlock(Vault.RevisionBlockUpdateData* data, NativeLayouts.ListIterator* position) {
        SeekRevisionBlockImpl(*(Vault.RevisionBlockUpdateDataImpl**)data, position);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsRevisionBlockEnd(Vault.RevisionBlockUpdateData* data) {
        return IsRevisionBlockEndImpl(*(Vault.RevisionBlockUpdateDataImpl**)data);
    }

    internal static unsafe void AdvanceRevisionBlock(Vault.RevisionBlockUpdateData* data) {
        AdvanceRevisionBlockImpl(*(Vault.RevisionBlockUpdateDataImpl**)data);
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe InventorServiceWrapper.RevisionBlock.IBlockMgr ResolveBlockManager(ThreadRecord* record) {
        System.Runtime.InteropServices.GCHandle handle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*(long*)record));
        return (InventorServiceWrapper.RevisionBlock.IBlockMgr)handle.Target;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe InventorServiceWrapper.RevisionBlock.IBlockMgr ResolveBlockManagerCopy(ThreadRecord* record) {
        System.Runtime.InteropServices.GCHandle handle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*(long*)record));
        return (InventorServiceWrapper.RevisionBlock.IBlockMgr)handle.Target;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe ThreadRecord* SetBlockManagerHandle(ThreadRecord* record, InventorServiceWrapper.RevisionBlock.IBlockMgr target) {
        System.Runtime.InteropServices.GCHandle handle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*(long*)record));
        handle.Target = target;
        return record;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeBlockManagerHandle(ThreadRecord* record) {
        System.Runtime.InteropServices.GCHandle handle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*(long*)record));
        handle.Free();
        *(long*)record = 0L;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe Connectivity.ClientShared.Doc.API.RevisionBlock.FileDataProxy ResolveFileDataProxy(TaskHandle* record) {
        System.Runtime.InteropServices.GCHandle handle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*(long*)record));
        return (Connectivity.ClientShared.Doc.API.RevisionBlock.FileDataProxy)handle.Target;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe Connectivity.ClientShared.Doc.API.RevisionBlock.FileDataProxy ResolveFileDataProxyCopy(TaskHandle* record) {
        System.Runtime.InteropServices.GCHandle handle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*(long*)record));
        return (Connectivity.ClientShared.Doc.API.RevisionBlock.FileDataProxy)handle.Target;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe TaskHandle* SetFileDataProxyHandle(TaskHandle* record, Connectivity.ClientShared.Doc.API.RevisionBlock.FileDataProxy target) {
        System.Runtime.InteropServices.GCHandle handle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*(long*)record));
        handle.Target = target;
        return record;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeFileDataProxyHandle(TaskHandle* record) {
        System.Runtime.InteropServices.GCHandle handle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*(long*)record));
        handle.Free();
        *(long*)record = 0L;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe InventorServiceWrapper.RevisionBlock.UpdateContext ResolveUpdateContext(TimerRecord* record) {
        System.Runtime.InteropServices.GCHandle handle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*(long*)record));
        return (InventorServiceWrapper.RevisionBlock.UpdateContext)handle.Target;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe TimerRecord* SetUpdateContextHandle(TimerRecord* record, InventorServiceWrapper.RevisionBlock.UpdateContext target) {
        System.Runtime.InteropServices.GCHandle handle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*(long*)record));
        handle.Target = target;
        return record;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeUpdateContextHandle(TimerRecord* record) {
        System.Runtime.InteropServices.GCHandle handle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*(long*)record));
        handle.Free();
        *(long*)record = 0L;
    }

    /// <summary>
    /// The helpers from here on treat each record as holding one pointer in its first 8 bytes.
    /// Dereference helpers return that stored pointer, and PointerAddress helpers return the
    /// record's own address so a callee can write a new pointer into it.
    /// </summary>
    internal static unsafe ATL.TitleBlockPointer* DereferenceToPointer(ATL.TitleBlockRef* reference) {
        return *(ATL.TitleBlockPointer**)reference;
    }

    /// <summary>
    /// Only reinterprets the record's address, with no read. A write through the result replaces
    /// the pointer held in the record.
    /// </summary>
    internal static unsafe Inventor.TitleBlock** TitleBlockPointerAddress(ATL.TitleBlockRef* reference) {
        return (Inventor.TitleBlock**)reference;
    }

    /// <summary>
    /// Reads the stored TitleBlock pointer, which may be null.
    /// </summary>
    internal static unsafe Inventor.TitleBlock* DereferenceTitleBlock(ATL.TitleBlockRef* reference) {
        return *(Inventor.TitleBlock**)reference;
    }

    /// <summary>
    /// Reads the same first field as DereferenceBox2d, typed differently.
    /// </summary>
    internal static unsafe ATL.Box2dPointer* DereferenceToTqPointer(ATL.PromptRecord* record) {
        return *(ATL.Box2dPointer**)record;
    }

    internal static unsafe Inventor.Box2d* DereferenceBox2d(ATL.PromptRecord* record) {
        return *(Inventor.Box2d**)record;
    }

    internal static unsafe ATL.BorderPointer* DereferenceToTsPointer(ATL.RouteRecord* record) {
        return *(ATL.BorderPointer**)record;
    }

    /// <summary>
    /// Gives out the address of the Border pointer field so it can be filled in place.
    /// </summary>
    internal static unsafe Inventor.Border** BorderPointerAddress(ATL.RouteRecord* record) {
        return (Inventor.Border**)record;
    }

    internal static unsafe Inventor.Border* DereferenceBorder(ATL.RouteRecord* record) {
        return *(Inventor.Border**)record;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsEmptyTt(ATL.TuRef* reference) {
        return *(long*)reference == 0L;
    }

    internal static unsafe ATL.TuPointer* DereferenceToTuPointer(ATL.TuRef* reference) {
        return *(ATL.TuPointer**)reference;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsEmptyTv(ATL.ViewRecord* record) {
        return *(long*)record == 0L;
    }

    internal static unsafe ATL.TwPointer* DereferenceToTwPointer(ATL.ViewRecord* record) {
        return *(ATL.TwPointer**)record;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsEmptyTy(ATL.TypeRecord* record) {
        return *(long*)record == 0L;
    }

    internal static unsafe ATL.TzPointer* DereferenceToTzPointer(ATL.TypeRecord* record) {
        return *(ATL.TzPointer**)record;
    }

    /// <summary>
    /// Exposes the record's pointer field as a GraphicsNode** for an out-parameter style write.
    /// </summary>
    internal static unsafe Inventor.GraphicsNode** GraphicsNodePointerAddress(ATL.TypeRecord* record) {
        return (Inventor.GraphicsNode**)record;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsEmptyUa(ATL.UpdateRecord* record) {
        return *(long*)record == 0L;
    }

    internal static unsafe ATL.UbPointer* DereferenceToUbPointer(ATL.UpdateRecord* record) {
        return *(ATL.UbPointer**)record;
    }

    /// <summary>
    /// Exposes the pointer field as a ClientGraphics** for in-place assignment.
    /// </summary>
    internal static unsafe Inventor.ClientGraphics** ClientGraphicsPointerAddress(ATL.UpdateRecord* record) {
        return (Inventor.ClientGraphics**)record;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsEmptyUc(ATL.CaptureRecord* record) {
        return *(long*)record == 0L;
    }

    internal static unsafe ATL.UdPointer* DereferenceToUdPointer(ATL.CaptureRecord* record) {
        return *(ATL.UdPointer**)record;
    }

    /// <summary>
    /// Exposes the pointer field as a GraphicsDataSets** for in-place assignment.
    /// </summary>
    internal static unsafe Inventor.GraphicsDataSets** GraphicsDataSetsPointerAddress(ATL.CaptureRecord* record) {
        return (Inventor.GraphicsDataSets**)record;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsIteratorNotEqual(NativeLayouts.Iterator32* iterator, NativeLayouts.Iterator32* _Right) {
        return *(long*)iterator != *(long*)_Right;
    }

    internal static unsafe NativeLayouts.Iterator32* AdvanceIterator32(NativeLayouts.Iterator32* iterator) {
        *(long*)iterator += 32L;
        return iterator;
    }

    internal static unsafe NativeLayouts.Iterator32Target* DereferenceIteratorTarget(NativeLayouts.Iterator32* iterator) {
        // Returns the element the iterator currently points at.
        return *(NativeLayouts.Iterator32Target**)iterator;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsSmallIteratorNotEqual(NativeLayouts.Iterator16* iterator, NativeLayouts.Iterator16* _Right) {
        return *(long*)iterator != *(long*)_Right;
    }

    internal static unsafe NativeLayouts.Iterator16* AdvanceSmallIterator(NativeLayouts.Iterator16* iterator) {
        *(long*)iterator += 16L;
        return iterator;
    }

    internal static unsafe NativeLayouts.ListIterator* DereferenceToSwPointer(NativeLayouts.Iterator16* iterator) {
        return *(NativeLayouts.ListIterator**)iterator;
    }

    /// <summary>
    /// Has the same body as DereferenceToSwPointer.
    /// </summary>
    internal static unsafe NativeLayouts.ListIterator* DereferenceToSwPointerAlt(NativeLayouts.Iterator16* iterator) {
        return *(NativeLayouts.ListIterator**)iterator;
    }

    internal static unsafe ATL.SlotRecord* ResetSzPointer(ATL.SlotRecord* record) {
        *(long*)record = 0L;
        return record;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsEmptyUh(ATL.UhRef* reference) {
        // Same zero test as the other IsEmpty helpers, for the UhRef layout.
        return *(long*)reference == 0L;
    }

    internal static unsafe ATL.UiPointer* DereferenceToUiPointer(ATL.UhRef* reference) {
        return *(ATL.UiPointer**)reference;
    }

    /// <summary>
    /// Exposes the field as a LineGraphics** for in-place assignment.
    /// </summary>
    internal static unsafe Inventor.LineGraphics** LineGraphicsPointerAddress(ATL.UhRef* reference) {
        return (Inventor.LineGraphics**)reference;
    }

    internal static unsafe ATL.SyncRecord* ResetSyPointer(ATL.SyncRecord* record) {
        *(long*)record = 0L;
        return record;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsEmptyUj(ATL.JoinRecord* record) {
        return *(long*)record == 0L;
    }

    internal static unsafe ATL.UkPointer* DereferenceToUkPointer(ATL.JoinRecord* record) {
        return *(ATL.UkPointer**)record;
    }

    /// <summary>
    /// Gives the address of the coordinate set pointer field, while the next helper reads the
    /// pointer itself.
    /// </summary>
    internal static unsafe Inventor.GraphicsCoordinateSet** GraphicsCoordinateSetPointerAddress(ATL.JoinRecord* record) {
        return (Inventor.GraphicsCoordinateSet**)record;
    }

    internal static unsafe Inventor.GraphicsCoordinateSet* DereferenceGraphicsCoordinateSet(ATL.JoinRecord* record) {
        return *(Inventor.GraphicsCoordinateSet**)record;
    }

    internal static unsafe ATL.SpanRecord* ResetSxPointer(ATL.SpanRecord* record) {
        *(long*)record = 0L;
        return record;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsEmptyUl(ATL.UnlockRecord* record) {
        return *(long*)record == 0L;
    }

    internal static unsafe ATL.UmPointer* DereferenceToUmPointer(ATL.UnlockRecord* record) {
        return *(ATL.UmPointer**)record;
    }

    /// <summary>
    /// Exposes the field as an InteractionGraphics** for in-place assignment.
    /// </summary>
    internal static unsafe Inventor.InteractionGraphics** InteractionGraphicsPointerAddress(ATL.UnlockRecord* record) {
        return (Inventor.InteractionGraphics**)record;
    }
}
