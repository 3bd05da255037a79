/*
 * Bridges native callers to managed Windows Forms dialogs, a CultureInfo and a GlobalBOM editor.
 * Each native wrapper keeps in its first 8 bytes either a pointer to a native implementation block
 * or the value of a GCHandle. The Create, Free and MillInterop overloads allocate, read, retarget
 * and release those handles, while the constructors allocate implementation blocks with new and
 * delete them if construction throws. The IOPxBOMEditor entry points dereference _This to the
 * control block, read the GlobalBOM handle stored at its start, convert UTF-16 char* arguments
 * with MillString and forward the call. DEBUG is defined so the Debug.Assert in ShowModal stays in
 * the build.
 */
#define DEBUG

using Autodesk.Inventor.Forms.ParameterEditor;
using GBClassLib;
using System;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;

unsafe partial class Module1
{
    /// <summary>
    /// Call native 'extern' function
    /// </summary>
    internal static long SendMessage(HWND__* hWnd, uint Msg, ulong wParam, long lParam)
    {
        return SendMessageW(hWnd, Msg, wParam, lParam);
    }

    // IOPxAddParameterDialog
    internal static IOPxAddParameterDialog* CreateParameterDialog(IOPxAddParameterDialog* pDialog, IIOPxAddParameter* pAdd, IParameterInfo* pAccessor)
    {
        // The 16-byte Impl block is allocated first. If nl throws, constructed stays false and the
        // finally deletes the block before the exception moves on. A null allocation skips
        // construction and stores null.
        IOPxAddParameterDialog.Impl* pImpl = (IOPxAddParameterDialog.Impl*)@new(16ul);
        bool constructed = false;
        IOPxAddParameterDialog.Impl* pResult;
        try
        {
            if (pImpl != null)
            {
                pResult = nl(pImpl, pAdd, pAccessor);
            }
            else
            {
                pResult = null;
            }
            constructed = true;
        }
        finally
        {
            // If there is an exception
            if (!constructed)
            {
                delete(pImpl);
            }
        }
        *(long*)pDialog = (long)pResult;
        // The first 8 bytes of pDialog now hold the Impl pointer, or 0, which ShowModal and
        // GetWindowHandle read back.
        return pDialog;
    }

    // IOPxAddParameterDialog
    internal static long ShowModal(IOPxAddParameterDialog* pDialog)
    {
        // Two lookups: *pDialog gives the Impl, and the GCHandle slot 8 bytes into it gives the
        // dialog. The assert fires in debug builds when the result is not Cancel, and 2 is
        // returned for every result.
        bool flag = ((Form)MillInterop((m*)(*(long*)pDialog + 8L))).ShowDialog() == DialogResult.Cancel;
        Debug.Assert(flag);
        return 2L;
    }

    // IOPxAddParameterDialog
    internal static HWND__* GetWindowHandle(IOPxAddParameterDialog* pDialog)
    {
        // Same two-step lookup. Reading Control.Handle creates the window handle if the form does
        // not have one yet.
        IntPtr ptr = ((Control)MillInterop((m*)(*(long*)pDialog + 8L))).Handle;
        return (HWND__*)ptr.ToPointer();
    }

    internal static void MemberDelete(std.l* pNativeUtil)
    {
        oc(pNativeUtil);
    }

    // IOPxAddParameterDialog
    [SecuritySafeCritical]
    internal static ParameterDefinitionDialog MillInterop(m* pMId)
    {
        // The cast gives null for a null target and throws InvalidCastException for a target that
        // is not a ParameterDefinitionDialog.
        IntPtr intPtr = new IntPtr(*(long*)pMId);
        return (ParameterDefinitionDialog)((GCHandle)intPtr).Target;
    }

    // IOPxAddParameterDialog
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static m* MillInterop(m* pMId, ParameterDefinitionDialog didalog)
    {
        IntPtr intPtr = new IntPtr(*(long*)pMId);
        GCHandle val = (GCHandle)intPtr;
        val.Target = didalog;
        return pMId;
    }

    // Exit
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void FreeMillInterop(m* pMId)
    {
        // The slot is zeroed after Free, as with the other slots, so a second Free on the same
        // slot throws instead of releasing twice.
        IntPtr intPtr = new IntPtr(*(long*)pMId);
        GCHandle val = (GCHandle)intPtr;
        val.Free();
        *(long*)pMId = 0L;
    }

    // Create New
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static m* CreateMillInterop(m* pMId)
    {
        // Every Create overload here uses this pattern: a Normal handle with no target, whose
        // value goes into the slot and whose target the matching setter fills in later.
        IntPtr* newValue = (IntPtr*)(void*)(nint)GCHandle.Alloc(null);
        *(long*)pMId = (long)newValue;
        return pMId;
    }

