/*
 * Declares the managed types of a wrapper around native drawing-file code. Most are small holders:
 * UpdatedFileProperty, ErrorInfo and DependencySettings take every value in their constructor,
 * keep it in private fields and hand it back through Get or query methods, while BlockFilter
 * exposes public fields. DependentFile keeps path strings, flags and a raw pointer to a native
 * DBXEngine.DwgDependentFile, and releases through cha when disposed.
 * AutoCADUtility.CleanupHostApp is the one static method and forwards to two Module1 calls in a
 * fixed order. The rest are fixed-size structs marked as native C++ classes, which managed code
 * sees only as blocks of a given byte count.
 */
namespace vc.cppcli.attributes.e
{
    /// <summary>
    /// Restricted to the assembly as target, and AllowMultiple lets one assembly carry this
    /// attribute several times with different strings.
    /// </summary>
    [global::System.AttributeUsage(global::System.AttributeTargets.Assembly, AllowMultiple = true)]
    internal class CppInlineNamespaceAttribute : global::System.Attribute
    {
        /// <summary>
        /// The string argument is dropped here: the class stores nothing and has no properties, so
        /// reflection that builds an instance gets no value back, and only the argument recorded in
        /// assembly metadata, readable through CustomAttributeData, keeps it.
        /// </summary>
        public CppInlineNamespaceAttribute(global::System.String A_0)
        {
        }
    }
}

namespace DBXEngineWrapper
{
    /// <summary>
    /// Has no fields and an empty instance constructor, so its only behaviour is the static method
    /// below.
    /// </summary>
    public class AutoCADUtility
    {

        /// <summary>
        /// Runs Module1.buu and then Module1.but, in that order, passing nothing and reading no
        /// state from this class; being static, it needs no AutoCADUtility instance.
        /// </summary>
        public static void CleanupHostApp()
        {
            Module1.buu();
            Module1.but();
        }

        public AutoCADUtility()
        {
        }
    }

    public class UpdatedFileProperty
    {
         private global::System.String m_propSetId;
         private global::System.String m_propId;
         private global::Common.ManagedUtils.PropertyUtil.PropertyDataType m_dataType;
         private global::DBXEngineWrapper.PropertyUpdateStatus m_status;
         private global::System.String m_message;
         /// <summary>
         /// Typed as object, so a value-type argument arrives boxed, and callers of GetData must
         /// cast it back to the type they expect.
         /// </summary>
         private global::System.Object m_data;
        /// <summary>
        /// Stores each argument exactly as given, with no null or consistency checks, and no field
        /// has a setter, so these six values are what the getters return for the object's whole
        /// life.
        /// </summary>
        public UpdatedFileProperty(global::System.String propSetId, global::System.String propId, global::Common.ManagedUtils.PropertyUtil.PropertyDataType dataType, global::DBXEngineWrapper.PropertyUpdateStatus status, global::System.String message, global::System.Object data)
        {
            m_propSetId = propSetId;
            m_propId = propId;
            m_dataType = dataType;
            m_status = status;
            m_message = message;
            m_data = data;
        }

        public global::System.String GetPropSetId()
        {
            return m_propSetId;
        }

        public global::System.String GetPropId()
        {
            return m_propId;
        }

        public global::Common.ManagedUtils.PropertyUtil.PropertyDataType GetDataType()
        {
            return m_dataType;
        }

        public global::DBXEngineWrapper.PropertyUpdateStatus GetStatus()
        {
            return m_status;
        }

        public global::System.String GetMessage()
        {
            return m_message;
        }

        public global::System.Object GetData()
        {
            return m_data;
        }
    }

