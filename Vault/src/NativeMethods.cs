// Stand-in for the add-in's native module (the .dwg host add-in's ARX), as its managed classes call it:
// plain native state (icon tables, filters, buffers) with no host behind it.
using System;
using System.Runtime.InteropServices;
using Events;

/// <summary>
/// The add-in's native module as its managed classes call it: copies and releases of native
/// buffers, and the status-icon tables of its views (large or small icons, and whether view-only
/// changes of a drawing show as changes).
/// </summary>
internal static unsafe class NativeMethods
{
    private static VaultEvent* s_entityManager;

    /// <summary> Whether the views' icon indexes point at the large icons. </summary>
    public static bool LargeIconIndexes { get; private set; }

    /// <summary> Whether the properties dialog's icon indexes point at the large icons. </summary>
    public static bool PropertiesDialogLargeIconIndexes { get; private set; }

    /// <summary> Whether the status symbols ignore view-only changes. </summary>
    public static bool SymbolsIgnoreViewOnlyChanges { get; private set; }

    public static void changeIconIndex(bool largeIcons)
    {
        LargeIconIndexes = largeIcons;
    }

    public static void propDlgIconIndex(bool largeIcons)
    {
        PropertiesDialogLargeIconIndexes = largeIcons;
    }

    public static void changeSymbIconIndex(bool ignoreViewOnlyChanges)
    {
        SymbolsIgnoreViewOnlyChanges = ignoreViewOnlyChanges;
    }

    /// <summary> The module's one entity manager, created on first use. </summary>
    public static VaultEvent* AcPlDSDEntityMgr()
    {
        if (s_entityManager == null)
        {
            s_entityManager = (VaultEvent*)Marshal.AllocHGlobal(sizeof(VaultEvent));
            *s_entityManager = default(VaultEvent);
        }
        return s_entityManager;
    }

    public static void SetLargeIcons(VaultEvent* entityManager, bool largeIcons)
    {
        entityManager->m_largeIcons = largeIcons;
    }

    /// <summary> The filter of the import's file-scan details (0 all, 1 errors, 2 warnings, 3 information). </summary>
    public static int FileScanDetailFilter { get; private set; }

    public static void FileScanDetailIndexChanged(int index)
    {
        FileScanDetailFilter = index;
    }

    /// <summary> Copies the settings; a null source leaves the target as it is. </summary>
    public static void CopySettings(Command.CheckIn.Settings* target, Command.CheckIn.Settings* source)
    {
        if (source != null)
            *target = *source;
    }

    public static void CopyNativeBuffer(NativeInterop.NativeBuffer* target, NativeInterop.NativeBuffer* source)
    {
        *target = *source;
    }

    public static void DestroyNativeBuffer(NativeInterop.NativeBuffer* buffer)
    {
        *buffer = default(NativeInterop.NativeBuffer);
    }

    public static void CopyDocumentIterator(acap.VaacDocManagerAdapter.mutable_document_iterator* target, acap.VaacDocManagerAdapter.mutable_document_iterator* source)
    {
        *target = *source;
    }

    public static void DestroyDocumentIterator(acap.VaacDocManagerAdapter.mutable_document_iterator* iterator)
    {
        *iterator = default(acap.VaacDocManagerAdapter.mutable_document_iterator);
    }

    public static void DestroyDSDData(AcPlDSDData* data)
    {
        *data = default(AcPlDSDData);
    }
}

namespace Command.CheckIn
{
    /// <summary> The native check-in settings the import command hands back (opaque here). </summary>
    [StructLayout(LayoutKind.Sequential, Size = 64)]
    [System.Runtime.CompilerServices.NativeCppClass]
    public struct Settings
    {
        private long m_data;
    }
}

namespace Events
{
    /// <summary> The native entity manager that draws the status icons of the drawing's entities. </summary>
    [StructLayout(LayoutKind.Sequential)]
    [System.Runtime.CompilerServices.NativeCppClass]
    public struct VaultEvent
    {
        internal bool m_largeIcons;

        public bool LargeIcons
        {
            get { return m_largeIcons; }
        }
    }
}

/// <summary> The native settings of the vault select-entity dialog (opaque here but for its multiple-selection flag). </summary>
[StructLayout(LayoutKind.Sequential)]
[System.Runtime.CompilerServices.NativeCppClass]
public struct VaultSelectEntitySettings
{
    public enum FilterMultipleSelectFlag
    {
        Single,
        Multiple,
        Span
    }
}

/// <summary>
/// The native module's functions that the revision fetch calls: each
/// releases what a native list or map holds, and delete frees the block.
/// </summary>
internal static unsafe class Module1
{
    public static void ReleaseFileDataMap(NativeInterop.FileDataMapNode* first, NativeInterop.FileDataMapTree* map)
    {
        *(NativeInterop.FileDataMap*)map = default(NativeInterop.FileDataMap);
    }

    public static void ReleaseFileDataList(NativeInterop.PointData* list)
    {
        *list = default(NativeInterop.PointData);
    }

    public static void ReleaseRequestedFileList(RequestedFileSpec* list)
    {
        *list = default(RequestedFileSpec);
    }

    public static void delete(void* block, ulong size)
    {
        Marshal.FreeHGlobal((IntPtr)block);
    }
}

/// <summary> The native list of files the revision fetch downloaded (opaque here). </summary>
[StructLayout(LayoutKind.Sequential, Size = 24)]
[System.Runtime.CompilerServices.NativeCppClass]
public struct RequestedFileSpec
{
    private long m_data;
}

/// <summary> The host's native document (opaque here). </summary>
[System.Runtime.CompilerServices.NativeCppClass]
public struct AcApDocument
{
}

namespace CmdUtil
{
    /// <summary> The native helper over the drawing's files (opaque here). </summary>
    [System.Runtime.CompilerServices.NativeCppClass]
    public struct AcadFileHelper
    {
    }
}

namespace NativeInterop
{
    /// <summary> The native map of full file paths to file data (opaque here). </summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [System.Runtime.CompilerServices.NativeCppClass]
    public struct FileDataMap
    {
        private long m_data;
    }

    /// <summary> The map's first node, as its release is handed it (opaque here). </summary>
    [System.Runtime.CompilerServices.NativeCppClass]
    public struct FileDataMapNode
    {
    }

    /// <summary> The map, as its release is handed it (opaque here). </summary>
    [System.Runtime.CompilerServices.NativeCppClass]
    public struct FileDataMapTree
    {
    }

    /// <summary> A native list of file data (opaque here). </summary>
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    [System.Runtime.CompilerServices.NativeCppClass]
    public struct PointData
    {
        private long m_data;
    }
}
