using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.Services.Protocols;
using Autodesk.Connectivity.WebServices;
using Autodesk.Connectivity.WebServices.Store;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Library;
using Autodesk.DataManagement.Client.Framework.Vault.Results;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Services.ChangeOrder;
using Xunit;
using ChangeOrder = Connectivity.Services.ChangeOrder.ChangeOrder;
using PropertyItem = Connectivity.Request.Foundation.Currency.PropertyItem;
using PropertyDefinition = Connectivity.Request.Foundation.Currency.PropertyDefinition;
using RoutingRoleMap = Connectivity.Services.ChangeOrder.RoutingRoleMap;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ChangeOrderFW.Tests
{
    /// <summary>
    /// The change-order plug-in's (092) jobs on the back end that the plug-in's forms call: the
    /// orders' own and item-row properties saved with create and edit, the BOM children added
    /// with an item, numbering by scheme and moving an order to another routing.
    /// </summary>
    public class ChangeOrderBackEndTests : IDisposable
    {
        private readonly string m_dataFolder = Path.Combine(Path.GetTempPath(), "cofw-test-" + Guid.NewGuid().ToString("N"));
        private readonly Connection m_connection;
        private readonly COServices m_co = COServices.Instance;
        private readonly ChangeOrderMgr m_mgr;

        public ChangeOrderBackEndTests()
        {
            Environment.SetEnvironmentVariable(DocumentStore.DataFolderSetting, m_dataFolder);
            LogInResult result = ConnectionManager.LogIn("localhost", DocumentStore.DefaultVaultName, DocumentStore.AdministratorName, "", AuthenticationFlags.Standard, null);
            Assert.True(result.Success);
            m_connection = result.Connection;
            ChangeOrderMgr.Instance = null;
            m_mgr = ChangeOrderMgr.Instance;
            m_mgr.Connection = m_connection;
        }

        public void Dispose()
        {
            ChangeOrderMgr.Instance = null;
            Environment.SetEnvironmentVariable(DocumentStore.DataFolderSetting, null);
            if (Directory.Exists(m_dataFolder))
                Directory.Delete(m_dataFolder, true);
        }

        private Item AddItem(string title, params Item[] children)
        {
            ItemService items = m_connection.WebServiceManager.ItemService;
            Item item = items.AddItemRevision(0);
            item.Title = title;
            if (children.Length > 0)
                items.UpdateItemBOMAssociations(item.Id, children.Select(c => new ItemAssocParam { CldItemID = c.Id, Quant = 1, EditAct = BOMEditAction.ADD }).ToArray());
            return items.UpdateAndCommitItems(new[] { item }).Single();
        }

        private ChangeOrder Create(string title, IEnumerable<long> items, IEnumerable propertyItems = null, IEnumerable relatedItemProperties = null)
        {
            ChangeOrder draft = m_mgr.PreCreateChangeOrder();
            return m_mgr.AddChangeOrder(draft.Routing.Id, draft.Number, title, "", draft.ApprovalDeadline, items, null, null,
                propertyItems, relatedItemProperties, null, null);
        }

        [Fact]
        public void CreateAndEditSaveTheOrdersPropertiesAndItemRowProperties()
        {
            ChangeOrderService server = m_connection.WebServiceManager.ChangeOrderService;
            server.AddPropertyDefinition(ChangeOrderService.ChangeOrderClass, "Reason", DataType.String);
            server.AddPropertyDefinition(ChangeOrderService.ChangeOrderItemClass, "Disposition", DataType.String);
            PropertyDefinition reason = m_co.GetChangeOrderPropertyDefinitions(m_connection).Single();
            PropertyDefinition disposition = m_co.GetChangeOrderItemPropertyDefinitions(m_connection).Single();
            Item item = AddItem("bracket");

            ChangeOrder co = Create("With properties", new[] { item.MasterId },
                new List<PropertyItem> { new PropertyItem(0, reason, "cost") },
                new List<AssociationPropertyItem> { new AssociationPropertyItem(0, item.MasterId, disposition.Id, disposition.DataType, "scrap") });

            Assert.Equal("cost", m_mgr.GetPropertyItems(new List<long> { co.Id }, new List<long> { reason.Id }).Single().Value);
            AssociationPropertyItem row = m_co.GetChangeOrderItemRelatedProperties(m_connection, new List<long> { co.Id }, new List<long> { disposition.Id }, new List<long> { item.MasterId }).Single();
            Assert.Equal(co.Id, row.FromId);
            Assert.Equal("scrap", row.Value);

            // An edit changes the item row and takes the order's value off.
            m_mgr.EditChangeOrder(co.Id);
            m_mgr.UpdateChangeOrder(co.Id, co.Number, co.Title, co.Description, co.ApprovalDeadline, null, null, null, null, null, null,
                new List<PropertyItem>(), new List<long> { reason.Id },
                new List<AssociationPropertyItem> { new AssociationPropertyItem(co.Id, item.MasterId, disposition.Id, disposition.DataType, "rework") },
                new List<long>(), new List<Message>(), new List<MessageEmail>(), co.Routing.Id, null, null);
            Assert.Empty(m_co.GetPropertiesByChangeOrderId(m_connection, new List<long> { co.Id }, new List<long> { reason.Id }));
            Assert.Equal("rework", m_co.GetChangeOrderItemRelatedProperties(m_connection, new List<long> { co.Id }, new List<long> { disposition.Id }, new List<long> { item.MasterId }).Single().Value);
            // A property nobody defined is refused.
            Assert.Throws<SoapException>(() => m_co.UpdateChangeOrderProperties(m_connection, new[] { co.Id }, new[] { 999999L }, new object[] { "x" }));
        }

        [Fact]
        public void AddingAnItemBringsItsUnreleasedChildrenNotYetOnTheOrder()
        {
            Item grandChild = AddItem("screw");
            Item child = AddItem("plate", grandChild);
            Item onOrder = AddItem("nut");
            Item parent = AddItem("assembly", child, onOrder);
            ChangeOrder co = Create("Children", new[] { onOrder.MasterId });

            List<long> children = m_co.GetUnreleasedChildMasterIDsByItemMasterIDs(m_connection, co.Id, new List<long> { parent.MasterId }, true);
            Assert.Equal(new[] { child.MasterId, grandChild.MasterId }, children.ToArray());
            Assert.Equal(new[] { child.MasterId }, m_co.GetUnreleasedChildMasterIDsByItemMasterIDs(m_connection, co.Id, new List<long> { parent.MasterId }, false).ToArray());
        }

        [Fact]
        public void NumbersComeFromTheChosenScheme()
        {
            var scheme = m_co.GetNumberingSchemes(m_connection).Single(s => s.IsDefault);
            string first = m_mgr.GetChangeOrderNumberBySchemeId(scheme.SchemeID);
            string second = m_mgr.GetChangeOrderNumberBySchemeId(scheme.SchemeID);
            Assert.NotEqual(first, second);
            Assert.StartsWith("CO", second);
            Assert.Throws<SoapException>(() => m_mgr.GetChangeOrderNumberBySchemeId(scheme.SchemeID + 1000));
        }

        [Fact]
        public void MovingAnOrderToAnotherRoutingGivesItThatRoutingsMembers()
        {
            RoutingRoleDef approver = m_mgr.GetRoutingRoleDefs().Single(r => r.RoleName == "Approver");
            Routing other = m_mgr.AddRouting("Approvers only", false, new List<RoutingRoleMap> { new RoutingRoleMap { UserId = m_connection.UserID, RoleIds = new[] { approver.RoleId } } });
            ChangeOrder co = Create("Reroute", null);
            Assert.False(m_mgr.GetRoutings().Single(r => r.Id == other.Id).IsInUse);

            m_mgr.AlterChangeOrderRoutingMembers(co.Id, other.Id, new List<RoutingRoleMap>(), new List<RoutingRoleMap>());

            ChangeOrder read = m_co.GetChangeOrderById(m_connection, co.Id);
            Assert.Equal(other.Id, read.Routing.Id);
            Assert.Equal(new[] { approver.RoleId }, m_co.GetRoutingMembersByChangeOrderId(m_connection, co.Id).Members.Single().RoleIds);
            Assert.True(m_mgr.GetRoutings().Single(r => r.Id == other.Id).IsInUse);
            // A routing in use cannot be deleted.
            Assert.Throws<SoapException>(() => m_mgr.DeleteRouting(other.Id));
        }
    }
}