    /// <summary>
    /// Unlike the other holders here, its three fields are public and writable, so anyone with the
    /// reference can change the block name, GUID or prompt flag after construction.
    /// </summary>
    public class BlockFilter
        : global::System.IDisposable
    {
        public global::System.String BlockName;
        public global::System.String GUID;
        public bool ExtractAttributePrompt;

        public BlockFilter(global::System.String name, global::System.String guid, bool extractPrompt)
        {
            BlockName = name;
            GUID = guid;
            ExtractAttributePrompt = extractPrompt;
        }

        /// <summary>
        /// Releases nothing, since the class holds only two strings and a bool; being virtual, it
        /// gives a derived class one place to free its own resources, with disposing telling a
        /// Dispose call apart from other callers.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Runs the release logic with disposing set to true, then tells the garbage collector to
        /// skip finalization for this object; a second call simply repeats both steps.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            global::System.GC.SuppressFinalize(this);
        }
    } // class BlockFilter

    /// <summary>
    /// Holds nothing but an empty constructor and two nested enums, so code refers to it mainly to
    /// name FilePropertyManager.DwgFileType and FilePropertyManager.FilePropertiesSet.
    /// </summary>
    public class FilePropertyManager
    {
        public FilePropertyManager()
        {
        }

        // Nested Types
        public enum DwgFileType { 
            /// <summary>
            /// Unrecognized is 0, so a default-initialized DwgFileType or a cast of 0 reads as
            /// Unrecognized; 1 through 7 each name one kind, and casting any other int gives a
            /// value that matches no member.
            /// </summary>
            Unrecognized = 0,
            Acad = 1,
            AcadSynergy = 2,
            Ace = 3,
            Inventor = 4,
            Acm = 5,
            Mdt = 6,
            Civil3d = 7
        }

        /// <summary>
        /// FlagsAttribute makes ToString print combinations by name: Block | Dwg is 1 + 4 = 5 and
        /// prints "Block, Dwg". Every member except All owns one distinct bit from 1 to 512.
        /// </summary>
        [global::System.FlagsAttribute()]
        public enum FilePropertiesSet { 
            /// <summary>
            /// All carries no bit: value &amp; All is always 0 and All | Block equals Block, so All
            /// can only be recognized by comparing the whole value with 0.
            /// </summary>
            All = 0,
            Block = 1,
            Dictionary = 2,
            Dwg = 4,
            DwgType = 8,
            General = 16,
            GeoSpatialData = 32,
            Summary = 64,
            Thumbnail = 128,
            /// <summary>
            /// Thumbnail | Table is 128 + 256 = 384, and all ten single-bit members together sum to
            /// 1023.
            /// </summary>
            Table = 256,
            UserDefined = 512
        }

    
    }

    /// <summary>
    /// Pairs a reference id with a FileState and a message; all three are set once in the
    /// constructor and only read afterwards.
    /// </summary>
    public class ErrorInfo
    {
         private global::System.String m_refId;
         private global::DBXEngineWrapper.FileState m_fileState;
         private global::System.String m_errorMsg;
        /// <summary>
        /// The updRefState argument is stored as m_fileState and returned by GetFileState; nothing
        /// is checked, so null strings pass straight through to the getters.
        /// </summary>
        public ErrorInfo(global::System.String refId, global::DBXEngineWrapper.FileState updRefState, global::System.String errMsg)
        {
            m_refId = refId;
            m_fileState = updRefState;
            m_errorMsg = errMsg;
        }

        public global::System.String GetRefId()
        {
            return m_refId;
        }

        public global::DBXEngineWrapper.FileState GetFileState()
        {
            return m_fileState;
        }

        public global::System.String GetErrorMsg()
        {
            return m_errorMsg;
        }
    } // class ErrorInfo

    /// <summary>
    /// Like FilePropertyManager, it offers only an empty constructor and a nested DwgFileType enum.
    /// </summary>
    public class FileReferenceManager
    {
        public FileReferenceManager()
        {
        }

        // Nested Types
        public enum DwgFileType { 
            /// <summary>
            /// Same names and numbers as FilePropertyManager.DwgFileType but a separate type, so
            /// moving a value between the two needs an explicit cast, which keeps the number:
            /// Civil3d stays 7.
            /// </summary>
            Unrecognized = 0,
            Acad = 1,
            AcadSynergy = 2,
            Ace = 3,
            Inventor = 4,
            Acm = 5,
            Mdt = 6,
            Civil3d = 7
        }
    
    }

    public partial class DependentFile
        : global::System.IDisposable
    {
         /// <summary>
         /// Every getter below only reads one of these fields and changes no state, so calling them
         /// in any order or repeatedly gives the same results.
         /// </summary>
         private global::System.String m_sourcePath;
         private global::System.String m_savedPath;
         private global::System.String m_absolutePath;
         private global::System.String m_destinationPath;
         /// <summary>
         /// Kept as a plain int rather than as either DwgFileType enum, so GetFileType returns the
         /// raw number and mapping it to a name is left to the caller.
         /// </summary>
         private int m_fileType;
         private global::System.String m_refId;
         private bool m_supportRepath;
         private bool m_isOverlay;
        /// <summary>
        /// Raw native pointer that the garbage collector neither tracks nor frees; what it
        /// addresses lives and dies on the native side.
        /// </summary>
        private unsafe global::DBXEngine.DwgDependentFile* m_dwgDependentFile;
        public global::System.String GetSourcePath()
        {
            return m_sourcePath;
        }

        public global::System.String GetSavedPath()
        {
            return m_savedPath;
        }

        public global::System.String GetAbsolutePath()
        {
            return m_absolutePath;
        }

        public global::System.String GetDestinationPath()
        {
            return m_destinationPath;
        }

        public int GetFileType()
        {
            return m_fileType;
        }

        public global::System.String GetRefId()
        {
            return m_refId;
        }

        public bool GetSupportRepath()
        {
            return m_supportRepath;
        }

        public bool GetIsOverlay()
        {
            return m_isOverlay;
        }

        /// <summary>
        /// Returns the address itself, not a copy of the native object, so the result is valid only
        /// as long as that native object exists.
        /// </summary>
        public unsafe global::DBXEngine.DwgDependentFile* GetDwgDependentFile()
        {
            return m_dwgDependentFile;
        }

        /// <summary>
        /// This attribute lets exception handling in this method observe corrupted-state exceptions
        /// such as access violations, which .NET Framework otherwise keeps away from managed
        /// handlers.
        /// </summary>
        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            // cha runs whether disposing is true or false, so a Dispose call and any other caller
            // of this method take the same release path.
            cha();
        }

        public void Dispose()
        {
            // Nothing here records that disposal has happened, so each further Dispose call runs
            // cha again.
            Dispose(true);
            global::System.GC.SuppressFinalize(this);
        }
    } // class DependentFile

    /// <summary>
    /// Six options fixed at construction, each returned unchanged by its own query method.
    /// </summary>
    public class DependencySettings
    {
         private bool m_includeFontFiles;
         private bool m_includePlotFiles;
         private bool m_includePhotoMetricFiles;
         private bool m_includeMaterialTextureFiles;
         private bool m_includeReferenceMetadata;
         private bool m_useStoredPaths;
        /// <summary>
        /// The fifth parameter is useStoredPaths and the sixth is includeReferenceMetadata, the
        /// reverse of the field order, so swapping the last two positional arguments still compiles
        /// but exchanges the two settings.
        /// </summary>
        public DependencySettings(bool incFonts, bool incPlots, bool incPhotoMetric, bool incMaterialTexture, bool useStoredPaths, bool includeReferenceMetadata)
        {
            m_includeFontFiles = incFonts;
            m_includePlotFiles = incPlots;
            m_includePhotoMetricFiles = incPhotoMetric;
            m_includeMaterialTextureFiles = incMaterialTexture;
            m_includeReferenceMetadata = includeReferenceMetadata;
            m_useStoredPaths = useStoredPaths;
        }

        public bool IncludeFontFiles()
        {
            return m_includeFontFiles;
        }

        public bool IncludePlotFiles()
        {
            return m_includePlotFiles;
        }

        public bool IncludePhotoMetricFiles()
        {
            return m_includePhotoMetricFiles;
        }

        public bool IncludeMaterialTextureFiles()
        {
            return m_includeMaterialTextureFiles;
        }

        public bool IncludeReferenceMetadata()
        {
            return m_includeReferenceMetadata;
        }

        public bool UseStoredPaths()
        {
            return m_useStoredPaths;
        }
    } // class DependencySettings
}

