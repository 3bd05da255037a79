/*
 * Declares managed views of COM dual interfaces so that .NET code can call into objects supplied
 * by an external COM server: sub-entity notification interfaces, a key/value store of custom
 * summary entries, and surface entities with editing and geometry calls. None of the methods has a
 * managed body. ComImport plus InternalCall makes the runtime forward each call through the COM
 * object's vtable, and because PreserveSig is not used, a failing HRESULT turns into a thrown
 * exception. Each sub-entity view and the swept-surface view restate their base interface's
 * members in the same order and with the same DispIds, because the runtime lays out an imported
 * interface's vtable only from the members that interface declares itself. The Guid on each
 * interface is the identifier the runtime uses when it queries the COM object for that interface.
 */
using System;
using System.Runtime.InteropServices;

namespace ACADPrev64
{
    /// <summary>
    /// The four IAcadSubEntSolid interfaces share one shape. Each derives from IAcadSubEntity and
    /// re-declares OnModified with DispId 1024, so a late-bound call by that id reaches the same
    /// member whichever of these views the object is seen through. Only the Guid tells them apart,
    /// and a cast to one of them succeeds only if the COM object answers a query for that
    /// identifier.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.GuidAttribute("8FA9F8D0-D221-406C-B90D-148DF7E05454")]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(global::System.Runtime.InteropServices.TypeLibTypeFlags.FDual | global::System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface IAcadSubEntSolidEdge : IAcadSubEntity
    {
        /// <summary>
        /// The runtime builds this interface's vtable from its own declared members, so OnModified
        /// takes the first slot after the IUnknown and IDispatch methods; a member declared before
        /// it would shift the slot the call lands in. FNonBrowsable only hides it from type
        /// browsers, and it stays callable.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1024)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.TypeLibFuncAttribute(global::System.Runtime.InteropServices.TypeLibFuncFlags.FNonBrowsable)]
        void OnModified();
    }

    /// <summary>
    /// Matches the other sub-entity views member for member, with only the Guid differing. Code
    /// that needs this view must cast to it, which performs a COM interface query and throws
    /// InvalidCastException when the object does not support this Guid.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.GuidAttribute("09D386FE-C2CA-499C-B5C8-04669D31B04B")]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(global::System.Runtime.InteropServices.TypeLibTypeFlags.FDual | global::System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface IAcadSubEntSolidFace : IAcadSubEntity
    {
        /// <summary>
        /// Same slot and DispId as OnModified on the other sub-entity interfaces. It has to remain
        /// the first declared member so that its vtable position stays where the COM object's
        /// layout puts it.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1024)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.TypeLibFuncAttribute(global::System.Runtime.InteropServices.TypeLibFuncFlags.FNonBrowsable)]
        void OnModified();
    }

    /// <summary>
    /// As with the other sub-entity views, its only member is the re-declared OnModified, so
    /// nothing beyond that shared notification call is reachable through this type.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.GuidAttribute("9C40DA30-7619-4C91-A65F-C714CE7C9179")]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(global::System.Runtime.InteropServices.TypeLibTypeFlags.FDual | global::System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface IAcadSubEntSolidNode : IAcadSubEntity
    {
        /// <summary>
        /// Calls through this declaration go through the vtable, while late-bound callers using
        /// IDispatch reach the method by DispId 1024 instead. The two paths stay in step only while
        /// both the declaration order and the DispId match the server's definition.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1024)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.TypeLibFuncAttribute(global::System.Runtime.InteropServices.TypeLibFuncFlags.FNonBrowsable)]
        void OnModified();
    }

    /// <summary>
    /// Built like the other three sub-entity interfaces. Its base, IAcadSubEntity, is declared
    /// further down in the same namespace, which C# allows because the textual order of type
    /// declarations does not matter.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.GuidAttribute("A616DE10-4B03-4BA8-A213-6A485EDA0F68")]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(global::System.Runtime.InteropServices.TypeLibTypeFlags.FDual | global::System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface IAcadSubEntSolidVertex : IAcadSubEntity
    {
        /// <summary>
        /// InternalCall means there is no body to edit here. What OnModified does lives entirely in
        /// the COM object, and this signature must match the server's definition exactly.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1024)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.TypeLibFuncAttribute(global::System.Runtime.InteropServices.TypeLibFuncFlags.FNonBrowsable)]
        void OnModified();
    }

