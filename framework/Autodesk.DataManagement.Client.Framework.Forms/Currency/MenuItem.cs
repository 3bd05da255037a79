using System;

namespace Autodesk.DataManagement.Client.Framework.Forms.Currency
{
    /// <summary> An item a program adds to a framework dialog's context menu; its action runs when it is chosen. </summary>
    public class MenuItem
    {
        public enum MenuItemState
        {
            Enabled,
            Disabled
        }

        public MenuItem(string text, object image, Action<MenuItem, MenuItemState> action)
        {
            Text = text;
            Image = image;
            Action = action;
        }

        public string Text { get; private set; }
        public object Image { get; private set; }
        public Action<MenuItem, MenuItemState> Action { get; private set; }
    }
}
