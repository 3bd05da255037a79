/*
 * Declares a COM-imported class whose methods have no managed bodies, so the runtime forwards each
 * call to the COM object registered under the class GUID. It exposes extended data, deletion and
 * an extension dictionary for the object itself. It also gives indexed access to section objects,
 * enumeration over them, retrieval of the live section and generation of a unique section name
 * from a base name. DefaultMember("Item") makes Item the default member, and IEnumerable lets
 * foreach walk the sections.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ACADPrev64
{
    [ComImport]
    [Guid("A02C2829-2703-44A5-9298-C1F4CD7DB700")]
    [DefaultMember("Item")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("ACADPrev64.IAcadObjectEvents\0\0")]
    public class AcadSectionManagerClass : IAcadSectionManager, AcadSectionManager, IAcadObjectEvents_Event, IEnumerable
    {
        /// <summary>
        /// XDataType and XDataValue come back as VARIANTs through out parameters, so callers
        /// receive boxed objects and must cast them.
        /// </summary>
        [DispId(1026)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetXData([In][MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1027)]
        public virtual extern void SetXData([In][MarshalAs(UnmanagedType.Struct)] object XDataType, [In][MarshalAs(UnmanagedType.Struct)] object XDataValue);

        [DispId(1028)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Delete();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1033)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AcadDictionary GetExtensionDictionary();

        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(1141)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Erase();

        /// <summary>
        /// Index is passed as a VARIANT, so the COM side decides which index kinds it accepts;
        /// DispId 0 also makes this the default member for late-bound callers.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern IAcadSection Item([In][MarshalAs(UnmanagedType.Struct)] object Index);

        /// <summary>
        /// DispId -4 is the standard COM new-enum identifier, and the custom marshaler wraps the
        /// returned IEnumVARIANT as a managed IEnumerator so foreach works.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(-4)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern IEnumerator GetEnumerator();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern IAcadSection GetLiveSection();

        /// <summary>
        /// The base name goes out as a BSTR, and the resulting name comes back as a BSTR converted
        /// to a managed string.
        /// </summary>
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetUniqueSectionName([In][MarshalAs(UnmanagedType.BStr)] string pBaseName);
    }
}
