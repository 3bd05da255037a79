namespace Connectivity.Services.ChangeOrder
{
    public partial class MessageEmail
    {
        /// <summary> The mail addresses typed beside the users the mail goes to. </summary>
        public string[] Recipients { get; set; }
    }
}
