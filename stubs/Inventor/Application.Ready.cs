// Stand-in for the Inventor application object's Ready flag (Inventor.Application.Ready): whether the
// host has finished starting. The plain host stand-in is ready as soon as it exists.
namespace Inventor
{
    public partial interface Application
    {
        bool Ready { get; }
    }

    public partial class HostApplication
    {
        public bool Ready
        {
            get { return true; }
        }
    }
}
