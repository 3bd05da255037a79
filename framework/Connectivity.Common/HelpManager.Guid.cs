namespace Connectivity.Common
{
    public partial class HelpManager
    {
        /// <summary> Opens the help page of a context id. </summary>
        public void RedirectHelp(string contextId)
        {
            RedirectHelp(contextId, null);
        }

        /// <summary> Opens the help page of a topic id (a help GUID) when one is given, else the topic's page. </summary>
        public void RedirectHelp(string topic, string subTopic, string helpId)
        {
            if (string.IsNullOrEmpty(helpId))
                RedirectHelp(topic, subTopic);
            else
                RedirectHelp(helpId, null);
        }
    }
}
