/*
 * Starts the WPF application on an STA thread showing MainWindow.
 */
using System;
using System.Windows;

namespace DMProcessViewer
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            new Application().Run(new MainWindow());
        }
    }
}
