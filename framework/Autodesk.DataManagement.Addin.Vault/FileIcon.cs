/*
 * Defines the five statuses a local file can have against the server, one shared FileIcon per
 * status with a coloured circle icon, and FileStatus, which pairs a file with its status. s_all
 * follows the Status enum's order, so a status's number is both its index into All and its
 * SortOrder, and FileStatus.GetIcon relies on that.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Autodesk.DataManagement.Addin.Framework.Currency;

namespace Autodesk.DataManagement.Addin.Vault
{
    /// <summary>
    /// The statuses a local file has against the server, in sort order, each with its icon (a
    /// coloured mark drawn here), description and tooltip.
    /// </summary>
    public class FileIcon : IFileIcon
    {
        public enum Status
        {
            NotInVault,
            UpToDate,
            LocallyModified,
            CheckedOutToMe,
            CheckedOutToOther
        }

        /// <summary>
        /// Must stay in Status order, because Of indexes this list by (int)status; CheckedOutToMe
        /// (3) fetches the blue entry.
        /// </summary>
        private static readonly IList<IFileIcon> s_all = new List<IFileIcon>
        {
            new FileIcon(Status.NotInVault, Color.White, "Not in vault", "The file is not in the vault."),
            new FileIcon(Status.UpToDate, Color.LimeGreen, "Checked in", "The local file matches the latest version in the vault."),
            new FileIcon(Status.LocallyModified, Color.Orange, "Checked in, edited locally", "The local file differs from the latest version in the vault."),
            new FileIcon(Status.CheckedOutToMe, Color.DodgerBlue, "Checked out to you", "You have the file checked out."),
            new FileIcon(Status.CheckedOutToOther, Color.Red, "Checked out to someone else", "Another user has the file checked out."),
        };

        private readonly Color m_color;
        private Icon m_icon;

        private FileIcon(Status status, Color color, string description, string tooltip)
        {
            FileStatus = status;
            m_color = color;
            Description = description;
            Tooltip = tooltip;
        }

        public static IList<IFileIcon> All
        {
            get { return s_all; }
        }

        public static IFileIcon Of(Status status)
        {
            // A status value outside 0 to 4 makes the list indexer throw
            // ArgumentOutOfRangeException.
            return s_all[(int)status];
        }

        public Status FileStatus { get; private set; }

        public int SortOrder
        {
            get { return (int)FileStatus; }
        }

        public string Description { get; private set; }
        public string Tooltip { get; private set; }

        public Icon Icon
        {
            get
            {
                // Drawn on first use and then cached; only these five shared instances exist, so
                // at most five icons are made.
                if (m_icon == null)
                {
                    using (Bitmap bitmap = new Bitmap(16, 16))
                    {
                        using (Graphics g = Graphics.FromImage(bitmap))
                        using (Brush brush = new SolidBrush(m_color))
                        {
                            g.Clear(Color.Transparent);
                            // A 12-pixel circle inset by 2 leaves a transparent border in the
                            // 16×16 bitmap, and the black outline keeps the white NotInVault mark
                            // visible.
                            g.FillEllipse(brush, 2, 2, 12, 12);
                            g.DrawEllipse(Pens.Black, 2, 2, 12, 12);
                        }
                        // Takes the icon handle while the bitmap is still alive, before the using
                        // block disposes it.
                        m_icon = Icon.FromHandle(bitmap.GetHicon());
                    }
                }
                return m_icon;
            }
        }
    }

    /// <summary> The status of one local file. </summary>
    public class FileStatus : IFileStatus
    {
        public FileStatus(IFile file, FileIcon.Status status)
        {
            File = file;
            Status = status;
        }

        public IFile File { get; private set; }
        public FileIcon.Status Status { get; private set; }

        public IFileIcon GetIcon(IDocument doc)
        {
            // Ignores doc, because the icon depends only on the status.
            return FileIcon.Of(Status);
        }
    }
}