    // IOPxNativeSink
    [SecuritySafeCritical]
    internal static IOPxAddParameterDialog.Impl.EventSink MillManaged(o* pId)
    {
        IntPtr intPtr = new IntPtr(*(long*)pId);
        return (IOPxAddParameterDialog.Impl.EventSink)((GCHandle)intPtr).Target;
    }

    // IOPxNativeSink
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static o* MillManaged(o* pId, IOPxAddParameterDialog.Impl.EventSink managed)
    {
        IntPtr intPtr = new IntPtr(*(long*)pId);
        GCHandle val = (GCHandle)intPtr;
        val.Target = managed;
        return pId;
    }

    // Exit
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void FreeMillManaged(o* pId)
    {
        IntPtr intPtr = new IntPtr(*(long*)pId);
        GCHandle val = (GCHandle)intPtr;
        val.Free();
        *(long*)pId = 0L;
    }

    // Create New
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static o* CreateMillManaged(o* pId)
    {
        IntPtr* newValue = (IntPtr*)(void*)(nint)GCHandle.Alloc(null);
        *(long*)pId = (long)newValue;
        return pId;
    }

    /// <summary>
    /// 576460752303423487 is ulong.MaxValue / 32 (2^59 - 1), the largest count whose byte size fits
    /// in 64 bits; larger counts call pk before the multiply. Sizes of 4096 bytes or more go to pc,
    /// smaller nonzero sizes go to new, and 0 yields null. For example, 200 elements are 6400 bytes
    /// for pc, and 10 elements are 320 bytes for new.
    /// </summary>
    internal static std.k* AllocateMillArrayBOM(std.p* _This, ulong _Count)
    {
        if (_Count > 576460752303423487uL)
        {
            pk();
        }
        ulong num = _Count * 32;
        void* result = null;
        if (num >= 4096)
        {
            result = pc(num);
        }
        else if (num != 0)
        {
            result = @new(num);
        }

        return (std.k*)result;
    }

    /// <summary>
    /// Destroy and Uninitialized_default_construct have empty bodies here, so calling them changes
    /// no memory.
    /// </summary>
    internal static void Destroy(std.w._Bxty* __unnamed000)
    {
    }

    internal static void Uninitialized_default_construct(std.v* _First)
    {
    }

    /// <summary>
    /// Returns a constant and never reads _Al.
    /// </summary>
    internal static ulong MaxCount(std.k* _Al)
    {
        return 9223372036854775806uL;
    }

    /// <summary>
    /// Same scheme for 2-byte chars, with the limit at ulong.MaxValue / 2. So 2048 chars (4096
    /// bytes) go to pc, while 2047 chars (4094 bytes) go to new.
    /// </summary>
    internal static char* AllocateMillArrayBOM(std.u* _This, ulong _Count)
    {
        if (_Count > 9223372036854775807uL)
        {
            pk();
        }
        ulong num = _Count * 2;
        void* result = null;
        if (num >= 4096)
        {
            result = pc(num);
        }
        else if (num != 0)
        {
            result = @new(num);
        }

        return (char*)result;
    }

    /// <summary>
    /// Nothing is copied; pResult comes back as given.
    /// </summary>
    internal static IOPxIGlobalBOMMessage* Copy(IOPxIGlobalBOMMessage* pResult, IOPxIGlobalBOMMessage* __unnamed000)
    {
        return pResult;
    }

    // IOPxBOMEditor
    internal static IOPxBOMEditor* IOPxBOMEditor_ctor_IOPxBOMEditor(IOPxBOMEditor* _This)
    {
        *(long*)_This = 0L;
        // The slot stays 0, so Dispose on an object built this way does nothing.
        return _This;
    }

    // IOPxBOMEditor:: Change thread's UI culture
    internal static void iopxUI_SetLocale(IOPxBOMEditorControl* _This, int LCID)
    {
        // Only the UI culture changes, not CurrentCulture. If CultureInfo rejects the LCID, the
        // exception is swallowed and the thread keeps its previous UI culture.
        try
        {
            var culture = new System.Globalization.CultureInfo(LCID);

            System.Threading.Thread.CurrentThread.CurrentUICulture = culture;
        }
        catch (Exception)
        {

        }
    }

