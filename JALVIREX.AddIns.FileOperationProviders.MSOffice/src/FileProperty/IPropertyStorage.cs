using System;
using System.Runtime.InteropServices;

namespace JALVIREX.AddIns.FileOperationProviders.MSOffice.FileProperty
{
    /// <summary>
    /// The OLE property storage of one property set (ole32). The methods stand in their vtable
    /// order; the slots before the ones called are declared so the called ones bind right.
    /// </summary>
    [ComImport, Guid("00000138-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    interface IPropertyStorage
    {
        [PreserveSig]
        int ReadMultiple(uint cpspec, [In] ref PROPSPEC rgpspec, out Variant rgpropvar);

        [PreserveSig]
        int WriteMultiple(uint cpspec, [In] ref PROPSPEC rgpspec, [In] ref Variant rgpropvar, uint propidNameFirst);

        [PreserveSig]
        int DeleteMultiple(uint cpspec, [In] ref PROPSPEC rgpspec);
    }

    /// <summary>
    /// The enumerator of the property sets of a storage (ole32); handed back by
    /// IPropertySetStorage.Enum.
    /// </summary>
    [ComImport, Guid("0000013B-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    interface IEnumSTATPROPSETSTG
    {
    }
}