namespace vc.cppcli.attributes.j
{
    /// <summary>
    /// Same shape as the attribute in vc.cppcli.attributes.e; the different namespace makes it a
    /// distinct type, so both can be applied to one assembly without a name clash.
    /// </summary>
    [global::System.AttributeUsage(global::System.AttributeTargets.Assembly, AllowMultiple = true)]
    internal class CppInlineNamespaceAttribute : global::System.Attribute
    {
        public CppInlineNamespaceAttribute(global::System.String A_0)
        {
        }
    }
}

/// <summary>
/// Size = 118 gives the struct its byte count; NativeCppClassAttribute marks it as a native type
/// whose members managed code does not see, and UnsafeValueTypeAttribute tells the runtime it holds
/// a buffer that could be overrun, so instances on the stack get overrun checks.
/// </summary>
[global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 118)]
[global::System.Runtime.CompilerServices.UnsafeValueTypeAttribute()]
[global::System.Runtime.CompilerServices.NativeCppClassAttribute()]
struct NativeStruct118
{
    long value;
}

/// <summary>
/// NativeStruct31 through NativeStruct58 follow the same pattern with one long field; only the Size
/// value differs, and the order in which the marker attributes are listed has no effect.
/// </summary>
[global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 31)]
[global::System.Runtime.CompilerServices.NativeCppClassAttribute()]
[global::System.Runtime.CompilerServices.UnsafeValueTypeAttribute()]
struct NativeStruct31
{
    long value;
}