    // IOPxBOMEditor
    internal static IOPxBOMEditor* IOPxBOMEditor_ctor_IOPxBOMEditor(IOPxBOMEditor* _This, IOPxIGlobalBOMMessage* messageHandler, int langID, double uiScaleFactoryX, double uiScaleFactoryY)
    {
        *(long*)_This = 0L;
        // The slot is zeroed first so it holds null if allocation fails. If pu throws, the 16-byte
        // control block is deleted in the finally.
        IOPxBOMEditorControl* pControl = (IOPxBOMEditorControl*)@new(16ul);
        bool constructed = false;
        IOPxBOMEditorControl* pResult;
        try
        {
            if (pControl != null)
            {
                pResult = pu(pControl, messageHandler, langID, uiScaleFactoryX, uiScaleFactoryY);
            }
            else
            {
                pResult = null;
            }
            constructed = true;
        }
        finally
        {
            // If there is an exception
            if (!constructed)
            {
                delete(pControl);
            }
        }
        *(long*)_This = (long)pResult;
        // *_This is now the control pointer. Dispose reads it, and every forwarding method below
        // reads the GlobalBOM handle stored in the control block's first 8 bytes.
        return _This;
    }

    //
    // IOPxBOMEditor :: Dispose control
    // 
    internal static void Dispose(IOPxBOMEditor* _This)
    {
        // Nothing happens for a null slot. Otherwise pv runs on the control before its memory is
        // released.
        var t = *(IOPxBOMEditorControl**)_This;
        if (t != null)
        {
            pv(t);
            delete(t);
        }
    }

    // IOPxBOMEditor::createView
    internal static int createView(IOPxBOMEditor* _This, char* arg, char* sFontName, float fontSize, int enabled)
    {
        // MillString turns a null char* into null rather than an empty string, so the GlobalBOM
        // methods may receive null for any text argument.
        string viewName = MillString(arg);
        string fontName = MillString(sFontName);
        // *_This is the control block, and its first 8 bytes are the GlobalBOM handle. Every entry
        // point below finds the object the same way and returns its result unchanged.
        return MillInterop((aj*)*(long*)_This).createView(viewName, fontName, fontSize, enabled);
    }

    internal static int enableView(IOPxBOMEditor* _This, int nView, char* viewName, int enabled)
    {
        string szViewName = MillString(viewName);
        return MillInterop((aj*)*(long*)_This).enableView(nView, szViewName, enabled);
    }

    internal static int deleteAllViews(IOPxBOMEditor* _This)
    {
        GlobalBOM gbom = MillInterop((aj*)*(long*)_This);
        // The native call has no text argument, so string.Empty is passed. The same holds for
        // every other entry point below that builds an empty string.
        string arg = string.Empty;
        return gbom.deleteAllViews(arg);
    }

    internal static int launchGlobalBOM(IOPxBOMEditor* _This, char* arg, int modal, long owner)
    {
        string arg2 = MillString(arg);
        // owner round-trips from long to IntPtr to long to IntPtr, so the handle passed on has the
        // same value as owner.
        IntPtr ownerHandle = (IntPtr)MillHandle((IntPtr)owner);
        return MillInterop((aj*)*(long*)_This).launchGlobalBOM(arg2, modal, ownerHandle);
    }

    internal static int addColumn(IOPxBOMEditor* _This, char* prop, char* readOnly, char* caption, char* defaultView, char* type)
    {
        string iName = MillString(prop);
        string readOnly2 = MillString(readOnly);
        string caption2 = MillString(caption);
        string defaultView2 = MillString(defaultView);
        string type2 = MillString(type);
        return MillInterop((aj*)*(long*)_This).addColumn(iName, readOnly2, caption2, defaultView2, type2);
    }

    internal static int insertColumn(IOPxBOMEditor* _This, int viewIndex, char* internalName, char* readOnly, char* caption, char* defaultView, char* type, int columnListPosition, int visiblePosition)
    {
        string internalName2 = MillString(internalName);
        string readOnly2 = MillString(readOnly);
        string caption2 = MillString(caption);
        string defaultView2 = MillString(defaultView);
        string type2 = MillString(type);
        return MillInterop((aj*)*(long*)_This).insertColumn(viewIndex, internalName2, readOnly2, caption2, defaultView2, type2, columnListPosition, visiblePosition);
    }

    internal static int removeColumn(IOPxBOMEditor* _This, int viewIndex, char* internalFieldName)
    {
        string szFieldName = MillString(internalFieldName);
        return MillInterop((aj*)*(long*)_This).removeColumn(viewIndex, szFieldName);
    }

    internal static void terminateGlobalBOM(IOPxBOMEditor* _This)
    {
        GlobalBOM gbom = MillInterop((aj*)*(long*)_This);
        string arg = string.Empty;
        gbom.terminateGlobalBOM(arg);
    }

