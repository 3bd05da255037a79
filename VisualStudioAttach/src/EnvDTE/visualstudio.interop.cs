/*
 * Declares the few Visual Studio automation COM interfaces that the attacher calls. The top-level
 * object exposes its open solution and its debugger, the debugger lists local processes, and each
 * process reports its name and id and can be attached to. Each member is bound to a fixed COM
 * dispatch id, and strings are marshalled as BSTRs.
 */
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using EnvDTE;

namespace EnvDTE
{
    [ComImport]
    [DefaultMember("Name")]
    [Guid("04A72314-32E9-48E2-9B87-A63603454F3E")]
    [TypeIdentifier]
    public interface _DTE
    {
        [DispId(0)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(209)]
        Solution Solution { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(209)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(244)]
        Debugger Debugger { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(244)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    [ComImport]
    [Guid("338FB9A0-BAE5-11D2-8AD1-00C04F79E479")]
    [TypeIdentifier]
    public interface Debugger
    {
        [DispId(113)]
        Processes LocalProcesses { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(113)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    [ComImport]
    [DefaultMember("Item")]
    [Guid("9F379969-5EAC-4A54-B2BC-6946CFFB56EF")]
    [TypeIdentifier]
    public interface Processes : IEnumerable
    {
        /// <summary>
        /// The index is marshalled as a VARIANT, so any boxed value passes through as object; the
        /// attacher does not call this and enumerates through IEnumerable instead.
        /// </summary>
        [DispId(0)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Process Item([In] [MarshalAs(UnmanagedType.Struct)] object index);
    }

    [ComImport]
    [DefaultMember("Name")]
    [Guid("5C5A0070-F396-4E37-A82A-1B767E272DF9")]
    [TypeIdentifier]
    public interface Process
    {
        /// <summary>
        /// A failing HRESULT surfaces as a COMException, which the attacher's retry loop catches.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Attach();

        [DispId(0)]
        string Name { [DispId(0)] [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// The attacher compares this against operating-system process ids to choose which
        /// processes to attach.
        /// </summary>
        [DispId(100)]
        int ProcessID { [DispId(100)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }
}
