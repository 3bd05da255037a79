#pragma warning disable 1591

namespace Interop.ECompositeViewer
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Interface for IAdEPlotPage
    /// </summary>
    [Guid("CCF61E12-8B30-44B9-9BAB-59B9B0990F31")]
    [TypeLibType(4160)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComImport]
    public interface IAdEPlotPage
    {

        /// <summary>
        /// DispId: 50
        /// </summary>
        [DispId(50)]
        void FindInstances(
                        [In, MarshalAs(UnmanagedType.BStr)] string node,
                        [In, MarshalAs(UnmanagedType.IDispatch)] object objResource,
                        [Out, MarshalAs(UnmanagedType.IDispatch)] out object pVal);

        /// <summary>
        /// DispId: 200
        /// Hidden
        /// </summary>
        [TypeLibFunc(64)]
        [DispId(200)]
        void _NotifyError(
                        [In] int group,
                        [In] int code,
                        [In, MarshalAs(UnmanagedType.Struct)] object Data,
                        [In] bool fatal);
    }

}
