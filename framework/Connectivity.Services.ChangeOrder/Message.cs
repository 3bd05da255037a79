using System;
using System.Collections.Generic;
using System.Linq;
using WS = Autodesk.Connectivity.WebServices;

namespace Connectivity.Services.ChangeOrder
{
    /// <summary>A comment on a change order, with its replies and attached files.</summary>
    public class Message
    {
        /// <summary>A new comment by the given user.</summary>
        public Message(string createUser, long createUserId)
        {
            CreateUser = createUser;
            CreateUserID = createUserId;
            CreateDate = DateTime.Now;
            Title = string.Empty;
            Content = string.Empty;
            AttachFileIds = new List<long>();
            ChildMessages = new List<Message>();
            IsNewMessage = true;
        }

        public Message(WS.Msg msg)
            : this(msg.CreateUserName, msg.CreateUserId)
        {
            MessageID = msg.Id;
            ParentID = msg.ParMsgId;
            Title = msg.Subject;
            Content = msg.MsgTxt;
            CreateDate = msg.CreateDate;
            State = msg.StateName;
            AttachFileIds = (msg.AttFileIds ?? new long[0]).ToList();
            IsNewMessage = false;
        }

        public long MessageID { get; set; }
        public long ParentID { get; set; }
        public string Title { get; set; }
        public string Content { get; set; }
        public string CreateUser { get; set; }
        public long CreateUserID { get; set; }
        public DateTime CreateDate { get; set; }
        /// <summary>The name of the change order's state when the comment was written.</summary>
        public string State { get; set; }
        public List<long> AttachFileIds { get; set; }
        public List<Message> ChildMessages { get; private set; }
        /// <summary>Not yet sent to the server.</summary>
        public bool IsNewMessage { get; set; }

        public WS.Msg ToServer()
        {
            return new WS.Msg { ParMsgId = ParentID, Subject = Title, MsgTxt = Content, AttFileIds = AttachFileIds.ToArray() };
        }
    }
}