    internal static void SaveLayoutToXml(IOPxBOMEditor* _This, int viewIndex, char* s)
    {
        string xmlFile = MillString(s);
        MillInterop((aj*)*(long*)_This).SaveLayoutToXml(viewIndex, xmlFile);
    }

    internal static int RestoreLayoutFromXml(IOPxBOMEditor* _This, int viewIndex, char* s)
    {
        string xmlFile = MillString(s);
        return MillInterop((aj*)*(long*)_This).RestoreLayoutFromXml(viewIndex, xmlFile);
    }

    internal static void RestoreFactoryMemberColumns(IOPxBOMEditor* _This, int viewIndex)
    {
        MillInterop((aj*)*(long*)_This).RestoreFactoryMemberColumns(viewIndex);
    }

    /// <summary>
    /// No order between the begin, add and end calls is checked here; each one forwards to
    /// GlobalBOM at once.
    /// </summary>
    internal static int beginView(IOPxBOMEditor* _This, int view)
    {
        return MillInterop((aj*)*(long*)_This).beginView(view);
    }

    internal static int beginItem(IOPxBOMEditor* _This, char* s, char* componentName, char* componentParentName, char* itemOrder, [MarshalAs(UnmanagedType.U1)] bool expandable, [MarshalAs(UnmanagedType.U1)] bool expanded)
    {
        string uniqueId = MillString(s);
        string componentName2 = MillString(componentName);
        string componentParentName2 = MillString(componentParentName);
        string itemOrder2 = MillString(itemOrder);
        return MillInterop((aj*)*(long*)_This).beginItem(uniqueId, componentName2, componentParentName2, itemOrder2, expandable, expanded);
    }

    internal static int addCell(IOPxBOMEditor* _This, char* col, char* val, char* style, long thumbnail)
    {
        string internalName = MillString(col);
        string val2 = MillString(val);
        string style2 = MillString(style);
        // thumbnail goes through the same round trip as the owner argument of launchGlobalBOM.
        IntPtr thumbnailHandle = (IntPtr)MillHandle((IntPtr)thumbnail);
        return MillInterop((aj*)*(long*)_This).addCell(internalName, val2, style2, thumbnailHandle);
    }

    internal static int addEnumCell(IOPxBOMEditor* _This, char* col, int val, char* style)
    {
        string internalName = MillString(col);
        string style2 = MillString(style);
        return MillInterop((aj*)*(long*)_This).addEnumCell(internalName, val, style2);
    }

    internal static int endItem(IOPxBOMEditor* _This, int id, int type, [MarshalAs(UnmanagedType.U1)] bool promoted, [MarshalAs(UnmanagedType.U1)] bool selected, [MarshalAs(UnmanagedType.U1)] bool overridesRow)
    {
        return MillInterop((aj*)*(long*)_This).endItem(id, type, promoted, selected, overridesRow);
    }

    internal static int endView(IOPxBOMEditor* _This)
    {
        GlobalBOM gbom = MillInterop((aj*)*(long*)_This);
        string arg = string.Empty;
        return gbom.endView(arg);
    }

    internal static int beginAddingColumns(IOPxBOMEditor* _This)
    {
        GlobalBOM gbom = MillInterop((aj*)*(long*)_This);
        string arg = string.Empty;
        return gbom.beginAddingColumns(arg);
    }

    internal static int endAddingColumns(IOPxBOMEditor* _This)
    {
        GlobalBOM gbom = MillInterop((aj*)*(long*)_This);
        string arg = string.Empty;
        return gbom.endAddingColumns(arg);
    }

    internal static int clearView(IOPxBOMEditor* _This, int nView)
    {
        return MillInterop((aj*)*(long*)_This).clearView(nView);
    }

    internal static int clearColumns(IOPxBOMEditor* _This, int nView)
    {
        return MillInterop((aj*)*(long*)_This).clearColumns(nView);
    }

    internal static int beginUnitCategory(IOPxBOMEditor* _This, char* s)
    {
        string category = MillString(s);
        return MillInterop((aj*)*(long*)_This).beginUnitCategory(category);
    }

    internal static int addUnit(IOPxBOMEditor* _This, char* unit, char* abbr)
    {
        string name = MillString(unit);
        string abbr2 = MillString(abbr);
        return MillInterop((aj*)*(long*)_This).addUnit(name, abbr2);
    }

    internal static int endUnitCategory(IOPxBOMEditor* _This)
    {
        GlobalBOM gbom = MillInterop((aj*)*(long*)_This);
        string uiOrderBefore = string.Empty;
        return gbom.endUnitCategory(uiOrderBefore);
    }

