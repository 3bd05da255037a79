using CefSharp;

namespace Connectivity.Common.Utils
{
    /// <summary> Starts the embedded browser engine once, before the first browser control is made. </summary>
    public static class CefUtil
    {
        public static void CefInitialize()
        {
            if (!Cef.IsInitialized)
            {
                Cef.Initialize(new CefSettings());
            }
        }
    }
}
