/*
 * Wraps the framework's ReleaseComObject so that null or non-COM objects return -1 instead of
 * being passed on.
 */
namespace Connectivity.Services.Inventor
{
    using System.Runtime.InteropServices;
    public class Marshal
    {
        public static int ReleaseComObject(object o)
        {
            if (o != null && System.Runtime.InteropServices.Marshal.IsComObject(o))
            {
                return System.Runtime.InteropServices.Marshal.ReleaseComObject(o);
            }
            return -1;
        }
    }
}
