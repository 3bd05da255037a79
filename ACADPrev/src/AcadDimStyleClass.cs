/*
 * Binds a COM class into .NET through extern InternalCall methods that the runtime dispatches
 * through COM interop. String arguments are marshaled as BSTR and other values as VARIANT, and
 * events arrive through the IAcadObjectEvents source interface.
 */
namespace ACADPrev
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("1B285082-1727-4600-BC69-1C1C004C6628"), ComSourceInterfaces("ACADPrev.IAcadObjectEvents"), ClassInterface(ClassInterfaceType.None)]
    public class AcadDimStyleClass : IAcadDimStyle, AcadDimStyle, IAcadObjectEvents_Event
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
        /// StyleSource is marshaled as an IDispatch pointer, so any object the marshaler can expose
        /// through IDispatch can be passed. No managed type check restricts it before the call
        /// reaches COM.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        public virtual extern void CopyFrom([MarshalAs(UnmanagedType.IDispatch), In] object StyleSource);
    }
}
