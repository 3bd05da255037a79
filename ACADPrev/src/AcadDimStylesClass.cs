/*
 * Wraps a COM collection object for .NET with the same COM-forwarded object members as its sibling
 * classes, plus Item lookup, Add and enumeration. Implementing IEnumerable lets foreach walk the
 * collection, because the runtime turns the COM enumerator into a managed IEnumerator.
 */
namespace ACADPrev
{
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// DefaultMember("Item") matches the DispId 0 on Item, so late-bound callers that use the
    /// default member reach Item.
    /// </summary>
    [ComImport, DefaultMember("Item"), ComSourceInterfaces("ACADPrev.IAcadObjectEvents"), Guid("AA729017-8814-447E-9689-8938E9E80DCC"), ClassInterface(ClassInterfaceType.None)]
    public class AcadDimStylesClass : IAcadDimStyles, AcadDimStyles, IAcadObjectEvents_Event, IEnumerable
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x402)]
        public virtual extern void GetXData([MarshalAs(UnmanagedType.BStr), In] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x403)]
        public virtual extern void SetXData([MarshalAs(UnmanagedType.Struct), In] object XDataType, [MarshalAs(UnmanagedType.Struct), In] object XDataValue);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x404)]
        public virtual extern void Delete();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x409)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AcadDictionary GetExtensionDictionary();
        [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x475)]
        public virtual extern void Erase();
        /// <summary>
        /// Index is a VARIANT, so the caller may box any type and the COM side interprets it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AcadDimStyle Item([MarshalAs(UnmanagedType.Struct), In] object Index);
        /// <summary>
        /// DispId -4 is the standard new-enumerator id. The custom marshaler wraps the IEnumVARIANT
        /// returned by COM as an IEnumerator, and the restricted and hidden flags keep this member
        /// out of scripting browsers.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(-4), TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern IEnumerator GetEnumerator();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AcadDimStyle Add([MarshalAs(UnmanagedType.BStr), In] string Name);
    }
}
