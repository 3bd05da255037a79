using System.Collections.Generic;

using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Repository;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Views.Layout.ViewInfo;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Lines;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Printing;

using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Common.BatchPlot;
using Connectivity.Common.Windows;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Document.Objects;
using Connectivity.Explorer.DocumentPS;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation;
using Connectivity.Request.Foundation.Accessors;
using Connectivity.Request.Foundation.Aspects;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Document.Presentation.ToolsHelpers;
using Connectivity.Request.Document.Presentation.WindowsForms;
using Connectivity.Explorer.Admin;
using Connectivity.Services.ChangeOrder;
using Connectivity.Services.Item;
using Connectivity.Services.LifeCyclesAndRevisions;
using System.Web.UI;
using DevExpress.Data;
using System.Security.Cryptography;
using Connectivity.ClientShared.Doc.Presentation.API.Control;
using Connectivity.Request.Document.Presentation.View;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Common.Print;
using static Connectivity.Explorer.Item.Helpers.ItemBulkUpdateResult;
using Connectivity.Explorer.Item.Helpers;
using Connectivity.Request.Document.Presentation.Helpers;

namespace Connectivity.Explorer.Item
{
   public static class TreeTableExtensionMethods
   {
      /// <summary>
      /// Linear search across every group for the first ItemUIObject whose occurrence path key
      /// equals the given key.
      /// </summary>
      public static ItemUIObject GetExplorerObjectByKey(this Dictionary<string, List<IExplorerObject>> treeTable, string key)
      {
         // The cost grows with the total count of displayed objects, since each one's key is
         // generated on every call.
         foreach (var treeElement in treeTable)
         {
            foreach (var explorerObject in treeElement.Value)
            {
               // Entries of other IExplorerObject types are skipped, and the first match in
               // dictionary enumeration order wins when keys repeat.
               if (explorerObject is ItemUIObject obj && obj.GenerateOccurrencePathKey() == key)
               {
                  return obj;
               }
            }
         }
         // Null when nothing matches, including for an empty table or a null key.
         return null;
      }
   }
}
