using System;
using System.Drawing;

namespace Connectivity.Request.Foundation.Currency
{
    /// <summary> A custom object kind defined on the server. </summary>
    public class CustomEntitySubtype : IDisposable
    {
        public CustomEntitySubtype(long id, string systemName, string displayName)
        {
            Id = id;
            SystemName = systemName;
            DisplayName = displayName;
        }

        public long Id { get; private set; }

        /// <summary> The kind's definition id (the same as <see cref="Id"/>). </summary>
        public long SubtypeId
        {
            get { return Id; }
        }

        public string SystemName { get; private set; }

        public string DisplayName { get; set; }

        /// <summary> The kind's display name for several objects. </summary>
        public string PluralDisplayName { get; set; }

        /// <summary> The kind's icon, null where the server keeps none. </summary>
        public Icon Icon { get; set; }

        /// <summary> The kind's icon at the size, or null where it has none. </summary>
        public Image GetImage(int width, int height)
        {
            if (Icon == null)
                return null;
            using (Icon sized = new Icon(Icon, width, height))
                return sized.ToBitmap();
        }

        /// <summary> A copy sharing the icon. </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }

        /// <summary> Disposes the icon. </summary>
        public void Dispose()
        {
            if (Icon != null)
                Icon.Dispose();
        }
    }
}
