using Connectivity.Common;

namespace Connectivity.Explorer.Framework
{
    /// <summary> Opens a product's help at a topic (the product's main page when the topic is empty). </summary>
    public class HelpCommand
    {
        private readonly string m_productName;
        private readonly string m_topic;

        public HelpCommand(string productName, string topic)
        {
            m_productName = productName;
            m_topic = topic;
        }

        public void Execute()
        {
            HelpManager.Instance.RedirectHelp(m_productName, m_topic);
        }
    }
}