    /// <summary>
    /// Base of the four sub-entity views. It declares just OnModified, and each derived view
    /// repeats that declaration instead of relying on inheritance for its vtable layout.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.GuidAttribute("D4623034-9D02-475D-B849-FC2E9D94A1A1")]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(global::System.Runtime.InteropServices.TypeLibTypeFlags.FDual | global::System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface IAcadSubEntity
    {
        /// <summary>
        /// Each derived view uses this same DispId, 1024. A dispatch call with that id therefore
        /// resolves to OnModified whichever of these interfaces the caller was handed.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1024)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.TypeLibFuncAttribute(global::System.Runtime.InteropServices.TypeLibFuncFlags.FNonBrowsable)]
        void OnModified();
    }

    /// <summary>
    /// Derives from no other imported interface, so its vtable after the IDispatch methods consists
    /// of exactly the eight members below, in written order, starting with NumCustomInfo. It models
    /// a collection of custom string pairs: read the count, then read, write, add or remove entries
    /// by position or by key.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.GuidAttribute("37D2D493-CBFB-474B-B9B9-4BAC8CF79678")]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(global::System.Runtime.InteropServices.TypeLibTypeFlags.FDual | global::System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface IAcadSummaryInfo
    {
        /// <summary>
        /// Callers that iterate by index bound their loop with this count and should read it again
        /// after the collection is modified. Whether indexes start at zero or one is decided by the
        /// COM server, not by this declaration.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(9)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int NumCustomInfo();

        /// <summary>
        /// Both strings come back as out BSTRs. The marshaller converts each one to a .NET string
        /// and frees the native copy, so the caller has nothing to release. If the server rejects
        /// the index by returning a failing HRESULT, the call throws.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(10)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetCustomByIndex([global::System.Runtime.InteropServices.InAttribute()] int Index, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] out string pKey, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] out string pValue);

        /// <summary>
        /// Looks up one value by key, so it needs neither the count nor an index. If the server
        /// rejects the key with a failing HRESULT, the call throws; because PreserveSig is not
        /// used, there is no status code for the caller to inspect.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(11)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetCustomByKey([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string key, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] out string pValue);

        /// <summary>
        /// Passes a key and a value for the entry at Index in a single call. All three arguments
        /// are in-only, and each string is marshalled as a BSTR copy for the duration of the call.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(12)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetCustomByIndex([global::System.Runtime.InteropServices.InAttribute()] int Index, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string key, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Value);

        /// <summary>
        /// Keyed counterpart of SetCustomByIndex. Its DispId 13 and its vtable slot sit between
        /// SetCustomByIndex and AddCustomInfo, so inserting a method anywhere in this list would
        /// misroute every call declared after the insertion point.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(13)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetCustomByKey([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string key, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Value);

        /// <summary>
        /// Adds a key/value pair and returns nothing about where it was placed. Callers that later
        /// need the entry by index have to call NumCustomInfo again and search, because the
        /// position comes from the COM server.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(14)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void AddCustomInfo([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string key, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Value);

        /// <summary>
        /// Removes by position, in the same index space used by GetCustomByIndex and
        /// SetCustomByIndex. Nothing is returned, so success shows only as the absence of an
        /// exception.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(15)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void RemoveCustomByIndex([global::System.Runtime.InteropServices.InAttribute()] int Index);

        /// <summary>
        /// Last slot of this interface. Keyed removal avoids the index bookkeeping of
        /// RemoveCustomByIndex, and a failing HRESULT from the server is raised as an exception.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(16)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void RemoveCustomByKey([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string key);
    }

