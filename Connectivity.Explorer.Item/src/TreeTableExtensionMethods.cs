/*
 * Searches a tree table, a dictionary from string to lists of explorer objects, for the item whose
 * generated occurrence path key equals a given key. It scans every list in dictionary enumeration
 * order and checks each object in turn.
 */
using System.Collections.Generic;

using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraPrinting;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Common.BatchPlot;
using Connectivity.Common.Windows;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Document.Objects;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Explorer.Admin;
using Connectivity.Services.ChangeOrder;
using Connectivity.Services.Item;
using System.Web.UI;
using DevExpress.Data;
using System.Security.Cryptography;
using Connectivity.Explorer.ChangeOrderObjects;

namespace Connectivity.Explorer.Item
{
   public static class TreeTableExtensionMethods
   {
      public static ItemUIObject GetExplorerObjectByKey(this Dictionary<string, List<IExplorerObject>> treeTable, string key)
      {
         foreach (var treeElement in treeTable)
         {
            foreach (var explorerObject in treeElement.Value)
            {
               // Objects that are not ItemUIObject are skipped; the first match wins, so if two
               // items share a key the one reached first is returned.
               if (explorerObject is ItemUIObject obj && obj.GenerateOccurrencePathKey() == key)
               {
                  return obj;
               }
            }
         }
         // Null means no item matched, including when the table is empty.
         return null;
      }
   }
}
