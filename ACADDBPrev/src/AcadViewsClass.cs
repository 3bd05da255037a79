/*
 * Exposes a COM collection class to .NET. The class is ComImport, so none of its extern methods
 * has a managed body, and the runtime forwards each call to the COM object. Entries are fetched
 * with Item, created by name with Add, and walked with foreach through GetEnumerator. The XData,
 * Delete, extension dictionary and Erase members sit alongside them.
 */
namespace ACADDBPrev
{
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    using System;
    using System.Collections;
    using System.Reflection;

    /// <summary>
    /// DefaultMember("Item") makes Item the default member for late-bound callers, which matches
    /// its DispId of 0. The ComSourceInterfaces string is a null-separated list ending in a double
    /// null, and it names the single event interface that IAcadObjectEvents_Event subscriptions
    /// attach to.
    /// </summary>
    [ComImport, ClassInterface(ClassInterfaceType.None), Guid("998e1d3b-e905-462b-96e6-5419c3c940f2"), DefaultMember("Item"), ComSourceInterfaces("ACADDBPrev.IAcadObjectEvents\0\0")]
    public class AcadViewsClass : IAcadViews, AcadViews, IAcadObjectEvents_Event, IEnumerable
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1026)]
        public virtual extern void GetXData([In, MarshalAs(UnmanagedType.BStr)] string AppName, [Out, MarshalAs(UnmanagedType.Struct)] out object XDataType, [Out, MarshalAs(UnmanagedType.Struct)] out object XDataValue);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1027)]
        public virtual extern void SetXData([In, MarshalAs(UnmanagedType.Struct)] object XDataType, [In, MarshalAs(UnmanagedType.Struct)] object XDataValue);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1028)]
        public virtual extern void Delete();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1033)] [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AcadDictionary GetExtensionDictionary();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x475), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public virtual extern void Erase();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AcadView Item([In, MarshalAs(UnmanagedType.Struct)] object Index);
        /// <summary>
        /// DispId -4 is the standard COM new-enumerator id. The custom marshaler wraps the returned
        /// IEnumVARIANT as an IEnumerator, which is what lets foreach run over this collection from
        /// C#.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(-4), TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern IEnumerator GetEnumerator();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AcadView Add([In, MarshalAs(UnmanagedType.BStr)] string Name);
    }
}