[global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 33)]
[global::System.Runtime.CompilerServices.UnsafeValueTypeAttribute()]
[global::System.Runtime.CompilerServices.NativeCppClassAttribute()]
struct NativeStruct33
{
    long value;
}

[global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 35)]
[global::System.Runtime.CompilerServices.UnsafeValueTypeAttribute()]
[global::System.Runtime.CompilerServices.NativeCppClassAttribute()]
struct NativeStruct35
{
    long value;
}

[global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 36)]
[global::System.Runtime.CompilerServices.UnsafeValueTypeAttribute()]
[global::System.Runtime.CompilerServices.NativeCppClassAttribute()]
struct NativeStruct36
{
    long value;
}

[global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 37)]
[global::System.Runtime.CompilerServices.UnsafeValueTypeAttribute()]
[global::System.Runtime.CompilerServices.NativeCppClassAttribute()]
struct NativeStruct37
{
    long value;
}

[global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 38)]
[global::System.Runtime.CompilerServices.NativeCppClassAttribute()]
[global::System.Runtime.CompilerServices.UnsafeValueTypeAttribute()]
struct NativeStruct38
{
    long value;
}

[global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 39)]
[global::System.Runtime.CompilerServices.NativeCppClassAttribute()]
[global::System.Runtime.CompilerServices.UnsafeValueTypeAttribute()]
struct NativeStruct39
{
    long value;
}

[global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 40)]
[global::System.Runtime.CompilerServices.NativeCppClassAttribute()]
[global::System.Runtime.CompilerServices.UnsafeValueTypeAttribute()]
struct NativeStruct40
{
    long value;
}

[global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 42)]
[global::System.Runtime.CompilerServices.UnsafeValueTypeAttribute()]
[global::System.Runtime.CompilerServices.NativeCppClassAttribute()]
struct NativeStruct42
{
    long value;
}

[global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 43)]
[global::System.Runtime.CompilerServices.UnsafeValueTypeAttribute()]
[global::System.Runtime.CompilerServices.NativeCppClassAttribute()]
struct NativeStruct43
{
    long value;
}

[global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 44)]
[global::System.Runtime.CompilerServices.NativeCppClassAttribute()]
[global::System.Runtime.CompilerServices.UnsafeValueTypeAttribute()]
struct NativeStruct44
{
    long value;
}

