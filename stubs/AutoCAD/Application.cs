// Stand-in for the .dwg host's application object: a plain host that shows the add-in's
// modeless dialogs.
using System.Windows.Forms;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public static class Application
    {
        /// <summary> Shows the form without blocking, as the host does beside its drawing window. </summary>
        public static void ShowModelessDialog(Form formToShow)
        {
            formToShow.Show();
        }
    }
}
