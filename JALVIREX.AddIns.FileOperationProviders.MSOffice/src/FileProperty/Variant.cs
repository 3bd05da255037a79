/// <summary>
/// 
/// The explanation of COM VT (Variant Type)  constants comes from  MSDN.
/// http://msdn2.microsoft.com/en-us/library/aa380072.aspx .
/// </summary>

using System;
using System.Runtime.InteropServices;

namespace JALVIREX.AddIns.FileOperationProviders.MSOffice.FileProperty
{
    [StructLayout(LayoutKind.Explicit, Size = 33)] // 33 - allows for the tag, 3 reserve words and the union field.
    public struct Variant
    {
        [FieldOffset(0)]
        public System.Int16 vt;
        [FieldOffset(2)]
        private System.UInt16 wReserved1;
        [FieldOffset(4)]
        private System.UInt16 wReserved2;
        [FieldOffset(6)]
        private System.UInt16 wReserved3;
        [FieldOffset(8)]
        public System.IntPtr Ptr;
        [FieldOffset(8)]
        public Byte @byte;
        [FieldOffset(8)]
        public Int64 @long;
        [FieldOffset(8)]
        public double @double;

        public object ToObject()
        {
            // Converts by vt. String cases read the text and then free the buffer, so Ptr no
            // longer owns memory afterwards; VT_I4 keeps the low 32 bits of @long, VT_BOOL is true
            // for any nonzero byte, and empty or null give DBNull.
            switch ((VarEnum)this.vt)
            {
                case VarEnum.VT_LPSTR:
                    String retS = Marshal.PtrToStringAnsi(this.Ptr);
                    Marshal.FreeCoTaskMem(this.Ptr);
                    return retS;
                case VarEnum.VT_LPWSTR:
                    String retW = Marshal.PtrToStringUni(Ptr);
                    Marshal.FreeCoTaskMem(Ptr);
                    return retW;
                case VarEnum.VT_FILETIME:
                    return DateTime.FromFileTime(this.@long);
                case VarEnum.VT_I4:
                    return unchecked((int)this.@long);
                case VarEnum.VT_BOOL:
                    return Convert.ToBoolean(this.@byte);
                case VarEnum.VT_EMPTY:
                case VarEnum.VT_NULL:
                    return DBNull.Value;
                case VarEnum.VT_R8:
                    return Convert.ToDouble(this.@double);
            }
            // An unlisted type returns the boxed VarEnum value itself instead of data.
            return (VarEnum)this.vt;
        }

        /// <summary>
        /// Chooses the tag by the runtime type's simple name; types other than the six listed, such
        /// as Int64 or Single, leave vt and the union unchanged. It changes this struct and returns
        /// a copy, so callers assign the returned value.
        /// </summary>
        public Variant FromObject(object obj, bool UnicodeStrs)
        {
            switch (obj.GetType().Name)
            {
                case "String":
                    if (UnicodeStrs)
                    {
                        this.vt = (short)VarEnum.VT_LPWSTR;	//16 bit character Unicode string.
                        // Strings are copied to unmanaged HGlobal memory, which Clear frees.
                        this.Ptr = Marshal.StringToHGlobalUni((String)obj);
                    }
                    else
                    {
                        this.vt = (short)VarEnum.VT_LPSTR;   //8 bit character ANSI string.
                        this.Ptr = Marshal.StringToHGlobalAnsi((String)obj);
                    }
                    break;
                case "DateTime":
                    this.vt = (short)VarEnum.VT_FILETIME;	//FILETIME structure from Kernel32.dll
                    DateTime DT = (DateTime)obj;
                    // ToFileTime treats the DateTime as local time and stores it as a UTC FILETIME
                    // tick count.
                    this.@long = (DT).ToFileTime();
                    break;
                case "Boolean":
                    this.vt = (short)VarEnum.VT_BOOL;
                    // true becomes 1 and false becomes 0.
                    this.@byte = Convert.ToByte(obj);
                    break;
                case "Byte":
                    this.vt = (short)VarEnum.VT_UI1; //unsigned byte.
                    this.@byte = (byte)obj;
                    break;
                case "Int32":
                    this.vt = (short)VarEnum.VT_I4;	//32 bit signed Int 
                    // The int is sign-extended into the 64-bit field; ToObject reads back its low
                    // 32 bits.
                    this.@long = (int)obj;
                    break;
                case "Double":
                    this.vt = (short)VarEnum.VT_R8;	//64-bit double
                    this.@double = (double)obj;
                    break;
            }
            return this;
        }

        public VarEnum VarType
        {
            get { return (VarEnum)this.vt; }
        }

        public override string ToString()
        {
            // Goes through ToObject, so for string variants it also frees the buffer.
            return ToObject().ToString();
        }

        public void Clear()
        {
            // Only string tags own unmanaged memory here; vt is left unchanged.
            if (vt == (short)VarEnum.VT_LPWSTR || vt == (short)VarEnum.VT_LPSTR)
            {
                Marshal.FreeHGlobal(this.Ptr);
            }
        }
    }
}
