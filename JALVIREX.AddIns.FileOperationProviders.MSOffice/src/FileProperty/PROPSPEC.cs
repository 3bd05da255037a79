/*
 * Mirrors a property specification as a 16-byte explicit layout: a kind tag at offset 0 and, at
 * offset 8, either a pointer to a Unicode name or a numeric property ID stored in the pointer
 * field.
 */
using System;
using System.Runtime.InteropServices;

namespace JALVIREX.AddIns.FileOperationProviders.MSOffice.FileProperty
{
    [StructLayout(LayoutKind.Explicit, CharSet = CharSet.Unicode, Size = 16)]
    public struct PROPSPEC
    {
        [FieldOffset(0)]
        public ulong ulKind;

        [FieldOffset(8)]
        public IntPtr Name_Or_ID;

        public string Name
        {
            get
            {
                if (ulKind == (ulong)PRPSPEC.PRSPEC_LPWSTR)
                {
                    return Marshal.PtrToStringUni(Name_Or_ID);
                }
                else if (ulKind == (ulong)PRPSPEC.PRSPEC_PROPID)
                {
                    // For ID kinds the pointer value is cast to int and shown as its PIDSI name;
                    // an ID with no PIDSI member prints as its number.
                    return ((PIDSI)(((IntPtr)Name_Or_ID).ToInt32())).ToString();
                }
                else
                {
                    return "INVALID";
                }
            }
        }
    }
}
