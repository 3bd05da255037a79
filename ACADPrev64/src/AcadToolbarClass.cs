/*
 * Declares the managed face of a COM toolbar object whose members run in the COM server, not in
 * .NET. Every method is an extern InternalCall stub that the runtime routes through the COM
 * interfaces the class lists, marshaling arguments as VARIANTs, BSTRs or interface pointers. Item,
 * the default member, and GetEnumerator read existing toolbar items. AddToolbarButton and
 * AddSeparator create items, and Dock, Float and Delete act on the toolbar itself.
 */
namespace ACADPrev64
{
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    using System.Reflection;
    using System.Collections;	
    
    /// <summary>
    /// The GUID must match the COM class the server registers. With ComImport and
    /// ClassInterfaceType.None, calls reach the object only through the listed interfaces.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("0235FB3A-89F6-403B-91F3-743A16808257")]
    [ClassInterface(ClassInterfaceType.None)]
    [DefaultMember("Item")]
    [ComImport()]
    public class AcadToolbarClass : IAcadToolbar, AcadToolbar, IEnumerable
    {
        [DispId(0)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AcadToolbarItem Item([MarshalAs(UnmanagedType.Struct)] [In()] object Index);
        
        /// <summary>
        /// DispId -4 is the standard enumerator slot. The custom marshaler wraps the returned
        /// IEnumVARIANT as an IEnumerator so that foreach works over the toolbar items.
        /// </summary>
        [TypeLibFunc(((TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)))]
        [DispId(-4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler," +
            " CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d5" +
            "0a3a")]
        public virtual extern System.Collections.IEnumerator GetEnumerator();
        
        [DispId(1610743829)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AcadToolbarItem AddToolbarButton([MarshalAs(UnmanagedType.Struct)] [In()] object Index, [MarshalAs(UnmanagedType.BStr)] [In()] string Name, [MarshalAs(UnmanagedType.BStr)] [In()] string HelpString, [MarshalAs(UnmanagedType.BStr)] [In()] string Macro, [MarshalAs(UnmanagedType.Struct)] [In()] [Optional()] object FlyoutButton);
        
        [DispId(1610743830)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AcadToolbarItem AddSeparator([MarshalAs(UnmanagedType.Struct)] [In()] object Index);
        
        [DispId(1610743831)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Dock([In()] AcToolbarDockStatus Side);
        
        [DispId(1610743832)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Float([In()] int top, [In()] int left, [In()] int NumberFloatRows);
        
        [DispId(1610743833)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Delete();
    }
}
