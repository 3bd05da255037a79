using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// The drag cursor of the item drop targets: the item image with the text of the drop
    /// (e.g. "Add file links") beside the pointer. A cursor is built once per text and kept in
    /// the caller's cache across drag-over calls.
    /// </summary>
    public static class EnhancedCursorUtil
    {
        public static void DragOverEnhanced(Control control, DragDropEffects effects, object owner,
            ref Dictionary<string, Cursor> cachedCursors, string text, Image image, int padding)
        {
            if (cachedCursors == null)
                cachedCursors = new Dictionary<string, Cursor>();
            string key = effects + ":" + text;
            Cursor cursor;
            if (!cachedCursors.TryGetValue(key, out cursor))
            {
                cursor = CreateCursor(control, text, image, padding);
                cachedCursors[key] = cursor;
            }
            Cursor.Current = cursor;
        }

        private static Cursor CreateCursor(Control control, string text, Image image, int padding)
        {
            Font font = control != null ? control.Font : Control.DefaultFont;
            Size textSize = TextRenderer.MeasureText(text ?? string.Empty, font);
            int imageWidth = image == null ? 0 : image.Width;
            int height = System.Math.Max(textSize.Height, image == null ? 0 : image.Height) + 2 * padding;
            using (Bitmap bitmap = new Bitmap(imageWidth + textSize.Width + 3 * padding, height))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.Transparent);
                    if (image != null)
                        g.DrawImage(image, padding, padding, image.Width, image.Height);
                    TextRenderer.DrawText(g, text ?? string.Empty, font, new Point(imageWidth + 2 * padding, padding), SystemColors.ControlText);
                }
                return new Cursor(bitmap.GetHicon());
            }
        }
    }
}
