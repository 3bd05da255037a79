// Stand-in for the document server's change-order types (Autodesk.Connectivity.WebServices):
// change orders, their workflow (states and activities), routings with their members' roles,
// comments and the activity history.
using System;

namespace Autodesk.Connectivity.WebServices
{
    public partial class ChgOrder
    {
        public long Id { get; set; }
        public string Num { get; set; }
        public string Title { get; set; }
        public string Descr { get; set; }
        public long WorkflowId { get; set; }
        public long RoutingId { get; set; }
        public long StateId { get; set; }
        public DateTime StateEntered { get; set; }
        public DateTime ApprDeadline { get; set; }
        public DateTime CreateDate { get; set; }
        public long CreateUserId { get; set; }
        public string CreateUserName { get; set; }
        public DateTime LastModDate { get; set; }
        /// <summary>Set while a user has the order checked out for edit.</summary>
        public long EditUserId { get; set; }
        /// <summary>Set while a user has begun an activity on the order.</summary>
        public long ActivityUserId { get; set; }
        public long ActivityId { get; set; }
    }

    public partial class ChgOrderWorkflow
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string DispName { get; set; }
        public bool IsDflt { get; set; }
    }

    public partial class WorkflowState
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string DispName { get; set; }
    }

    /// <summary>A workflow transition: from one state to another, done by the holders of one routing role.</summary>
    public partial class ChgOrderActivity
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string DispName { get; set; }
        public long FromStateId { get; set; }
        public long ToStateId { get; set; }
        public long RoleId { get; set; }
    }

    public partial class RoutingRole
    {
        public long Id { get; set; }
        public string Name { get; set; }
    }

    public partial class ChgOrderRouting
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public long WorkflowId { get; set; }
        public bool ReqAllAppr { get; set; }
        public bool IsActive { get; set; }
        public bool IsDflt { get; set; }
    }

    /// <summary>One member's roles on a routing or on one change order (ChangeOrderId 0: the routing's own list).</summary>
    public partial class RoutingUserRoles
    {
        public long RoutingId { get; set; }
        public long ChangeOrderId { get; set; }
        public long UserId { get; set; }
        public string UserName { get; set; }
        public long[] RoleIds { get; set; }
    }

    /// <summary>A comment on a change order; ParMsgId is the comment it replies to (0: none).</summary>
    public partial class Msg
    {
        public long Id { get; set; }
        public long ParMsgId { get; set; }
        public long ChangeOrderId { get; set; }
        public string Subject { get; set; }
        public string MsgTxt { get; set; }
        public long CreateUserId { get; set; }
        public string CreateUserName { get; set; }
        public DateTime CreateDate { get; set; }
        public string StateName { get; set; }
        public long[] AttFileIds { get; set; }
    }

    public partial class EmailMsg
    {
        public string[] ToUserNames { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
    }

    /// <summary>A record tied to a change order: an item or file it changes (ItemMasterId/FileMasterId) or a file attached to it.</summary>
    public partial class ChangeOrderAssoc
    {
        public long ChangeOrderId { get; set; }
        public string EntityClassId { get; set; }
        public long MasterId { get; set; }
        public bool IsAttachment { get; set; }
    }

    public partial class ChangeOrderActivityRecord
    {
        public long ChangeOrderId { get; set; }
        public long ActivityId { get; set; }
        public string ActivityName { get; set; }
        public long FromStateId { get; set; }
        public long ToStateId { get; set; }
        public long UserId { get; set; }
        public string UserName { get; set; }
        public DateTime Date { get; set; }
    }
}
