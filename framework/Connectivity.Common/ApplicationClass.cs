using System.Drawing;

namespace Connectivity.Common
{
    /// <summary>
    /// Root of the client application classes; the instance created last is CommonApp.Instance.
    /// </summary>
    public abstract partial class ApplicationClass
    {
        protected ApplicationClass()
        {
            CommonApp.Instance = this;
            Capabilities = new Capabilities();
        }

        public Icon Icon { get; protected internal set; }

        public Capabilities Capabilities { get; private set; }
    }
}