[global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 46)]
[global::System.Runtime.CompilerServices.UnsafeValueTypeAttribute()]
[global::System.Runtime.CompilerServices.NativeCppClassAttribute()]
struct NativeStruct46
{
    long value;
}

[global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 47)]
[global::System.Runtime.CompilerServices.UnsafeValueTypeAttribute()]
[global::System.Runtime.CompilerServices.NativeCppClassAttribute()]
struct NativeStruct47
{
    long value;
}

[global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 51)]
[global::System.Runtime.CompilerServices.UnsafeValueTypeAttribute()]
[global::System.Runtime.CompilerServices.NativeCppClassAttribute()]
struct NativeStruct51
{
    long value;
}

[global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 58)]
[global::System.Runtime.CompilerServices.UnsafeValueTypeAttribute()]
[global::System.Runtime.CompilerServices.NativeCppClassAttribute()]
struct NativeStruct58
{
    long value;
}

/// <summary>
/// Twenty bytes with one int field; unlike the long-based structs above, it carries no
/// UnsafeValueTypeAttribute.
/// </summary>
[global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 20)]
[global::System.Runtime.CompilerServices.NativeCppClassAttribute()]
struct NativeIntStruct20First
{
    int value;
}

[global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 28)]
[global::System.Runtime.CompilerServices.NativeCppClassAttribute()]
struct NativeIntStruct28First
{
    int value;
}

[global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 12)]
[global::System.Runtime.CompilerServices.NativeCppClassAttribute()]
struct NativeIntStruct12First
{
    int value;
}

/// <summary>
/// Same size and layout as NativeIntStruct20First but a separate type, so a value of one cannot be
/// used where the other is expected.
/// </summary>
[global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 20)]
[global::System.Runtime.CompilerServices.NativeCppClassAttribute()]
struct NativeIntStruct20Second
{
    int value;
}

/// <summary>
/// Pairs with NativeIntStruct28First in the same way: 28 bytes each, two distinct types.
/// </summary>
[global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 28)]
[global::System.Runtime.CompilerServices.NativeCppClassAttribute()]
struct NativeIntStruct28Second
{
    int value;
}

[global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 36)]
[global::System.Runtime.CompilerServices.NativeCppClassAttribute()]
struct NativeIntStruct36
{
    int value;
}

[global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 44)]
[global::System.Runtime.CompilerServices.NativeCppClassAttribute()]
struct NativeIntStruct44
{
    int value;
}

/// <summary>
/// Pairs with NativeIntStruct12First: both are 12 bytes, which is three times the int field.
/// </summary>
[global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 12)]
[global::System.Runtime.CompilerServices.NativeCppClassAttribute()]
struct NativeIntStruct12Second
{
    int value;
}

/// <summary>
/// NativeLongStruct24First through NativeLongStruct24Seventh all share this 24-byte layout, three
/// times the long field, yet each is its own type.
/// </summary>
[global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 24)]
[global::System.Runtime.CompilerServices.NativeCppClassAttribute()]
struct NativeLongStruct24First
{
    long value;
}

[global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 24)]
[global::System.Runtime.CompilerServices.NativeCppClassAttribute()]
struct NativeLongStruct24Second
{
    long value;
}

[global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 24)]
[global::System.Runtime.CompilerServices.NativeCppClassAttribute()]
struct NativeLongStruct24Third
{
    long value;
}

[global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 24)]
[global::System.Runtime.CompilerServices.NativeCppClassAttribute()]
struct NativeLongStruct24Fourth
{
    long value;
}

[global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 24)]
[global::System.Runtime.CompilerServices.NativeCppClassAttribute()]
struct NativeLongStruct24Fifth
{
    long value;
}

[global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 24)]
[global::System.Runtime.CompilerServices.NativeCppClassAttribute()]
struct NativeLongStruct24Sixth
{
    long value;
}

