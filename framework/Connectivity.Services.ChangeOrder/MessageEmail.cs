/*
 * Holds the user names, subject and body of one notification mail, each stored exactly as the
 * constructor receives it.
 */
namespace Connectivity.Services.ChangeOrder
{
    /// <summary>A notification mail sent with a comment.</summary>
    public partial class MessageEmail
    {
        public MessageEmail(string[] toUserNames, string subject, string body)
        {
            // The array reference is kept without copying, so later changes by the caller show
            // here; null is stored as null.
            ToUserNames = toUserNames;
            Subject = subject;
            Body = body;
        }

        public string[] ToUserNames { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
    }
}
