/*
 * Declares managed wrappers for COM classes so .NET code can create them and call their methods.
 * Each class is marked ComImport with a CLSID in its Guid, so calling its constructor makes the
 * runtime create the registered COM object. Each bodiless InternalCall method forwards to that
 * object through the interface it implements, with each argument converted as its MarshalAs
 * attribute says. No state lives on the managed side; all behaviour sits in the COM server.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Interop.ECompositeViewer
{
	/// <summary>
	/// ClassInterfaceType.None means no class interface is generated for the class itself, so
	/// late-bound callers reach the object only through the interfaces listed after the colon.
	/// </summary>
	[ComImport, Guid("79FF4DE0-F640-4AB2-B6C3-07631A1FC603"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate)]
	public class CAdDocumentProxyClass : IAdDocument, CAdDocumentProxy, IAdComProxy
	{
		/// <summary>
		/// The DispId is the member identifier used when this method is called through IDispatch
		/// late binding.
		/// </summary>
		[DispId(100), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Load();

		/// <summary>
		/// Takes a signed int, while the EPlot document and page proxies take a uint for the
		/// same-named parameter, so a value must fit the type declared on the class in use.
		/// </summary>
		[DispId(101), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Stop([In] int nDwfResultCode);

		/// <summary>
		/// FHidden only hides the member from type-library browsers; it can still be called. The
		/// result comes back through the out parameter rather than as a return value, matching the
		/// COM signature.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(201), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void _ThreadHandle(out int pVal);

		[DispId(202), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public virtual extern void _HasPassword(out bool pVal);

		[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(301)]
		public virtual extern void _Suspend();

		[MethodImpl(MethodImplOptions.InternalCall), DispId(302), TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public virtual extern void _Resume();

		[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(303)]
		public virtual extern void _SetReload();
	}

	[ComImport, ClassInterface(ClassInterfaceType.None), Guid("F0038EB0-04A4-4197-A2D0-E21234B56916"), TypeLibType(TypeLibTypeFlags.FCanCreate)]
	public class CAdEPlotDocumentProxyClass : IAdEPlotDocument, CAdEPlotDocumentProxy, IAdComProxy
	{
		/// <summary>
		/// Each string is marshaled as a BSTR that exists only for the length of the call.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(100)]
		public virtual extern void LoadFile([In, MarshalAs(UnmanagedType.BStr)] string bstrFilename, [In, MarshalAs(UnmanagedType.BStr)] string bstrPassword);

		/// <summary>
		/// The stream is passed as a raw COM interface pointer, and the length is a signed int, so
		/// a caller must convert a longer document length before calling.
		/// </summary>
		[DispId(101), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void LoadStream([In, MarshalAs(UnmanagedType.Interface)] IStream pStream, [In] int ulDocumentLength, [In, MarshalAs(UnmanagedType.BStr)] string bstrPassword);

		/// <summary>
		/// The callee allocates the returned BSTR; the marshaler copies it into a managed string
		/// and frees it.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(102)]
		public virtual extern void MaterializeFile([In, MarshalAs(UnmanagedType.BStr)] string bstrZipFilePath, [MarshalAs(UnmanagedType.BStr)] out string pbstrLocalFile);

		[DispId(103), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Stop([In] uint nDwfResultCode);

		/// <summary>
		/// Returned as IUnknown, so the caller gets a plain object and must cast it to the stream
		/// interface it expects.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(104)]
		public virtual extern void StreamFile([In, MarshalAs(UnmanagedType.BStr)] string bstrZipFilePath, [MarshalAs(UnmanagedType.IUnknown)] out object ppStream);
	}

	[ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("92E94FB8-7A21-44E5-BACC-54C7D517576F"), ClassInterface(ClassInterfaceType.None)]
	public class CAdEPlotPageProxyClass : IAdEPlotPage, CAdEPlotPageProxy, IAdComProxy
	{
		[MethodImpl(MethodImplOptions.InternalCall), DispId(50)]
		public virtual extern void FindInstances([In, MarshalAs(UnmanagedType.BStr)] string node, [In, MarshalAs(UnmanagedType.IDispatch)] object objResource, [MarshalAs(UnmanagedType.IDispatch)] out object pVal);

		/// <summary>
		/// UnmanagedType.Struct sends the object as a VARIANT, so Data can hold any value that fits
		/// a VARIANT.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(200), TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public virtual extern void _NotifyError([In] int group, [In] int code, [In, MarshalAs(UnmanagedType.Struct)] object Data, [In] bool fatal);
	}

	[ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None), Guid("971A6BC5-ED15-435F-99E7-EF6EB158162D")]
	public class CAdPageProxyClass : IAdPage, CAdPageProxy, IAdComProxy
	{
		[MethodImpl(MethodImplOptions.InternalCall), DispId(100)]
		public virtual extern void Load();

		[MethodImpl(MethodImplOptions.InternalCall), DispId(101)]
		public virtual extern void Stop([In] uint nDwfResultCode);

		/// <summary>
		/// The out value arrives as a VARIANT and is unwrapped into whatever managed type matches
		/// its variant type.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(208)]
		public virtual extern void _Scene([MarshalAs(UnmanagedType.Struct)] out object pVal);

		[TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall), DispId(209)]
		public virtual extern void _LoadResult(out int pVal);

		[MethodImpl(MethodImplOptions.InternalCall), DispId(211), TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public virtual extern void _ThreadHandle(out int pVal);

		[MethodImpl(MethodImplOptions.InternalCall), DispId(310), TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public virtual extern void _RequestLock();

		[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(311)]
		public virtual extern void _ReleaseLock();

		[DispId(312), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void _CopyState([In, MarshalAs(UnmanagedType.IDispatch)] object pIDisp);

		[TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(313), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void _Clear();

		[DispId(314), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public virtual extern void _DestroyScene();

		[TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall), DispId(315)]
		public virtual extern void _Suspend();

		[TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(316), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void _Resume();

		[TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(317), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void _ShowMarkups([In] bool Show);

		/// <summary>
		/// The two ids go in as plain ints, and the result comes back as an IDispatch object that
		/// callers reach by late binding or a cast.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall), DispId(318)]
		public virtual extern void _FindObjectDefinition([In] int W2dId, [In] int nodeId, [MarshalAs(UnmanagedType.IDispatch)] out object pVal);

		[MethodImpl(MethodImplOptions.InternalCall), DispId(319), TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public virtual extern void _ClearLayerExpressions();
	}

	[ComImport, ClassInterface(ClassInterfaceType.None), Guid("8690E7CF-FE0D-4DAD-B091-A19B9E63A9AA"), TypeLibType(TypeLibTypeFlags.FCanCreate)]
	public class CAdViewerEvent_ShowUiItemClass : IAdViewerEvent_ShowUiItem, CAdViewerEvent_ShowUiItem, IAdViewerEvent_Base
	{
		/// <summary>
		/// EventType is implemented explicitly, so it can be read only through an
		/// IAdViewerEvent_Base reference, not through a CAdViewerEvent_ShowUiItemClass variable.
		/// </summary>
		extern string IAdViewerEvent_Base.EventType
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}
	}

	[ComImport, Guid("8C175CF2-3D95-4DA6-B01E-3FB20FA1F9C9"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate)]
	public class CAdViewerEvent_UpdateUiItemClass : IAdViewerEvent_UpdateUiItem, CAdViewerEvent_UpdateUiItem, IAdViewerEvent_Base
	{
		/// <summary>
		/// Reached only through IAdViewerEvent_Base, like the ShowUiItem event class; the BSTR
		/// returned by the COM object becomes a managed string.
		/// </summary>
		extern string IAdViewerEvent_Base.EventType
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}
	}

	/// <summary>
	/// These methods carry no DispId, so they are reached through the implemented interfaces'
	/// vtables rather than by dispatch id.
	/// </summary>
	[ComImport, ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("8D87AC3B-726C-437B-85B6-6D02FD12795E")]
	public class DataChangeCommandTransmitterClass : IDataChangeCommandTransmitter2, DataChangeCommandTransmitter
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Transmit([In, MarshalAs(UnmanagedType.Interface)] IDataChangeCommand Command);

		/// <summary>
		/// The listener goes to the COM object as an interface pointer; RemoveReceiver takes the
		/// same kind of argument to undo the registration.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void AddReceiver([In, MarshalAs(UnmanagedType.Interface)] UndoableExecutingDataChangeCommandReceiver listener);

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void RemoveReceiver([In, MarshalAs(UnmanagedType.Interface)] UndoableExecutingDataChangeCommandReceiver listener);
	}
}
