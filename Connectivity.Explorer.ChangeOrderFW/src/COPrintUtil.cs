/*
 * Builds a plain-text summary of a change order and prints it or saves it to a text file. Print
 * asks for the sections, then builds the text with the current connection. It splits that text
 * into m_lines and resets the shared cursor m_nextLine. Next comes the print dialog, which leads
 * either to PrintToFile or to PrintPage. PrintPage runs once per page and advances the cursor.
 * BuildSummary takes the connection and options as arguments, so it can produce the text without
 * any dialog or printer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Application.VaultBase;
using Connectivity.Services.ChangeOrder;
using Message = Connectivity.Services.ChangeOrder.Message;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// Prints the summary of a change order: the sections chosen in the print-summary dialog
    /// (properties, records, comments, attached files, routing) as plain text pages.
    /// </summary>
    internal class COPrintUtil
    {
        private readonly ChangeOrder m_changeOrder;
        /// <summary>
        /// The summary split on '\n'. It is shared by PrintPage and PrintToFile and set afresh by
        /// each Print call.
        /// </summary>
        private string[] m_lines;
        /// <summary>
        /// Index of the next line to draw. It persists across PrintPage calls, so each page
        /// continues where the last one stopped.
        /// </summary>
        private int m_nextLine;

        public COPrintUtil(ChangeOrder changeOrder)
        {
            m_changeOrder = changeOrder;
        }

        /// <summary> Asks which sections to print, then prints them on the printer the user picks. </summary>
        public void Print(IWin32Window owner)
        {
            if (m_changeOrder == null)
                return;
            PrintCOSummary options;
            using (PrintCOSummaryDialog dialog = new PrintCOSummaryDialog(m_changeOrder))
            {
                // Cancelling returns before any text is built or any service is called.
                if (dialog.ShowDialog(owner) != DialogResult.OK)
                    return;
                options = dialog.PrintCOSummary;
            }

            // The summary ends with '\n', so Split yields a trailing empty line; for example
            // "A\nB\n" gives {"A", "B", ""}.
            m_lines = BuildSummary(ConnectionManager.Instance.Connection, options).Split('\n');
            // The reset lets a second Print call start again at the first line.
            m_nextLine = 0;
            using (PrintDocument document = new PrintDocument())
            using (PrintDialog printDialog = new PrintDialog())
            {
                document.DocumentName = m_changeOrder.Number;
                document.PrintPage += PrintPage;
                printDialog.Document = document;
                if (printDialog.ShowDialog(owner) != DialogResult.OK)
                    return;
                // When print-to-file is ticked, the file is written as text here instead of
                // sending the document to the printer.
                if (document.PrinterSettings.PrintToFile)
                    PrintToFile(owner);
                else
                    document.Print();
            }
        }

        /// <summary>
        /// Print to file: asks for the output file, as the print system does for its file port, and
        /// writes the summary's pages there as text (so it prints on a machine without printers).
        /// </summary>
        private void PrintToFile(IWin32Window owner)
        {
            using (SaveFileDialog fileDialog = new SaveFileDialog { Title = "Print to File", FileName = m_changeOrder.Number + ".txt" })
            {
                // Cancelling writes nothing, and WriteAllLines overwrites a file that already
                // exists.
                if (fileDialog.ShowDialog(owner) == DialogResult.OK)
                    System.IO.File.WriteAllLines(fileDialog.FileName, m_lines);
            }
        }

        /// <summary> The text of the summary: the title, then each chosen section. </summary>
        internal string BuildSummary(Connection connection, PrintCOSummary options)
        {
            StringBuilder text = new StringBuilder();
            // A null or empty report title falls back to the change order number.
            text.Append(string.IsNullOrEmpty(options.ReportTitleTextEdit) ? m_changeOrder.Number : options.ReportTitleTextEdit).Append('\n');
            if (options.PropertyListIsChecked)
            {
                Section(text, "Properties");
                Line(text, "Number", m_changeOrder.Number);
                Line(text, "Title", m_changeOrder.Title);
                Line(text, "Description", m_changeOrder.Description);
                Line(text, "State", m_changeOrder.StateDisplayName);
                Line(text, "Created By", m_changeOrder.CreateUserName);
                Line(text, "Created", m_changeOrder.CreatedDate.ToString());
                Line(text, "Approval Deadline", m_changeOrder.ApprovalDeadline.ToShortDateString());
                Line(text, "Routing", m_changeOrder.Routing == null ? string.Empty : m_changeOrder.Routing.Name);
            }
            if (options.AssociatedRecordsListIsChecked)
            {
                Section(text, "Records");
                // The item service is called only when there are item ids to look up.
                if (m_changeOrder.ItemIterationIds.Count > 0)
                    foreach (Autodesk.Connectivity.WebServices.Item item in connection.WebServiceManager.ItemService.GetItemsByIds(m_changeOrder.ItemIterationIds.ToArray()))
                        text.Append("  ").Append(item.ItemNum).Append(' ').Append(item.Title).Append('\n');
                // File names are listed in the same Records section, after the items.
                foreach (string fileName in FileNames(connection, m_changeOrder.FileVersionIds))
                    text.Append("  ").Append(fileName).Append('\n');
            }
            if (options.CommentsListIsChecked)
            {
                Section(text, "Comments");
                // Root messages start at depth 1; each reply level is indented two more spaces.
                foreach (Message message in m_changeOrder.MsgBoard(connection).RootMessages)
                    Comment(text, message, 1);
            }
            if (options.AttachfileListIsChecked)
            {
                Section(text, "Attached Files");
                foreach (string fileName in FileNames(connection, m_changeOrder.AttachedFileVersionIds))
                    text.Append("  ").Append(fileName).Append('\n');
            }
            if (options.RoutingListIsChecked)
            {
                Section(text, "Routing");
                RoutingMembers members = COServices.Instance.GetRoutingMembersByChangeOrderId(connection, m_changeOrder.Id);
                // Maps role id to role name so that members' role ids can be shown by name.
                Dictionary<long, string> roles = members.RoleDefs.ToDictionary(r => r.RoleId, r => r.RoleName);
                foreach (RoutingMember member in members.Members)
                    Line(text, member.UserName, string.Join(", ", (member.RoleIds ?? new long[0]).Where(roles.ContainsKey).Select(r => roles[r])));
            }
            return text.ToString();
        }

        private static IEnumerable<string> FileNames(Connection connection, List<long> fileVersionIds)
        {
            // A null or empty id list returns no names without calling the document service.
            if (fileVersionIds == null || fileVersionIds.Count == 0)
                return new string[0];
            return connection.WebServiceManager.DocumentService.GetFilesByIds(fileVersionIds.ToArray()).Select(f => f.Name);
        }

        private static void Section(StringBuilder text, string title)
        {
            // A blank line separates each section heading from the text above it.
            text.Append('\n').Append(title).Append('\n');
        }

        private static void Line(StringBuilder text, string name, string value)
        {
            text.Append("  ").Append(name).Append(": ").Append(value).Append('\n');
        }

        private static void Comment(StringBuilder text, Message message, int depth)
        {
            // Depth 1 gives an indent of two spaces, depth 2 gives four, and so on.
            text.Append(new string(' ', depth * 2)).Append(message.CreateUser).Append(" (").Append(message.CreateDate).Append("): ")
                .Append(message.Title).Append(" - ").Append(message.Content).Append('\n');
            foreach (Message reply in message.ChildMessages)
                Comment(text, reply, depth + 1);
        }

        private void PrintPage(object sender, PrintPageEventArgs e)
        {
            // A new font is made for each page and disposed when that page is done.
            using (Font font = new Font(FontFamily.GenericSansSerif, 10))
            {
                float y = e.MarginBounds.Top;
                float lineHeight = font.GetHeight(e.Graphics);
                // A line is drawn only if its full height fits above the bottom margin; with top
                // 100, bottom 1000 and line height 16, lines start at y = 100 through 980, so 56
                // fit.
                while (m_nextLine < m_lines.Length && y + lineHeight <= e.MarginBounds.Bottom)
                {
                    e.Graphics.DrawString(m_lines[m_nextLine++], font, Brushes.Black, e.MarginBounds.Left, y);
                    y += lineHeight;
                }
            }
            // True makes the print system raise PrintPage again for another page, which resumes at
            // m_nextLine.
            e.HasMorePages = m_nextLine < m_lines.Length;
        }
    }
}
