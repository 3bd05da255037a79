// Stand-in for the flat-file listener and text formatter of Enterprise Library 6
// (Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners / .Formatters).
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Logging.Formatters;

namespace Microsoft.Practices.EnterpriseLibrary.Logging.Formatters
{
    public interface ILogFormatter
    {
        string Format(LogEntry log);
    }

    /// <summary>Replaces {timestamp}, {message}, {category}, {priority}, {eventid}, {severity},
    /// {title}, {newline} and {tab} in the template.</summary>
    public class TextFormatter : ILogFormatter
    {
        public TextFormatter(string template) { Template = string.IsNullOrEmpty(template) ? "{timestamp} {category} {severity}: {message}" : template; }
        public string Template { get; private set; }

        /// <summary>
        /// Only the tokens listed above are filled in; others that Enterprise Library's
        /// TextFormatter fills, such as {machine}, stay as written here.
        /// </summary>
        public string Format(LogEntry log)
        {
            return new StringBuilder(Template)
                .Replace("{timestamp}", log.TimeStamp.ToString("o"))
                .Replace("{message}", log.Message)
                .Replace("{category}", string.Join(", ", log.Categories))
                .Replace("{priority}", log.Priority.ToString())
                .Replace("{eventid}", log.EventId.ToString())
                .Replace("{severity}", log.Severity.ToString())
                .Replace("{title}", log.Title)
                .Replace("{newline}", Environment.NewLine)
                .Replace("{tab}", "\t")
                .ToString();
        }
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners
{
    /// <summary>Appends each entry, framed by the optional header and footer, to a file. A
    /// relative file name is taken from the application's base folder.</summary>
    public class FlatFileTraceListener : TraceListener
    {
        public FlatFileTraceListener(string fileName, string header, string footer, ILogFormatter formatter)
        {
            FileName = Path.IsPathRooted(fileName) ? fileName : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);
            Header = header;
            Footer = footer;
            Formatter = formatter;
        }

        public string FileName { get; private set; }
        public string Header { get; private set; }
        public string Footer { get; private set; }
        public ILogFormatter Formatter { get; private set; }

        public override void TraceData(TraceEventCache eventCache, string source, TraceEventType eventType, int id, object data)
        {
            LogEntry entry = data as LogEntry;
            string text = entry != null && Formatter != null ? Formatter.Format(entry) : Convert.ToString(data);
            StringBuilder sb = new StringBuilder();
            if (!string.IsNullOrEmpty(Header))
                sb.AppendLine(Header);
            sb.AppendLine(text);
            if (!string.IsNullOrEmpty(Footer))
                sb.AppendLine(Footer);
            Write(sb.ToString());
        }

        /// <summary>
        /// The stub opens, appends to and closes the file on every write, whereas Enterprise
        /// Library's FlatFileTraceListener keeps a writer open on the file.
        /// </summary>
        public override void Write(string message)
        {
            string dir = Path.GetDirectoryName(FileName);
            if (!string.IsNullOrEmpty(dir))
                Directory.CreateDirectory(dir);
            File.AppendAllText(FileName, message);
        }

        public override void WriteLine(string message)
        {
            Write(message + Environment.NewLine);
        }
    }
}