    internal static int clearUnits(IOPxBOMEditor* _This)
    {
        GlobalBOM gbom = MillInterop((aj*)*(long*)_This);
        string categoryArg = string.Empty;
        return gbom.clearUnits(categoryArg);
    }

    internal static int beginParameterCategory(IOPxBOMEditor* _This, char* arg)
    {
        string category = MillString(arg);
        return MillInterop((aj*)*(long*)_This).beginParameterCategory(category);
    }

    internal static int addParameter(IOPxBOMEditor* _This, char* param, char* val)
    {
        string param2 = MillString(param);
        string val2 = MillString(val);
        return MillInterop((aj*)*(long*)_This).addParameter(param2, val2);
    }

    internal static int endParameterCategory(IOPxBOMEditor* _This)
    {
        GlobalBOM gbom = MillInterop((aj*)*(long*)_This);
        string uiOrderBefore = string.Empty;
        return gbom.endParameterCategory(uiOrderBefore);
    }

    internal static int clearParameters(IOPxBOMEditor* _This)
    {
        GlobalBOM gbom = MillInterop((aj*)*(long*)_This);
        string categoryArg = string.Empty;
        return gbom.clearParameters(categoryArg);
    }

    internal static int beginMaterials(IOPxBOMEditor* _This)
    {
        GlobalBOM gbom = MillInterop((aj*)*(long*)_This);
        string category = string.Empty;
        return gbom.beginMaterials(category);
    }

    internal static int addMaterial(IOPxBOMEditor* _This, char* material)
    {
        string name = MillString(material);
        return MillInterop((aj*)*(long*)_This).addMaterial(name);
    }

    internal static int endMaterials(IOPxBOMEditor* _This)
    {
        GlobalBOM gbom = MillInterop((aj*)*(long*)_This);
        string uiOrderBefore = string.Empty;
        return gbom.endMaterials(uiOrderBefore);
    }

    internal static int beginAppearance(IOPxBOMEditor* _This)
    {
        GlobalBOM gbom = MillInterop((aj*)*(long*)_This);
        string category = string.Empty;
        return gbom.beginAppearance(category);
    }

    internal static int addAppearance(IOPxBOMEditor* _This, char* appearance)
    {
        string name = MillString(appearance);
        return MillInterop((aj*)*(long*)_This).addAppearance(name);
    }

    internal static int endAppearance(IOPxBOMEditor* _This)
    {
        GlobalBOM gbom = MillInterop((aj*)*(long*)_This);
        string uiOrderBefore = string.Empty;
        return gbom.endAppearance(uiOrderBefore);
    }

    internal static int addCustomIProp(IOPxBOMEditor* _This, char* name, int propID, int propType)
    {
        string name2 = MillString(name);
        return MillInterop((aj*)*(long*)_This).addCustomIProp(name2, propID, propType);
    }

    // IOPxBOMEditor
    internal static int finalInitializeBOM(IOPxBOMEditor* _This, int n, char* member)
    {
        string viewLayout = MillString(member);
        return MillInterop((aj*)*(long*)_This).finalInitializeBOM(n, viewLayout);
    }

    internal static int setMergeDisplayFilter(IOPxBOMEditor* _This, int n)
    {
        return MillInterop((aj*)*(long*)_This).setMergeDisplayFilter(n);
    }

    internal static int saveItemSelectedState(IOPxBOMEditor* _This, int nView)
    {
        return MillInterop((aj*)*(long*)_This).saveItemSelectedState(nView);
    }

    internal static int setCurrentItem(IOPxBOMEditor* _This, int view, int* path, int pathLen)
    {
        // path and pathLen go to tz first, and pathLen is then forwarded again beside the
        // resulting array.
        int[] path2 = tz(path, pathLen);
        return MillInterop((aj*)*(long*)_This).setCurrentItem(view, path2, pathLen);
    }

    internal static int getSchemeIdIndex(IOPxBOMEditor* _This)
    {
        return MillInterop((aj*)*(long*)_This).getSchemeIdIndex();
    }

    internal static void clearBOMSelection(IOPxBOMEditor* _This)
    {
        MillInterop((aj*)*(long*)_This).clearBOMSelection();
    }

    internal static void highlightItem(IOPxBOMEditor* _This, int* path, int pathLen, [MarshalAs(UnmanagedType.U1)] bool bFirst, [MarshalAs(UnmanagedType.U1)] bool bLast)
    {
        int[] path2 = tz(path, pathLen);
        MillInterop((aj*)*(long*)_This).highlightItem(path2, pathLen, bFirst, bLast);
    }

    internal static int getSelectedTab(IOPxBOMEditor* _This)
    {
        return MillInterop((aj*)*(long*)_This).getSelectedTab();
    }

