/*
 * Declares the small part of the Inventor COM object model that the reference provider calls, as
 * IDispatch interfaces identified by GUID. Each interface carries ComImport and TypeIdentifier, so
 * the runtime identifies it by its GUID and treats it as equivalent to the same interface declared
 * in another assembly. No member has a body: each is an InternalCall/Runtime stub, and a call goes
 * through COM to the dispatch id in its DispId. Those ids must therefore match the server. The
 * path used is Application.Documents, then Document, then File.ReferencedFileDescriptors, then
 * FileDescriptor, with ApprenticeServerDocument reached by casting a Document.
 */
namespace Inventor
{
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// DefaultMember("Type") makes the dispid 0 Type property the default member.
    /// </summary>
    [ComImport, DefaultMember("Type"), Guid("70109AA0-63C1-11D2-B78B-0060B0EC020B"), TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Application
    {
        [DispId(0)]
        ObjectTypeEnum Type { [DispId(0), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(0x3000103)]
        Documents Documents { [return: MarshalAs(UnmanagedType.Interface)] [DispId(0x3000103), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        /// <summary>
        /// The getter and setter share one dispid as COM property get and put; the provider saves
        /// the value, changes it, then restores it.
        /// </summary>
        [DispId(0x3000132)]
        bool SilentOperation { [DispId(0x3000132), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(0x3000132), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
    }

    /// <summary>
    /// A Document is cast to this interface, which on a COM object asks the server for this
    /// interface.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("C343ED83-A129-11D3-B799-0060B0F159EF"), DefaultMember("Type"), TypeIdentifier]
    public interface ApprenticeServerDocument
    {
        [DispId(0)]
        ObjectTypeEnum Type { [DispId(0), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        /// <summary>
        /// The path strings come back as BSTRs and the index and path arrays as VARIANTs
        /// (UnmanagedType.Struct), which the caller casts to int[] and string[].
        /// </summary>
        [DispId(0x3002320), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void _GetReferenceInfo([Out, MarshalAs(UnmanagedType.BStr)] out string DatabaseRevisionId, [Out, MarshalAs(UnmanagedType.BStr)] out string LastSavedLocation, [Out, MarshalAs(UnmanagedType.Struct)] out object Indices, [Out, MarshalAs(UnmanagedType.Struct)] out object OldPaths, [Out, MarshalAs(UnmanagedType.Struct)] out object CurrentPaths, [In] bool SkipUnreferenced = true);
        /// <summary>
        /// PreserveSig stops a failing HRESULT from being turned into an exception here, unlike
        /// _GetReferenceInfo above.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x300232A)]
        void _GetForeignFileReferenceInfo([Out, MarshalAs(UnmanagedType.Struct)] out object Indices, [Out, MarshalAs(UnmanagedType.Struct)] out object CurrentPaths);
    }

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), DefaultMember("Type"), Guid("70109AA1-63C1-11D2-B78B-0060B0EC020B"), TypeIdentifier]
    public interface Document
    {
        [DispId(0)]
        ObjectTypeEnum Type { [DispId(0), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(0x300024C)]
        File File { [return: MarshalAs(UnmanagedType.Interface)] [DispId(0x300024C), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        /// <summary>
        /// FullFileName can be read and set; the provider only reads it, to match open documents
        /// and to test for .dwg.
        /// </summary>
        [DispId(0x3000202)]
        string FullFileName { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x3000202), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(0x3000202), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        /// <summary>
        /// SkipSave defaults to false; the provider passes true so a document it opened is closed
        /// without another save.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x3000207)]
        void Close([In] bool SkipSave = false);
        [DispId(0x3000209), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Save();
        [DispId(0x3000214)]
        ReferencedOLEFileDescriptors ReferencedOLEFileDescriptors { [return: MarshalAs(UnmanagedType.Interface)] [DispId(0x3000214), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        /// <summary>
        /// The provider reads this before editing an open document and writes it back afterwards
        /// for .dwg files.
        /// </summary>
        [DispId(0x300021A)]
        bool ReservedForWriteByMe { [DispId(0x300021A), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(0x300021A), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
    }

    /// <summary>
    /// GetEnumerator at the standard new-enum dispid -4, together with
    /// EnumeratorToEnumVariantMarshaler, turns the COM enumerator into an IEnumerator so foreach
    /// works.
    /// </summary>
    [ComImport, Guid("70109AA2-63C1-11D2-B78B-0060B0EC020B"), DefaultMember("Item"), TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Documents : IEnumerable
    {
        [DispId(-4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
        /// <summary>
        /// OpenVisible defaults to true; the provider passes false to open the document without
        /// showing it.
        /// </summary>
        [DispId(0x3000302), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        _Document Open([In, MarshalAs(UnmanagedType.BStr)] string FullDocumentName, [In] bool OpenVisible = true);
    }

    /// <summary>
    /// Reached through Document.File; it lists the files this document references.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeIdentifier, Guid("6E5CDAB2-6BA5-4EAD-B357-78646BE0A813")]
    public interface File
    {
        [DispId(0x3012703)]
        FileDescriptorsEnumerator ReferencedFileDescriptors { [return: MarshalAs(UnmanagedType.Interface)] [DispId(0x3012703), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
    }

    /// <summary>
    /// ReplaceReference retargets the reference to the given full path; the provider first checks
    /// that the file exists.
    /// </summary>
    [ComImport, Guid("67CF708B-CA38-419D-8016-19CEAA5FBB7D"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeIdentifier]
    public interface FileDescriptor
    {
        [DispId(0x3012901)]
        string FullFileName { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x3012901), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(0x3012906), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void ReplaceReference([In, MarshalAs(UnmanagedType.BStr)] string FullFileName);
    }

    /// <summary>
    /// It is enumerated the same way as Documents, through dispid -4 and the same custom marshaler.
    /// </summary>
    [TypeIdentifier, DefaultMember("Item"), ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("C64DD969-DCB0-4FA9-AD0A-E09744466D61")]
    public interface FileDescriptorsEnumerator : IEnumerable
    {
        [DispId(-4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
    }
}
