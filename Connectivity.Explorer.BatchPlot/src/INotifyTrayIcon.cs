/*
 * Contract for a tray icon that can be shown or hidden, show balloon tips with a click handler,
 * and expose its component and context menu.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Connectivity.Explorer.BatchPlot
{
    public interface INotifyTrayIcon
    {
        void Show();
        void Hide();
        void ShowBalloonTip(string title, string text, EventHandler onClick);

        Component NotifyComponent { get; }
        ContextMenuStrip ContextMenu { get; }
    }
}
