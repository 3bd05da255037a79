// Stand-in for the COM side of the host's Apprentice server: the host's server component is a COM
// object, and its callers release it with Marshal.ReleaseComObject. Here the component class
// extends a COM-imported class, so each instance is a real runtime-callable wrapper; the runtime
// creates it through the creation callback below, over a COM-callable wrapper of this process,
// since no COM server is registered.
using System.Runtime.InteropServices;

namespace Inventor
{
    /// <summary>The COM class the Apprentice server component is created as.</summary>
    [ComImport, Guid("0752ad86-704c-4563-9a60-e30915b36cac")]
    public class ApprenticeServerComObject
    {
    }

    public partial class ApprenticeServerComponentClass : ApprenticeServerComObject
    {
        static ApprenticeServerComponentClass()
        {
            ExtensibleClassFactory.RegisterObjectCreationCallback(outer => Marshal.GetIUnknownForObject(new object()));
        }
    }
}
