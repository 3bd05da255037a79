/*
 * Manages load and unload of a module that mixes managed and native code. Initialize stores an
 * error message in a GCHandle slot inside the language-support structure, increments mj and calls
 * abw. If that throws, Cleanup reverses the increment and a ModuleLoadException carries whatever
 * message the slot holds by then. DomainUnload, registered through RegisterUnloadEvents, runs the
 * exit callbacks at most once per domain, and UninitializeDomain can put native startup back to
 * its uninitialized state. A reference-counted lock object guards exit-list setup, where each
 * initializer takes 256 bytes of unmanaged memory, stores it through EncodePointer and records
 * room for 32 entries.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using b;

internal partial class Module1
{
	/// <summary>
	/// Stays 0 until DomainUnload swaps it to 1 with Interlocked.Exchange. That swap is what limits
	/// the unload work to one run, and ResetUninitialized puts it back to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int uninitializedFlag;

	/// <summary>
	/// FixedAddressValueType keeps each of these statics at one address for its whole lifetime, so
	/// native code may hold pointers to them. Each Progress field goes back to Progress.NotStarted
	/// only through its own Reset method.
	/// </summary>
	[FixedAddressValueType]
	internal static Progress defaultDomainProgress;

	[FixedAddressValueType]
	internal static Progress appDomainProgress;

	/// <summary>
	/// While this is 0, DomainUnload returns at once without touching uninitializedFlag or mj.
	/// </summary>
	[FixedAddressValueType]
	internal static int initializedFlag;

	[FixedAddressValueType]
	internal static bool domainEntered;

	[FixedAddressValueType]
	internal static Progress nativeProgress;

	[FixedAddressValueType]
	internal static Progress processProgress;

	// Register for process exit notifications that are delivered to the default appdomain.
	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitend_app_domain;

	/// <summary>
	/// Holds a GCHandle value as a raw pointer. GetLockHandle turns it back into a GCHandle, and
	/// null means there is no handle.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe void* lockHandle;

	/// <summary>
	/// Number of EnsureLock calls not yet matched by ReleaseLock. AddLockRef restarts it at 0
	/// whenever it creates a new lock object.
	/// </summary>
	[FixedAddressValueType]
	internal static int lockRefCount;

	/// <summary>
	/// Capacity of the app-domain exit list in entries. It is 32 after _initatexit_app_domain,
	/// which is 256 bytes at 8 bytes per function pointer.
	/// </summary>
	[FixedAddressValueType]
	internal static ulong __exit_list_size_app_domain;

	/// <summary>
	/// Start of the app-domain exit list, kept in EncodePointer form. It has to go through
	/// DecodePointer before it can be dereferenced.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitbegin_app_domain;

	/// <summary>
	/// Kernel32 pair: EncodePointer scrambles a pointer with a per-process secret, and
	/// DecodePointer restores it. Both exit-list initializers store their 256-byte blocks only in
	/// encoded form.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
	[SuppressUnmanagedCodeSecurity]
	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	public static extern unsafe void* DecodePointer(void* _Ptr);

	[DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* EncodePointer(void* _Ptr);

	/// <summary>
	/// These cdecl imports let the managed methods call native routines directly. SetLastError
	/// makes the marshaler capture the Win32 error code after each call, so
	/// Marshal.GetLastWin32Error can read it.
	/// </summary>
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe long SendMessageW(HWND__* p0, uint p1, ulong p2, long p3);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern int __CxxQueryExceptionSize();

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int __CxxDetectRethrow(void* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* memmove(void* p0, void* p1, ulong p2);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ada(sbyte* p0);

	/// <summary>
	/// Has no DllImport: MethodImplOptions.Unmanaged marks its body as native code, and PreserveSig
	/// keeps the signature exactly as declared.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern unsafe void* @new(ulong p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void __std_exception_destroy(__std_exception_data* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void __std_exception_copy(__std_exception_data* p0, __std_exception_data* p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* memcpy(void* p0, void* p1, ulong p2);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern void _invalid_parameter_noinfo_noreturn();

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern unsafe void delete(void* p0, ulong p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern unsafe void adb(void* p0);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void delete(void* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe void* memset(void* p0, int p1, ulong p2);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe char* _wcsdup(char* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern unsafe void* adc(ulong p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void* ade(void* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* adf(ulong p0, char* p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void adg(void* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe std.ap* adh(std.ap* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe char* adi();

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe char* adj();

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void free(void* p0);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe long adk(HWND__* p0, uint p1, ulong p2, long p3);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe HWND__* GetParent(HWND__* p0);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int adl(_RTL_CRITICAL_SECTION* p0, uint p1, uint p2);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern unsafe ATL.CAtlComModule* adm(ATL.CAtlComModule* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern unsafe void adn(ATL.CAtlComModule* p0);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ado(ATL.CAtlComModule* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern unsafe void* _getFiberPtrId();

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern void _cexit();

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern void Sleep(uint p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern void abort();

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern void __security_init_cookie();

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void** __current_exception_context();

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void terminate();

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void** __current_exception();

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

	/// <summary>
	/// Returns the pointer it was given and takes no reference count.
	/// </summary>
	internal static unsafe IIOPxAddParameter* AddParameterPtr(IIOPxAddParameter* e)
	{
		return e;
	}

	/// <summary>
	/// Empty body, so the matching release frees nothing.
	/// </summary>
	internal static unsafe void ReleaseAddParameter(IIOPxAddParameter* e)
	{
	}

	internal static unsafe IParameterInfo* ParameterInfoPtr(IParameterInfo* e)
	{
		return e;
	}

	internal static unsafe void ReleaseParameterInfo(IParameterInfo* e)
	{
	}

	/// <summary>
	/// Always throws. Cleanup uses it so that both the load failure and the failure during cleanup
	/// reach the caller; the second is null when the thrown object was not an Exception.
	/// </summary>
	internal static void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException)
	{
		throw new ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
	}

	/// <summary>
	/// Both overloads always throw a ModuleLoadException. Initialize passes them the message text
	/// last stored in its GCHandle slot.
	/// </summary>
	internal static void ThrowModuleLoadException(string errorMessage)
	{
		throw new ModuleLoadException(errorMessage);
	}

	internal static void ThrowModuleLoadException(string errorMessage, Exception innerException)
	{
		throw new ModuleLoadException(errorMessage, innerException);
	}

	/// <summary>
	/// RegisterUnloadEvents hands DomainUnload to this method, so ModuleUninitializer can invoke it
	/// later.
	/// </summary>
	internal static void RegisterModuleUninitializer(EventHandler handler)
	{
		ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
	}

	/// <summary>
	/// Gives false for reason values 0 and 1 and true for any other value.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool __scrt_is_safe_for_managed_code()
	{
		return __scrt_native_dllmain_reason != 0 && __scrt_native_dllmain_reason != 1;
	}

	/// <summary>
	/// Always returns 0. The KeepAlive on a freshly boxed int leaves no lasting state, and cookie
	/// is never read.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe int DoNothing(void* cookie)
	{
		GC.KeepAlive((object)int.MaxValue);
		return 0;
	}

	/// <summary>
	/// True in two cases: abe() holds and mi is false, or abf() holds, mo is false and native
	/// startup is still uninitialized. The || short-circuits, so abf() is called only when the
	/// first case fails.
	/// </summary>
	[SecuritySafeCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool NeedsInitialization()
	{
		return (abe() && !mi) || (abf() && !mo && __scrt_current_native_startup_state == __scrt_native_startup_state.uninitialized);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool NeedsUninitialization()
	{
		return mg;
	}

	/// <summary>
	/// The Reset methods write their field directly, without Interlocked, unlike the exchange in
	/// DomainUnload and the updates to mj.
	/// </summary>
	internal static void ResetInitialized()
	{
		initializedFlag = 0;
	}

	internal static void ResetUninitialized()
	{
		uninitializedFlag = 0;
	}

	internal static void ResetDomainEntered()
	{
		domainEntered = false;
	}

	internal static void ResetNativeProgress()
	{
		nativeProgress = Progress.NotStarted;
	}

	internal static void ResetDefaultDomainProgress()
	{
		defaultDomainProgress = Progress.NotStarted;
	}

	internal static void ResetProcessProgress()
	{
		processProgress = Progress.NotStarted;
	}

	internal static void ResetAppDomainProgress()
	{
		appDomainProgress = Progress.NotStarted;
	}

	/// <summary>
	/// The message is stored before abi runs, so if abi throws, a caller that reads the slot
	/// reports this text; Initialize's catch blocks read it that way.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe void InitializeDefaultDomain(b.LanguageSupport* A_0)
	{
		MillInterop((aw*)A_0, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		abi();
	}

	/// <summary>
	/// Stores a load-failure message first, then adds DomainUnload through
	/// RegisterModuleUninitializer so that unload can reach the exit callbacks.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void RegisterUnloadEvents(b.LanguageSupport* e)
	{
		MillInterop((aw*)e, "The C++ module failed to load during registration for the unload events.\n");
		RegisterModuleUninitializer(new EventHandler(DomainUnload));
	}

	[SecurityCritical]
	internal static void AppExitCallback()
	{
		_app_exit_callback();
	}

	/// <summary>
	/// Runs _exit_callback, then clears mi and mo. Only when ml is set does it call the C runtime's
	/// _cexit, put native startup back to uninitialized and clear ml. Together with mo being false,
	/// this lets the second case of NeedsInitialization hold again. Returns 0 in every case and
	/// ignores cookie.
	/// </summary>
	[SecurityCritical]
	internal static unsafe int UninitializeDomain(void* cookie)
	{
		_exit_callback();
		mi = false;
		if (ml)
		{
			_cexit();
			__scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
			ml = false;
		}
		mo = false;
		return 0;
	}

	[PrePrepareMethod]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	internal static void DomainUnload(object A_0, EventArgs A_1)
	{
		// Interlocked.Exchange returns the old flag value. Only the first call made while
		// initializedFlag is set sees 0 and does the work; later calls see 1 and skip it.
		if (initializedFlag != 0 && Interlocked.Exchange(ref uninitializedFlag, 1) == 0)
		{
			// The decrement result is captured before AppExitCallback, so abz runs only for the
			// call that takes mj to 0. A change from 1 to 0 runs it; a change from 2 to 1 does
			// not.
			bool num = Interlocked.Decrement(ref mj) == 0;
			AppExitCallback();
			if (num)
			{
				abz();
			}
		}
	}

	/// <summary>
	/// Reverses the increment that Initialize made, with the same decrement, callback and abz order
	/// as DomainUnload but without the flag checks. Any throw along the way is wrapped, together
	/// with the original failure, by ThrowNestedModuleLoadException. The bare catch handles thrown
	/// objects that do not derive from Exception.
	/// </summary>
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void Cleanup(b.LanguageSupport* e, Exception innerException)
	{
		try
		{
			bool num = Interlocked.Decrement(ref mj) == 0;
			AppExitCallback();
			if (num)
			{
				abz();
			}
		}
		catch (Exception ex)
		{
			ThrowNestedModuleLoadException(innerException, ex);
		}
		catch
		{
			ThrowNestedModuleLoadException(innerException, null);
		}
	}

	/// <summary>
	/// Allocates the empty GCHandle that the message slot at e needs. Every MillInterop(aw*) call
	/// on e depends on this having run first.
	/// </summary>
	[SecurityCritical]
	internal static unsafe b.LanguageSupport* ConstructLanguageSupport(b.LanguageSupport* e)
	{
		CreateMillInterop((aw*)e);
		return e;
	}

	/// <summary>
	/// Frees that handle and zeroes the slot, so MillInterop on e can't be used again until
	/// ConstructLanguageSupport runs.
	/// </summary>
	[SecurityCritical]
	internal static unsafe void DestroyLanguageSupport(b.LanguageSupport* e)
	{
		FreeMillInterop((aw*)e);
	}

	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void Initialize(b.LanguageSupport* e)
	{
		// flag records whether mj was incremented. A failure before that point therefore skips
		// Cleanup and leaves mj alone.
		bool flag = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			MillInterop((aw*)e, "The C++ module failed to load.\n");
			// Work placed in the finally of an empty try, under a constrained region, can't be cut
			// off by a thread abort. So the increment and flag = true happen together or not at
			// all.
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				Interlocked.Increment(ref mj);
				flag = true;
			}
			// If abw throws, the catch blocks below undo the count and report the failure.
			abw(e);
		}
		catch (Exception innerException)
		{
			if (flag)
			{
				Cleanup(e, innerException);
			}
			// The exception message is whatever text the slot holds now. That is the generic text
			// stored above, or any later text stored through MillInterop(aw*, string) before the
			// throw.
			ThrowModuleLoadException(MillInterop((aw*)e), innerException);
		}
		catch
		{
			if (flag)
			{
				Cleanup(e, null);
			}
			ThrowModuleLoadException(MillInterop((aw*)e), null);
		}
	}

	/// <summary>
	/// Reads the first 8 bytes at e as a GCHandle and casts its target to string. The slot must
	/// hold a handle from CreateMillInterop that has not been freed.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe string MillInterop(aw* e)
	{
		IntPtr intPtr = new IntPtr(*(long*)e);
		return (string)((GCHandle)intPtr).Target;
	}

	/// <summary>
	/// Changes only the handle's target. The handle value in the slot stays the same, and e is
	/// returned so calls can be chained.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe aw* MillInterop(aw* e, string t)
	{
		IntPtr intPtr = new IntPtr(*(long*)e);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Target = t;
		return e;
	}

	/// <summary>
	/// Zeroing the slot after Free means a later conversion of it to GCHandle throws instead of
	/// reaching a released handle.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeMillInterop(aw* e)
	{
		IntPtr intPtr = new IntPtr(*(long*)e);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Free();
		*(long*)e = 0L;
	}

	/// <summary>
	/// GCHandle.Alloc(null) gives a Normal handle with no target yet, and its value is written into
	/// the first 8 bytes at e.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe aw* CreateMillInterop(aw* e)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc((object)null);
		*(long*)e = (long)intPtr.ToPointer();
		return e;
	}

	/// <summary>
	/// The handle comes back boxed as ValueType, or null when lockHandle is null.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe ValueType GetLockHandle()
	{
		if (lockHandle != null)
		{
			IntPtr nativePointer = new IntPtr(lockHandle);
			return GCHandle.FromIntPtr(nativePointer);
		}
		return null;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void SetLockObject(object value)
	{
		lockHandle = null;
		acm(value);
	}

	/// <summary>
	/// Whether the lock exists is judged by acn() returning non-null, not by lockHandle.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsLockCreated()
	{
		return acn() != null;
	}

	/// <summary>
	/// Creates the lock object on first use and restarts the count, then counts this call. Two
	/// calls give lockRefCount 2, and two later RemoveLockRef calls bring it back to 0 and run aco.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void AddLockRef()
	{
		if (!IsLockCreated())
		{
			SetLockObject(new object());
			lockRefCount = 0;
		}
		lockRefCount++;
	}

	/// <summary>
	/// Each call must pair with an earlier AddLockRef. aco runs only when the count lands exactly
	/// on 0.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void RemoveLockRef()
	{
		lockRefCount--;
		if (lockRefCount == 0)
		{
			aco();
		}
	}

	/// <summary>
	/// Monitor.Enter blocks until the lock is free and is reentrant for the thread that owns it.
	/// ExitLock must run on that same thread.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void EnterLock()
	{
		Monitor.Enter(acn());
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void ExitLock()
	{
		Monitor.Exit(acn());
	}

	/// <summary>
	/// Despite its name, this waits on the lock just like EnterLock. It returns false, without
	/// entering, only when no lock object exists.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryEnterLock()
	{
		bool result = false;
		if (IsLockCreated())
		{
			EnterLock();
			result = true;
		}
		return result;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryExitLock()
	{
		bool result = false;
		if (IsLockCreated())
		{
			ExitLock();
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Each call adds a reference that ReleaseLock must later drop. The result reports whether a
	/// lock object now exists.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool EnsureLock()
	{
		AddLockRef();
		return IsLockCreated();
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void ReleaseLock()
	{
		RemoveLockRef();
	}

	/// <summary>
	/// Sets up the exit list only when EnsureLock reports a lock. In that case 256 bytes come from
	/// the unmanaged heap, the same encoded pointer goes to na and ne, nb becomes 32, and 1 is
	/// returned. Otherwise nothing is allocated and 0 is returned.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe int _initatexit_m()
	{
		bool num = true;
		int result = 0;
		if (EnsureLock() == num)
		{
			IntPtr hGlobal = Marshal.AllocHGlobal(256);
			na = (delegate*<void>*)EncodePointer(hGlobal.ToPointer());
			ne = na;
			nb = 32uL;
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Same setup for the app-domain fields, except that it returns 1 even when EnsureLock is
	/// false, leaving those fields as they were.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe int _initatexit_app_domain()
	{
		bool num = true;
		if (EnsureLock() == num)
		{
			IntPtr hGlobal = Marshal.AllocHGlobal(256);
			__onexitbegin_app_domain = (delegate*<void>*)EncodePointer(hGlobal.ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32uL;
		}
		return 1;
	}

	/// <summary>
	/// Module that defines ThisModule; ResolveFunctionPointer resolves its tokens against this
	/// module.
	/// </summary>
	[DebuggerStepThrough]
	internal static ModuleHandle GetThisModuleHandle()
	{
		return typeof(ThisModule).Module.ModuleHandle;
	}

	/// <summary>
	/// The pointer argument carries a metadata method token, not an address. It is cut down to int,
	/// resolved in this module, and the method's native entry point is returned as a callable
	/// pointer.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken)
	{
		ModuleHandle val = GetThisModuleHandle();
		RuntimeMethodHandle methodHandle = val.ResolveMethodHandle((int)(nint)methodToken);
		IntPtr functionPointer = methodHandle.GetFunctionPointer();
		return (delegate*<void*>)functionPointer.ToPointer();
	}
}