[global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 24)]
[global::System.Runtime.CompilerServices.NativeCppClassAttribute()]
struct NativeLongStruct24Seventh
{
    long value;
}

/// <summary>
/// Forty bytes, five times the long field, of contents opaque to managed code.
/// </summary>
[global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 40)]
[global::System.Runtime.CompilerServices.NativeCppClassAttribute()]
struct AcCmColor
{
    long value;
}

/// <summary>
/// Eight bytes, exactly the size of its one long field.
/// </summary>
[global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 8)]
[global::System.Runtime.CompilerServices.NativeCppClassAttribute()]
struct AcCmColorBase
{
    long value;
}

/// <summary>
/// Sixteen bytes, twice the long field.
/// </summary>
[global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
[global::System.Runtime.CompilerServices.NativeCppClassAttribute()]
struct AcCmComplexColor
{
    long value;
}

/// <summary>
/// Four bytes, exactly one int.
/// </summary>
[global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4)]
[global::System.Runtime.CompilerServices.NativeCppClassAttribute()]
struct AcCmEntityColor
{
    int value;
}

/// <summary>
/// Four bytes, one int, opaque to managed code like the other native-class structs.
/// </summary>
[global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4)]
[global::System.Runtime.CompilerServices.NativeCppClassAttribute()]
struct AcCmTransparency
{
    int value;

    /// <summary>
    /// Same size as the enclosing struct, with its single int pinned at offset 0 by explicit
    /// layout, so both types describe one 32-bit value.
    /// </summary>
    [global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Explicit, Size = 4)]
    [global::System.Runtime.CompilerServices.NativeCppClassAttribute()]
    internal struct TransparencyValueView
    {
        [global::System.Runtime.InteropServices.FieldOffsetAttribute(0)]
        private int value;
    } // struct TransparencyValueView
} // struct AcCmTransparency

/// <summary>
/// Eight bytes, the same size as AcCmColorBase and AcDbDatabaseReactor, but a distinct type.
/// </summary>
[global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 8)]
[global::System.Runtime.CompilerServices.NativeCppClassAttribute()]
struct AcDbAuditInfo
{
    long value;
}

/// <summary>
/// Seventy-two bytes, nine times the long field.
/// </summary>
[global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 72)]
[global::System.Runtime.CompilerServices.NativeCppClassAttribute()]
struct AcDbColor
{
    long value;
}

[global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 8)]
[global::System.Runtime.CompilerServices.NativeCppClassAttribute()]
struct AcDbDatabaseReactor
{
    long value;
}

/// <summary>
/// Sixteen bytes; AcDbDxfFiler below has the same size but is a separate type.
/// </summary>
[global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
[global::System.Runtime.CompilerServices.NativeCppClassAttribute()]
struct AcDbDwgFiler
{
    long value;
}

[global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
[global::System.Runtime.CompilerServices.NativeCppClassAttribute()]
struct AcDbDxfFiler
{
    long value;
}

/// <summary>
/// Twenty-four bytes, the same size as the NativeLongStruct24 series but unrelated to it as a type.
/// </summary>
[global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 24)]
[global::System.Runtime.CompilerServices.NativeCppClassAttribute()]
struct AcDbEntity
{
    long value;
}

[global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 8)]
[global::System.Runtime.CompilerServices.NativeCppClassAttribute()]
struct AcDbEntityReactor
{
    long value;
}

/// <summary>
/// Forty-eight bytes, while AcDbExtents2d below is 32, so the two cannot stand in for each other
/// even by size.
/// </summary>
[global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 48)]
[global::System.Runtime.CompilerServices.NativeCppClassAttribute()]
struct AcDbExtents
{
    long value;
}

[global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 32)]
[global::System.Runtime.CompilerServices.NativeCppClassAttribute()]
struct AcDbExtents2d
{
    long value;
}

/// <summary>
/// Fifty-six bytes, seven times the long field.
/// </summary>
[global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 56)]
[global::System.Runtime.CompilerServices.NativeCppClassAttribute()]
struct AcDbFullSubentPath
{
    long value;
}
