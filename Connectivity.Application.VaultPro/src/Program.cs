/*
 * Starts the Pro client the same way, with visual styles on first and the running executable's
 * icon passed to ApplicationClass.
 */
using System;
using System.Drawing;

namespace Connectivity.Application.VaultPro
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            new ApplicationClass(Icon.ExtractAssociatedIcon(System.Windows.Forms.Application.ExecutablePath)).Run();
        }
    }
}
