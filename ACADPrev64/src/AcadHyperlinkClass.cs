/*
 * Wraps a COM hyperlink object whose only member here is Delete, which the runtime forwards under
 * dispatch ID 4.
 */
namespace ACADPrev64
{
  using System;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;

  [Guid("BA1617E9-BEC7-4B20-B227-8F490B761242"), ClassInterface(ClassInterfaceType.None), ComImport]
  public class AcadHyperlinkClass : IAcadHyperlink, AcadHyperlink
  {
    // Methods
    [MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
    public virtual extern void Delete();
  }
}
