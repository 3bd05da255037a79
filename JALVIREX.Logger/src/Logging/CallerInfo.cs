/*
 * Immutable holder for the caller member name, source file path and line number that LogMessage
 * carries and the notification forwarder passes on.
 */
namespace JALVIREX.Logger.Logging
{
    public class CallerInfo
    {
        public CallerInfo(string memberName, string sourceFilePath, int sourceLineNumber)
        {
            this.MemberName = memberName;
            this.SourceFilePath = sourceFilePath;
            this.SourceLineNumber = sourceLineNumber;
        }

        public string MemberName { get; private set; }
        public string SourceFilePath { get; private set; }
        public int SourceLineNumber { get; private set; }
    }
}
