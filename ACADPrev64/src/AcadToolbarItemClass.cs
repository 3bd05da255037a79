/*
 * Wraps a single COM toolbar item whose extern stubs forward each call to the COM server, with
 * strings marshaled as BSTRs.
 */
namespace ACADPrev64
{
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    [System.Runtime.InteropServices.GuidAttribute("B5AB7BE5-3AEE-486D-8E7D-CF9ABFC0C08D")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport()]
    public class AcadToolbarItemClass : IAcadToolbarItem, AcadToolbarItem
    {
        /// <summary>
        /// Both icon names come back in one call through out BSTR parameters. SetBitmaps takes the
        /// same pair in the same order.
        /// </summary>
        [DispId(1610743821)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetBitmaps([MarshalAs(UnmanagedType.BStr)] out string SmallIconName, [MarshalAs(UnmanagedType.BStr)] out string LargeIconName);
        
        [DispId(1610743822)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetBitmaps([MarshalAs(UnmanagedType.BStr)] [In()] string SmallIconName, [MarshalAs(UnmanagedType.BStr)] [In()] string LargeIconName);
        
        /// <summary>
        /// The target toolbar is named by a menu group and toolbar name pair rather than passed as
        /// an object reference.
        /// </summary>
        [DispId(1610743823)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AttachToolbarToFlyout([MarshalAs(UnmanagedType.BStr)] [In()] string MenuGroupName, [MarshalAs(UnmanagedType.BStr)] [In()] string ToolbarName);
        
        [DispId(1610743824)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Delete();
    }
}
