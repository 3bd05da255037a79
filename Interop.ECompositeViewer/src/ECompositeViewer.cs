/*
 * Declares managed views of COM interfaces for a page, its layers, a set of links, a page
 * navigator control and a chain of object-node interfaces, so .NET code can drive an unmanaged
 * viewer component. No logic lives here: every member is InternalCall, so the runtime forwards
 * each call to the underlying COM object. Early-bound calls reach that object by vtable slot in
 * declaration order, and late-bound callers reach it by DispId. Objects cross as IDispatch
 * pointers or VARIANTs and strings as BSTRs, which the marshaler converts. The object-node
 * interfaces run from IAdPageObjectNode to IAdPageObjectNode5, and each level repeats its base's
 * members before adding its own.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Interop.ECompositeViewer
{
    /// <summary>
    /// TypeLibType 4160 is the dual plus dispatchable flags, and with no InterfaceType attribute
    /// the runtime treats the interface as dual. The order of the members below therefore fixes
    /// their vtable slots, so inserting, removing or reordering one shifts every later slot and
    /// sends calls to the wrong native method. The Guid must match the native interface id, or the
    /// cast to this interface fails.
    /// </summary>
    [ComImport, TypeLibType((short) 4160), Guid("C68FE8EE-D443-4E00-873E-359D8C82C542")]
    public interface IAdPage
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(100)]
        void Load();
        /// <summary>
        /// The result code crosses as an unsigned 32-bit value, so a managed caller holding an int
        /// must convert it before the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(101)]
        void Stop([In] uint nDwfResultCode);
        /// <summary>
        /// TypeLibFunc 0x40 is the hidden flag, set here and on every later underscore member;
        /// hidden members stay callable. The scene comes back through a VARIANT and is unwrapped
        /// into a boxed object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40), DispId(208)]
        void _Scene([MarshalAs(UnmanagedType.Struct)] out object pVal);
        /// <summary>
        /// Results come back through out parameters rather than return values, so each call fills a
        /// caller-supplied variable.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(209), TypeLibFunc((short) 0x40)]
        void _LoadResult(out int pVal);
        [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40), DispId(0xd3)]
        void _ThreadHandle(out int pVal);
        /// <summary>
        /// The hidden DispIds run 310 through 319 (0x137 is 311, 0x13f is 319) in steps of one, so
        /// a new member needs an id outside that run.
        /// </summary>
        [DispId(310), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)]
        void _RequestLock();
        [TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall), DispId(0x137)]
        void _ReleaseLock();
        /// <summary>
        /// The argument is handed across as an IDispatch pointer, so the object passed must be able
        /// to expose IDispatch.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x138), TypeLibFunc((short) 0x40)]
        void _CopyState([MarshalAs(UnmanagedType.IDispatch), In] object pIDisp);
        [DispId(0x139), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)]
        void _Clear();
        [DispId(0x13a), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)]
        void _DestroyScene();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x13b), TypeLibFunc((short) 0x40)]
        void _Suspend();
        [DispId(0x13c), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)]
        void _Resume();
        [DispId(0x13d), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)]
        void _ShowMarkups([In] bool Show);
        /// <summary>
        /// The two ids go in by value, and the found object comes back as an IDispatch pointer that
        /// the runtime wraps; callers cast it to whichever interface they need.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40), DispId(0x13e)]
        void _FindObjectDefinition([In] int W2dId, [In] int nodeId, [MarshalAs(UnmanagedType.IDispatch)] out object pVal);
        [TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall), DispId(0x13f)]
        void _ClearLayerExpressions();
    }

    /// <summary>
    /// Layer name reading and writing use two separate DispIds: Name (1) only reads, and the hidden
    /// _Name (0x65) only writes.
    /// </summary>
    [ComImport, TypeLibType((short) 4160), Guid("BF7FB2E1-C9E3-42C5-868B-1A54CD1D3C86")]
    public interface IAdPageLayer
    {
        [DispId(1)]
        string Name { [return: MarshalAs(UnmanagedType.BStr)] [DispId(1)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// Visible has both accessors on the same DispId, so late-bound callers tell them apart by
        /// property get versus put.
        /// </summary>
        [DispId(2)]
        bool Visible { [DispId(2)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(2)] [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        [DispId(0x65)]
        string _Name { [DispId(0x65), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x66)]
        int _Index { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x66)] get; [DispId(0x66), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        /// <summary>
        /// Only a setter is declared, so the scene can be handed to a layer but not read back
        /// through this interface; the value crosses as a VARIANT.
        /// </summary>
        [DispId(0x67)]
        object _Scene { [param: In, MarshalAs(UnmanagedType.Struct)] [DispId(0x67), MethodImpl(MethodImplOptions.InternalCall)] set; }
    }

    /// <summary>
    /// Link entries are read by integer index, bounded by Count, with Extents returned as an
    /// IDispatch object.
    /// </summary>
    [ComImport, TypeLibType((short) 4160), Guid("343DB6ED-787C-4AE3-B047-79E74FA2BB35")]
    public interface IAdPageLink
    {
        [DispId(1)]
        int Count { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] get; }
        [DispId(2)]
        object Extents { [return: MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] get; }
        /// <summary>
        /// IndexerName sets the indexer's metadata name to Link, so it compiles to get_Link and is
        /// bound to DispId 3 for late-bound callers. Nothing on the managed side checks the index;
        /// range checking is left to the native object.
        /// </summary>
        [DispId(3), IndexerName("Link")]
        string this[[In] int index] { [return: MarshalAs(UnmanagedType.BStr)] [DispId(3)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// get_Name is an ordinary method carrying SpecialName so that it resembles an indexed
        /// property accessor. It has its own DispId 4, separate from the indexer, and returns a
        /// BSTR converted to string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(4), SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Name([In] int index);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(5)]
        void Show();
        [DispId(6), MethodImpl(MethodImplOptions.InternalCall)]
        void Hide();
    }

    /// <summary>
    /// A navigator is given a viewer object through SetViewer and then receives commands as a
    /// string plus an integer index.
    /// </summary>
    [ComImport, TypeLibType((short) 4160), Guid("43F5A909-56B9-4106-9472-27D9BDE5B745")]
    public interface IAdPageNavigatorCtrl
    {
        /// <summary>
        /// The viewer crosses as an IDispatch pointer, so any object passed must expose IDispatch.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(100)]
        void SetViewer([MarshalAs(UnmanagedType.IDispatch), In] object pVal);
        [DispId(0x65), MethodImpl(MethodImplOptions.InternalCall)]
        void ExecuteCommandEx([In, MarshalAs(UnmanagedType.BStr)] string bstrVal, [In] int lIndex);
    }

    /// <summary>
    /// Holds the base set of six node properties; the derived interfaces below repeat these in the
    /// same order.
    /// </summary>
    [ComImport, Guid("ADD446F9-3F52-4E99-A2A7-8ECF7610E126"), TypeLibType((short) 4160)]
    public interface IAdPageObjectNode
    {
        [DispId(1)]
        string Name { [return: MarshalAs(UnmanagedType.BStr)] [DispId(1)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(2)]
        int Number { [DispId(2)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(3)]
        object Extents { [DispId(3), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(4)]
        int W2dId { [DispId(4)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// Selected and Highlighted are the only read-write properties at this level; getter and
        /// setter share one DispId each.
        /// </summary>
        [DispId(5)]
        bool Selected { [MethodImpl(MethodImplOptions.InternalCall), DispId(5)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(5)] [param: In] set; }
        [DispId(6)]
        bool Highlighted { [DispId(6), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(6), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
    }

    /// <summary>
    /// COM interop does not fold a base interface's members into a derived interface's vtable. For
    /// that reason, the six base properties are redeclared with new, in the same order and with the
    /// same DispIds, so they keep their slots ahead of the four methods added here.
    /// </summary>
    [ComImport, TypeLibType((short) 4160), Guid("A373AAA3-3FF3-4C8B-95DB-063ECFB45455")]
    public interface IAdPageObjectNode2 : IAdPageObjectNode
    {
        [DispId(1)]
        new string Name { [return: MarshalAs(UnmanagedType.BStr)] [DispId(1)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(2)]
        new int Number { [DispId(2)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(3)]
        new object Extents { [DispId(3), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(4)]
        new int W2dId { [DispId(4)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(5)]
        new bool Selected { [MethodImpl(MethodImplOptions.InternalCall), DispId(5)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(5)] [param: In] set; }
        [DispId(6)]
        new bool Highlighted { [DispId(6), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(6), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        /// <summary>
        /// Members added at this level use DispIds 0x6003xxxx. Each later level raises the high
        /// part by one: 0x6004 in IAdPageObjectNode3, 0x6005 in IAdPageObjectNode4 and 0x6006 in
        /// IAdPageObjectNode5.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030000)]
        void MarkupHighlight([In] int Status, [In] int Type);
        [DispId(0x60030001), MethodImpl(MethodImplOptions.InternalCall)]
        void MarkupUnhighlight();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030002)]
        void SetMarkupFillRenditionsInScene();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030003)]
        void SetMarkupRenditionsInScene();
    }

    /// <summary>
    /// Repeats every member of IAdPageObjectNode2, six properties and four methods, in order before
    /// adding _CObject. Dropping or reordering any of them would shift _CObject's slot.
    /// </summary>
    [ComImport, Guid("74BDCEFF-ACA0-4160-AC72-08F6A988B6D9"), TypeLibType((short) 4160)]
    public interface IAdPageObjectNode3 : IAdPageObjectNode2
    {
        [DispId(1)]
        new string Name { [return: MarshalAs(UnmanagedType.BStr)] [DispId(1)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(2)]
        new int Number { [DispId(2)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(3)]
        new object Extents { [DispId(3), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(4)]
        new int W2dId { [DispId(4)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(5)]
        new bool Selected { [MethodImpl(MethodImplOptions.InternalCall), DispId(5)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(5)] [param: In] set; }
        [DispId(6)]
        new bool Highlighted { [DispId(6), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(6), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030000)]
        new void MarkupHighlight([In] int Status, [In] int Type);
        [DispId(0x60030001), MethodImpl(MethodImplOptions.InternalCall)]
        new void MarkupUnhighlight();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030002)]
        new void SetMarkupFillRenditionsInScene();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030003)]
        new void SetMarkupRenditionsInScene();
        /// <summary>
        /// The argument crosses by reference as a VARIANT and carries an In attribute, so the
        /// marshaler converts the managed value into a VARIANT before the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60040000)]
        void _CObject([In, MarshalAs(UnmanagedType.Struct)] ref object pObj);
    }

    /// <summary>
    /// Repeats all eleven members of IAdPageObjectNode3 in their original order, then appends two
    /// methods in slots after _CObject.
    /// </summary>
    [ComImport, Guid("4EDFF208-0AE6-46A0-9F97-720E353A7495"), TypeLibType((short) 4160)]
    public interface IAdPageObjectNode4 : IAdPageObjectNode3
    {
        [DispId(1)]
        new string Name { [return: MarshalAs(UnmanagedType.BStr)] [DispId(1)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(2)]
        new int Number { [DispId(2)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(3)]
        new object Extents { [DispId(3), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(4)]
        new int W2dId { [DispId(4)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(5)]
        new bool Selected { [MethodImpl(MethodImplOptions.InternalCall), DispId(5)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(5)] [param: In] set; }
        [DispId(6)]
        new bool Highlighted { [DispId(6), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(6), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030000)]
        new void MarkupHighlight([In] int Status, [In] int Type);
        [DispId(0x60030001), MethodImpl(MethodImplOptions.InternalCall)]
        new void MarkupUnhighlight();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030002)]
        new void SetMarkupFillRenditionsInScene();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030003)]
        new void SetMarkupRenditionsInScene();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60040000)]
        new void _CObject([In, MarshalAs(UnmanagedType.Struct)] ref object pObj);
        /// <summary>
        /// Returns a single BSTR converted to one managed string rather than a collection.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60050000)]
        string getInvisibleLayersNames();
        [DispId(0x60050001), MethodImpl(MethodImplOptions.InternalCall)]
        void Center2DObjectToView();
    }

    /// <summary>
    /// Repeats the thirteen members of IAdPageObjectNode4 in order, so that the Layers getter added
    /// below lands in the slot after Center2DObjectToView.
    /// </summary>
    [ComImport, Guid("071BFDF4-F8D1-403B-89E0-4ECE6CDC3E37"), TypeLibType((short) 4160)]
    public interface IAdPageObjectNode5 : IAdPageObjectNode4
    {
        [DispId(1)]
        new string Name { [return: MarshalAs(UnmanagedType.BStr)] [DispId(1)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(2)]
        new int Number { [DispId(2)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(3)]
        new object Extents { [DispId(3), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(4)]
        new int W2dId { [DispId(4)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(5)]
        new bool Selected { [MethodImpl(MethodImplOptions.InternalCall), DispId(5)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(5)] [param: In] set; }
        [DispId(6)]
        new bool Highlighted { [DispId(6), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(6), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030000)]
        new void MarkupHighlight([In] int Status, [In] int Type);
        [DispId(0x60030001), MethodImpl(MethodImplOptions.InternalCall)]
        new void MarkupUnhighlight();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030002)]
        new void SetMarkupFillRenditionsInScene();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030003)]
        new void SetMarkupRenditionsInScene();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60040000)]
        new void _CObject([In, MarshalAs(UnmanagedType.Struct)] ref object pObj);
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60050000)]
        new string getInvisibleLayersNames();
        [DispId(0x60050001), MethodImpl(MethodImplOptions.InternalCall)]
        new void Center2DObjectToView();
        /// <summary>
        /// Layers has only a getter, whose result comes back as an IDispatch object for the caller
        /// to cast. Its DispId 0x60060000 follows the per-level pattern.
        /// </summary>
        [DispId(0x60060000)]
        object Layers { [DispId(0x60060000)] [return: MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }
}
