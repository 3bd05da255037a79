using System;
using System.Drawing;

namespace Connectivity.Explorer.Document
{
    /// <summary>
    /// The images of the compliance states in the status columns. No image files ship, so each is
    /// a blank 16-pixel placeholder.
    /// </summary>
    public static class ComplianceImages
    {
        private static readonly Func<Image> s_blank = () => new Bitmap(16, 16);

        public static Func<Image> NotCalculated { get { return s_blank; } }
        public static Func<Image> Compliant { get { return s_blank; } }
        public static Func<Image> NonCompliantFormat { get { return s_blank; } }
        public static Func<Image> NonCompliantWriteBack { get { return s_blank; } }
        public static Func<Image> NonCompliantWriteBackAndFormat { get { return s_blank; } }
        public static Func<Image> Pending { get { return s_blank; } }
        public static Func<Image> Error { get { return s_blank; } }
    }
}