    internal static void setInitialTab(IOPxBOMEditor* _This, int iTab)
    {
        MillInterop((aj*)*(long*)_This).setInitialTab(iTab);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsTabMarkedForRefresh(IOPxBOMEditor* _This, int iTab)
    {
        return MillInterop((aj*)*(long*)_This).IsTabMarkedForRefresh(iTab);
    }

    internal static void MarkTabForRefresh(IOPxBOMEditor* _This, int iTab, [MarshalAs(UnmanagedType.U1)] bool mark)
    {
        MillInterop((aj*)*(long*)_This).MarkTabForRefresh(iTab, mark);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool getBestFitAllColumns(IOPxBOMEditor* _This)
    {
        // bestFitAllColumns is a property, read here and written by the setter below without any
        // extra logic.
        return MillInterop((aj*)*(long*)_This).bestFitAllColumns;
    }

    internal static void setBestFitAllColumns(IOPxBOMEditor* _This, [MarshalAs(UnmanagedType.U1)] bool bAutoBestFit)
    {
        MillInterop((aj*)*(long*)_This).bestFitAllColumns = bAutoBestFit;
    }

    internal static void setLayoutChanged(IOPxBOMEditor* _This, int viewIndex)
    {
        MillInterop((aj*)*(long*)_This).setLayoutChanged(viewIndex);
    }

    internal static void registerViewColumns(IOPxBOMEditor* _This, int viewIndex)
    {
        MillInterop((aj*)*(long*)_This).registerViewColumns(viewIndex);
    }

    internal static void setColumnCaption(IOPxBOMEditor* _This, int viewIndex, char* fieldName, char* newCaption)
    {
        string internalFieldName = MillString(fieldName);
        string newCaption2 = MillString(newCaption);
        MillInterop((aj*)*(long*)_This).setColumnCaption(viewIndex, internalFieldName, newCaption2);
    }

    internal static void AddCustomContextMenuItem(IOPxBOMEditor* _This, char* parentName, [MarshalAs(UnmanagedType.U1)] bool containSubItems, char* name, char* displayname, [MarshalAs(UnmanagedType.U1)] bool enabled, [MarshalAs(UnmanagedType.U1)] bool beginGroup)
    {
        string parentName2 = MillString(parentName);
        string name2 = MillString(name);
        string displayname2 = MillString(displayname);
        MillInterop((aj*)*(long*)_This).AddCustomContextMenuItem(parentName2, containSubItems, name2, displayname2, enabled, beginGroup);
    }

    // IOPxBOMEditor
    internal static void Tree_SetRowHeight(IOPxBOMEditor* _This, int height)
    {
        MillInterop((aj*)*(long*)_This).Tree_SetRowHeight(height);
    }

    internal static void Tree_SetIndicatorWidth(IOPxBOMEditor* _This, int width)
    {
        MillInterop((aj*)*(long*)_This).Tree_SetIndicatorWidth(width);
    }

    internal static void Tree_SetTreeLevelWidth(IOPxBOMEditor* _This, int width)
    {
        MillInterop((aj*)*(long*)_This).Tree_SetTreeLevelWidth(width);
    }

    /// <summary>
    /// MillInterop(ai*) and GetCulture do the same lookup under two names.
    /// </summary>
    [SecuritySafeCritical]
    internal static CultureInfo MillInterop(ai* pCulture)
    {
        IntPtr intPtr = new IntPtr(*(long*)pCulture);
        return (CultureInfo)((GCHandle)intPtr).Target;
    }

    [SecuritySafeCritical]
    internal static CultureInfo GetCulture(ai* pCulture)
    {
        IntPtr intPtr = new IntPtr(*(long*)pCulture);
        return (CultureInfo)((GCHandle)intPtr).Target;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static ai* MillInterop(ai* pCulture, CultureInfo exe_culture)
    {
        IntPtr intPtr = new IntPtr(*(long*)pCulture);
        GCHandle val = (GCHandle)intPtr;
        val.Target = exe_culture;
        return pCulture;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void FreeMillInterop(ai* pCulture)
    {
        IntPtr intPtr = new IntPtr(*(long*)pCulture);
        GCHandle val = (GCHandle)intPtr;
        val.Free();
        *(long*)pCulture = 0L;
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static ai* CreateMillInterop(ai* pCulture)
    {
        IntPtr* newValue = (IntPtr*)(void*)(nint)GCHandle.Alloc(null);
        *(long*)pCulture = (long)newValue;
        return pCulture;
    }

    // Member functions of IOPxGlobalBOM
    [SecuritySafeCritical]
    internal static GlobalBOM MillInterop(aj* pGBOM)
    {
        // Every IOPxBOMEditor entry point goes through this read. After FreeMillInterop(aj*) the
        // slot is 0, and the GCHandle conversion throws.
        IntPtr intPtr = new IntPtr(*(long*)pGBOM);
        return (GlobalBOM)((GCHandle)intPtr).Target;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static aj* MillInterop(aj* pGBOM, GlobalBOM gbom)
    {
        IntPtr intPtr = new IntPtr(*(long*)pGBOM);
        GCHandle val = (GCHandle)intPtr;
        val.Target = gbom;
        return pGBOM;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void FreeMillInterop(aj* pGBOM)
    {
        IntPtr intPtr = new IntPtr(*(long*)pGBOM);
        GCHandle val = (GCHandle)intPtr;
        val.Free();
        *(long*)pGBOM = 0L;
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static aj* CreateMillInterop(aj* pGBOM)
    {
        IntPtr* newValue = (IntPtr*)(void*)(nint)GCHandle.Alloc(null);
        *(long*)pGBOM = (long)newValue;
        return pGBOM;
    }

    internal static void Destroy(byte* _First, byte* _Last, std.ak* __formal)
    {
    }

    /// <summary>
    /// Same scheme for 4-byte ints, with the limit at ulong.MaxValue / 4 (2^62 - 1). 1024 ints
    /// (4096 bytes) is the smallest count routed to pc.
    /// </summary>
    internal static int* AllocateMillArrayBOM(std.al* _This, ulong _Count)
    {
        if (_Count > 4611686018427387903uL)
        {
            pk();
        }
        ulong num = _Count * 4;
        void* result = null;
        if (num >= 4096)
        {
            result = pc(num);
        }
        else if (num != 0)
        {
            result = @new(num);
        }

        return (int*)result;
    }

    internal static void Destroy(int* _First, int* _Last, std.al* __unnamed002)
    {
    }

    internal static void Uninitialized_default_construct(std.aq* _First)
    {
    }

    internal static ulong MaxCount(std.ap* _Al)
    {
        return 9223372036854775806uL;
    }

    /// <summary>
    /// A null pointer gives null. Otherwise characters are copied up to the first NUL, so the
    /// native text must be NUL-terminated.
    /// </summary>
    internal static string MillString(char* src)
    {
        if (src == null)
        {
            return null;
        }
        return new string(src);
    }

    /// <summary>
    /// Widens the pointer-sized value to 64 bits; callers turn it straight back into an IntPtr.
    /// </summary>
    internal static long MillHandle(IntPtr src)
    {
        return (long)src;
    }

    /// <summary>
    /// Each Size overload reads the first 4 bytes of the structure as its element count and reads
    /// nothing else.
    /// </summary>
    internal static int Size(IOPxUtil.IntArray* _This)
    {
        return *(int*)_This;
    }

    internal static int Size(IOPxUtil.IntArrayArray* _This)
    {
        return *(int*)_This;
    }

    internal static int Size(IOPxUtil.UIntArray* _This)
    {
        return *(int*)_This;
    }

    internal static int Size(IOPxUtil.StringArray* _This)
    {
        return *(int*)_This;
    }

    // IOPxValueListEditor
    internal static IOPxValueListEditor* MillDialog(IOPxValueListEditor* pTableID, IParameterInfo* __unnamed000, std.l* __unnamed001, char* szFontFace, byte uFontSize)
    {
        // Same allocate, construct and delete-on-throw pattern as CreateParameterDialog. Here the
        // Impl is 8 bytes, is built by ur, and the result is written into the first 8 bytes of
        // pTableID.
        IOPxValueListEditor.Impl* pImpl = (IOPxValueListEditor.Impl*)@new(8ul);
        bool constructed = false;
        IOPxValueListEditor.Impl* pResult;
        try
        {
            if (pImpl != null)
            {
                pResult = ur(pImpl, __unnamed000, __unnamed001, szFontFace, uFontSize);
            }
            else
            {
                pResult = null;
            }
            constructed = true;
        }
        finally
        {
            // If there is an exception
            if (!constructed)
            {
                delete(pImpl);
            }
        }
        *(long*)pTableID = (long)pResult;
        return pTableID;
    }

    // IOPxValueListEditor
    internal static void Exit(IOPxValueListEditor* pTableId)
    {
        // The Impl's first 8 bytes act as the dialog's handle slot. The target is set to null,
        // then the handle is freed and zeroed, and only after that is the Impl block deleted.
        MillInterop((at*)*(long*)pTableId, null);
        var t = *(IOPxValueListEditor.Impl**)pTableId;
        if (t != null)
        {
            FreeMillInterop((at*)t);
            delete(t);
        }
    }

    // IOPxValueListEditor
    internal static long ShowModal(IOPxValueListEditor* pTableId)
    {
        // Any result other than OK returns 2. After OK, the method returns 1 if the dialog reports
        // Changed and 5 if it does not, so OK with no edits gives 5.
        DialogResult dialogResult = ((Form)MillInterop((at*)*(long*)pTableId)).ShowDialog();
        if (dialogResult != DialogResult.OK)
        {
            return 2L;
        }

        long result = ((!MillInterop((at*)*(long*)pTableId).Changed) ? 5 : 1);
        return result;
    }

    // IOPxValueListEditor
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool isAllowCustomValue(IOPxValueListEditor* pTableId)
    {
        // These four accessors forward straight to the dialog's AllowCustomValue and
        // AllowCustomOrder properties.
        return MillInterop((at*)*(long*)pTableId).AllowCustomValue;
    }

    internal static void setAllowCustomValue(IOPxValueListEditor* pTableId, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        MillInterop((at*)*(long*)pTableId).AllowCustomValue = value;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool isAllowCustomOrder(IOPxValueListEditor* pTableId)
    {
        return MillInterop((at*)*(long*)pTableId).AllowCustomOrder;
    }

    internal static void setAllowCustomOrder(IOPxValueListEditor* pTableId, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        MillInterop((at*)*(long*)pTableId).AllowCustomOrder = value;
    }

    [SecuritySafeCritical]
    internal static ValueListEditDialog MillInterop(at* pMId)
    {
        // Throws InvalidCastException if the target is not a ValueListEditDialog; a null target
        // gives null.
        IntPtr intPtr = new IntPtr(*(long*)pMId);
        return (ValueListEditDialog)((GCHandle)intPtr).Target;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static at* MillInterop(at* pMId, ValueListEditDialog dialog)
    {
        IntPtr intPtr = new IntPtr(*(long*)pMId);
        GCHandle val = (GCHandle)intPtr;
        val.Target = dialog;
        return pMId;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void FreeMillInterop(at* pMId)
    {
        IntPtr intPtr = new IntPtr(*(long*)pMId);
        GCHandle val = (GCHandle)intPtr;
        val.Free();
        *(long*)pMId = 0L;
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static at* CreateMillInterop(at* pMId)
    {
        IntPtr* newValue = (IntPtr*)(void*)(nint)GCHandle.Alloc(null);
        *(long*)pMId = (long)newValue;
        return pMId;
    }

    // IOPxXtraTreeListControl::IOPxXtraTreeListControl
    internal static IOPxXtraTreeListControl* IOPxXtraTreeListControl_ctor(IOPxXtraTreeListControl* _This)
    {
        // Unlike the Create overloads, this allocates the handle with a new
        // IOPxXtraTreeListMessage as its target. The message object therefore exists as soon as
        // the constructor returns and stays reachable until the handle is freed.
        IntPtr* newValue = (IntPtr*)(void*)(nint)GCHandle.Alloc(new IOPxXtraTreeListMessage());
        *(long*)_This = (long)newValue;
        return _This;
    }

    // IOPxXtraTreeList::SetColumnCustomizationIndex
    internal static void SetColumnCustomizationIndex(IOPxXtraTreeList* _This, int index, long newValue)
    {
        vs(_This, index, newValue);
    }

    [SecuritySafeCritical]
    internal static IOPxXtraTreeListMessage MillInterop(au* pGBOM)
    {
        IntPtr intPtr = new IntPtr(*(long*)pGBOM);
        return (IOPxXtraTreeListMessage)((GCHandle)intPtr).Target;
    }

    /// <summary>
    /// Same lookup as MillInterop(au*) under another name.
    /// </summary>
    [SecuritySafeCritical]
    internal static IOPxXtraTreeListMessage GetTreeListMessage(au* pGBOM)
    {
        IntPtr intPtr = new IntPtr(*(long*)pGBOM);
        return (IOPxXtraTreeListMessage)((GCHandle)intPtr).Target;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void FreeMillInterop(au* pGBOM)
    {
        // The slot is zeroed after Free, as with the other slots.
        IntPtr intPtr = new IntPtr(*(long*)pGBOM);
        GCHandle val = (GCHandle)intPtr;
        val.Free();
        *(long*)pGBOM = 0L;
    }

    internal static void RegisterExitHandler()
    {
        // &aaw takes a function pointer to a static method, so no delegate object is created that
        // would need to be kept alive.
        _atexit_m((delegate*<void>)(&aaw));
    }
}