    /// <summary>
    /// Imported view of a surface entity. It derives from IAcadEntity but restates its members
    /// here, from GetXData at DispId 1026 to IntersectWith at 1298, and their order fixes the
    /// vtable slot each call uses. Points, matrices and extended data cross the boundary as
    /// VARIANTs, so their runtime type is whatever the caller or the server packs into them.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.GuidAttribute("3D3962E2-E12B-4559-96CF-F32134A0577B")]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(global::System.Runtime.InteropServices.TypeLibTypeFlags.FDual | global::System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface IAcadSurface : IAcadEntity
    {
        /// <summary>
        /// AppName goes in as a BSTR. XDataType and XDataValue come back as separate VARIANT out
        /// parameters, so callers receive plain objects and must check their runtime type before
        /// casting.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1026)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetXData([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string AppName, [global::System.Runtime.InteropServices.OutAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] out object XDataType, [global::System.Runtime.InteropServices.OutAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] out object XDataValue);

        /// <summary>
        /// The interop marshaller converts each argument to a VARIANT according to its .NET type;
        /// for example, a double[] becomes a SAFEARRAY of doubles.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1027)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetXData([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object XDataType, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object XDataValue);

        /// <summary>
        /// Takes and returns nothing. The managed wrapper object stays alive after the call, so any
        /// later call through it depends on how the server treats the object at that point.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1028)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Delete();

        /// <summary>
        /// Returns an interface pointer wrapped in a runtime callable wrapper typed as
        /// AcadDictionary. The wrapper holds a COM reference until it is collected or released with
        /// Marshal.ReleaseComObject.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1033)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        AcadDictionary GetExtensionDictionary();

        /// <summary>
        /// FHidden only marks Erase as hidden in type-library browsers. It keeps DispId 1141 and
        /// its vtable slot right after GetExtensionDictionary, so removing this declaration would
        /// shift every member below it.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1141)]
        [global::System.Runtime.InteropServices.TypeLibFuncAttribute(global::System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Erase();

        /// <summary>
        /// NumberOfObjects crosses as a 32-bit int and AngleToFill as a double. CenterPoint is
        /// converted to a VARIANT from its .NET type, and the result comes back as a VARIANT that
        /// surfaces as object.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1285)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object ArrayPolar([global::System.Runtime.InteropServices.InAttribute()] int NumberOfObjects, [global::System.Runtime.InteropServices.InAttribute()] double AngleToFill, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object CenterPoint);

        /// <summary>
        /// Three counts and three spacings go in as plain int and double values with no conversion.
        /// The result comes back as one VARIANT, which the caller unpacks from object.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1286)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object ArrayRectangular([global::System.Runtime.InteropServices.InAttribute()] int NumberOfRows, [global::System.Runtime.InteropServices.InAttribute()] int NumberOfColumns, [global::System.Runtime.InteropServices.InAttribute()] int NumberOfLevels, [global::System.Runtime.InteropServices.InAttribute()] double DistBetweenRows, [global::System.Runtime.InteropServices.InAttribute()] double DistBetweenCols, [global::System.Runtime.InteropServices.InAttribute()] double DistBetweenLevels);

        /// <summary>
        /// Under the default COM-interop rule for bool parameters, this bool is marshalled as a
        /// VARIANT_BOOL, so true arrives as -1 rather than 1, and false as 0.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1287)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Highlight([global::System.Runtime.InteropServices.InAttribute()] bool HighlightFlag);

        /// <summary>
        /// The copy is returned as an IDispatch pointer wrapped as object. To use it through
        /// IAcadSurface or another typed view, cast it; the cast makes the runtime query the COM
        /// object for that interface's Guid.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1288)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object Copy();

        /// <summary>
        /// FromPoint and ToPoint are both VARIANT inputs, and nothing in this declaration checks
        /// what they hold before the call is made.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1289)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Move([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object FromPoint, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object ToPoint);

        /// <summary>
        /// RotationAngle is a plain double passed by value. BasePoint, like the other point
        /// arguments, is packed into a VARIANT from whatever .NET type the caller supplies.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1290)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Rotate([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object BasePoint, [global::System.Runtime.InteropServices.InAttribute()] double RotationAngle);

        /// <summary>
        /// Point1, Point2 and RotationAngle must follow the server's parameter order, because
        /// vtable calls are positional and carry no parameter names.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1291)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Rotate3D([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object Point1, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object Point2, [global::System.Runtime.InteropServices.InAttribute()] double RotationAngle);

        /// <summary>
        /// Unlike ArrayPolar and ArrayRectangular, this returns its result as IDispatch rather than
        /// as a VARIANT. The returned wrapper holds a COM reference until it is released.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1292)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object Mirror([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object Point1, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object Point2);

        /// <summary>
        /// The third point parameter is spelled point3 in lower case. Names do not affect vtable
        /// calls, but C# callers using named arguments must use the spelling declared here.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1293)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object Mirror3D([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object Point1, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object Point2, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object point3);

        /// <summary>
        /// ScaleFactor is passed as a raw double. The declaration passes zero or negative values
        /// through unchanged, so any range rule on the factor is up to the server.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1294)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ScaleEntity([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object BasePoint, [global::System.Runtime.InteropServices.InAttribute()] double ScaleFactor);

        /// <summary>
        /// TransformationMatrix is a single VARIANT. A .NET double[,] is converted into a
        /// two-dimensional SAFEARRAY of doubles, which is how a rectangular array crosses this
        /// boundary.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1295)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void TransformBy([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object TransformationMatrix);

        /// <summary>
        /// Takes no parameters and returns void. From managed code, the only observable result of
        /// this call is a thrown exception if the server reports failure.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1296)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Update();

        /// <summary>
        /// Both corners are out VARIANTs filled in by the server. The caller receives them as
        /// object and must cast each one to the array type actually returned before reading values
        /// from it.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1297)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetBoundingBox([global::System.Runtime.InteropServices.OutAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] out object MinPoint, [global::System.Runtime.InteropServices.OutAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] out object MaxPoint);

        /// <summary>
        /// IntersectObject is marshalled as IDispatch, so it must be a COM object or a managed
        /// object that can be exposed through IDispatch. option passes an AcExtendOption value, and
        /// the VARIANT result carries whatever the server returns.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1298)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object IntersectWith([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)] object IntersectObject, [global::System.Runtime.InteropServices.InAttribute()] AcExtendOption option);
    }

    /// <summary>
    /// Derives from IAcadSurface yet repeats all nineteen of its members with identical signatures
    /// and DispIds, in the same order. The runtime builds this interface's vtable only from the
    /// members written here, so calls made through a reference of this type use these declarations,
    /// not the inherited ones.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.GuidAttribute("B4AD389F-2624-4670-A480-DC8B29FBC3AF")]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(global::System.Runtime.InteropServices.TypeLibTypeFlags.FDual | global::System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface IAcadSweptSurface : IAcadSurface
    {
        /// <summary>
        /// Hides IAcadSurface.GetXData with an identical signature. A call through a reference
        /// typed as this interface binds to this declaration and to its slot in this interface's
        /// vtable.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1026)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetXData([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string AppName, [global::System.Runtime.InteropServices.OutAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] out object XDataType, [global::System.Runtime.InteropServices.OutAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] out object XDataValue);

        /// <summary>
        /// Follows the same VARIANT conversion as the surface version: the .NET type of each
        /// argument decides the VARIANT it becomes, so an int[] becomes a SAFEARRAY of 32-bit
        /// integers.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1027)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetXData([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object XDataType, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object XDataValue);

        /// <summary>
        /// Third declared slot, matching its position in IAcadSurface. Keeping the two lists in the
        /// same order keeps the slot numbers of both interfaces aligned.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1028)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Delete();

        /// <summary>
        /// Same return marshalling as on IAcadSurface: an interface pointer wrapped as
        /// AcadDictionary that holds a COM reference until released.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1033)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        AcadDictionary GetExtensionDictionary();

        /// <summary>
        /// Hidden from browsers like its counterpart above, but it still occupies a slot here.
        /// Dropping it from this list would shift ArrayPolar and everything after it.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1141)]
        [global::System.Runtime.InteropServices.TypeLibFuncAttribute(global::System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Erase();

        /// <summary>
        /// Same signature as IAcadSurface.ArrayPolar. When an object supports both interfaces, the
        /// two declarations reach it through different vtables but with the same DispId, 1285.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1285)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object ArrayPolar([global::System.Runtime.InteropServices.InAttribute()] int NumberOfObjects, [global::System.Runtime.InteropServices.InAttribute()] double AngleToFill, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object CenterPoint);

        /// <summary>
        /// The counts are 32-bit ints, so this signature cannot carry a value above int.MaxValue.
        /// The spacings are doubles passed unchanged.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1286)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object ArrayRectangular([global::System.Runtime.InteropServices.InAttribute()] int NumberOfRows, [global::System.Runtime.InteropServices.InAttribute()] int NumberOfColumns, [global::System.Runtime.InteropServices.InAttribute()] int NumberOfLevels, [global::System.Runtime.InteropServices.InAttribute()] double DistBetweenRows, [global::System.Runtime.InteropServices.InAttribute()] double DistBetweenCols, [global::System.Runtime.InteropServices.InAttribute()] double DistBetweenLevels);

        /// <summary>
        /// As on IAcadSurface, the bool crosses as a VARIANT_BOOL, with false arriving as 0 and
        /// true as -1.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1287)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Highlight([global::System.Runtime.InteropServices.InAttribute()] bool HighlightFlag);

        /// <summary>
        /// The copy comes back as an IDispatch wrapped as object. Casting it to this interface
        /// succeeds only if the copy answers a query for this interface's Guid.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1288)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object Copy();

        [global::System.Runtime.InteropServices.DispIdAttribute(1289)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Move([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object FromPoint, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object ToPoint);

        [global::System.Runtime.InteropServices.DispIdAttribute(1290)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Rotate([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object BasePoint, [global::System.Runtime.InteropServices.InAttribute()] double RotationAngle);

        /// <summary>
        /// The argument order is positional on the vtable path. Swapping the declared order would
        /// make the server read the angle where it expects a point VARIANT.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1291)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Rotate3D([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object Point1, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object Point2, [global::System.Runtime.InteropServices.InAttribute()] double RotationAngle);

        [global::System.Runtime.InteropServices.DispIdAttribute(1292)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object Mirror([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object Point1, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object Point2);

        /// <summary>
        /// Keeps the same lower-case point3 spelling as IAcadSurface.Mirror3D, so named arguments
        /// written against one interface also compile against the other.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1293)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object Mirror3D([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object Point1, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object Point2, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object point3);

        [global::System.Runtime.InteropServices.DispIdAttribute(1294)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ScaleEntity([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object BasePoint, [global::System.Runtime.InteropServices.InAttribute()] double ScaleFactor);

        [global::System.Runtime.InteropServices.DispIdAttribute(1295)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void TransformBy([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object TransformationMatrix);

        [global::System.Runtime.InteropServices.DispIdAttribute(1296)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Update();

        /// <summary>
        /// Out VARIANTs, as on IAcadSurface.GetBoundingBox. Their values are meaningful only when
        /// the call returns without throwing.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1297)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetBoundingBox([global::System.Runtime.InteropServices.OutAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] out object MinPoint, [global::System.Runtime.InteropServices.OutAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] out object MaxPoint);

        /// <summary>
        /// Last slot of this interface's vtable, matching DispId 1298 on IAcadSurface. A member
        /// declared after it would take the next slot, which must also exist in the server's
        /// definition of the interface.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1298)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object IntersectWith([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)] object IntersectObject, [global::System.Runtime.InteropServices.InAttribute()] AcExtendOption option);
    }
}
