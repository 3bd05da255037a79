using Connectivity.Explorer.Framework;
using Connectivity.Services.ChangeOrder;

namespace Connectivity.Explorer.ChangeOrderObjects.Forum
{
    /// <summary>A comment of a change order, shown in the comments board.</summary>
    public class MessageExplorerObject : IExplorerObject
    {
        /// <summary>A comment whose change order is not known to the board.</summary>
        public MessageExplorerObject(Message message)
            : this(message, null)
        {
        }

        public MessageExplorerObject(Message message, ChangeOrder changeOrder)
        {
            Message = message;
            ChangeOrder = changeOrder;
        }

        public Message Message { get; private set; }
        public ChangeOrder ChangeOrder { get; private set; }

        public string Name
        {
            get { return Message.Title; }
        }

        public object ContainedObject
        {
            get { return Message; }
        }

        public void RefreshState()
        {
        }
    }
}
