using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using WS = Autodesk.Connectivity.WebServices;

namespace Connectivity.Services.ChangeOrder
{
    /// <summary>
    /// A change order as the client shows and edits it: its values, state, workflow, routing, the
    /// activities its user may do now, the items and files it changes, its attachments and comments.
    /// </summary>
    public partial class ChangeOrder
    {
        private MessageBoard m_messageBoard;

        /// <summary>A new, unsaved change order.</summary>
        public ChangeOrder()
        {
            Title = string.Empty;
            Description = string.Empty;
            ApprovalDeadline = DateTime.Today.AddDays(7);
            Activities = new List<Activity>();
            AssociatedItemMasterIds = new List<long>();
            AssociatedFileMasterIds = new List<long>();
            AttachedFileMasterIds = new List<long>();
            AttachedFileVersionIds = new List<long>();
            ItemIterationIds = new List<long>();
            FileVersionIds = new List<long>();
            PropertyItems = new List<Connectivity.Request.Foundation.Currency.PropertyItem>();
        }

        public long Id { get; set; }
        public string Number { get; set; }

        /// <summary>The name the explorer shows: the number.</summary>
        public string Name
        {
            get { return Number; }
        }
        public string Title { get; set; }
        public string Description { get; set; }
        public DateTime ApprovalDeadline { get; set; }
        public DateTime CreatedDate { get; set; }
        public string CreateUserName { get; set; }
        public long StateId { get; set; }
        public string StateName { get; set; }
        public string StateDisplayName { get; set; }
        public DateTime StateEnteredDate { get; set; }
        public Workflow Workflow { get; set; }
        public Routing Routing { get; set; }
        /// <summary>The id of the order's comments board: the order's own id.</summary>
        public long ForumId { get; set; }
        /// <summary>The entity class name shown for change orders.</summary>
        public string EntityName
        {
            get { return "Change Order"; }
        }
        public ReviewStatusMode ReviewStatus { get; set; }
        /// <summary>Checked out for edit (by anyone).</summary>
        public bool Locked { get; set; }
        public string SubmittedByUserName { get; set; }
        public DateTime SubmitEnteredDate { get; set; }
        /// <summary>The activities the signed-in user may do on the order now.</summary>
        public List<Activity> Activities { get; set; }
        public List<long> AssociatedItemMasterIds { get; set; }
        public List<long> AssociatedFileMasterIds { get; set; }
        public List<long> AttachedFileMasterIds { get; set; }
        public List<long> AttachedFileVersionIds { get; set; }
        /// <summary>The latest iterations of the associated items.</summary>
        public List<long> ItemIterationIds { get; set; }
        /// <summary>The latest versions of the associated files.</summary>
        public List<long> FileVersionIds { get; set; }
        /// <summary>Values of the order's own properties (kept for the save call).</summary>
        public List<Connectivity.Request.Foundation.Currency.PropertyItem> PropertyItems { get; set; }

        /// <summary>The order's comments, read once from the server (a new order has none).</summary>
        public MessageBoard MsgBoard(Connection connection)
        {
            if (m_messageBoard == null)
            {
                IEnumerable<Message> messages = Id == 0 ? Enumerable.Empty<Message>()
                    : connection.WebServiceManager.ChangeOrderService.GetCommentsByChangeOrderId(Id).Select(m => new Message(m));
                m_messageBoard = new MessageBoard(messages);
            }
            return m_messageBoard;
        }
    }
}
