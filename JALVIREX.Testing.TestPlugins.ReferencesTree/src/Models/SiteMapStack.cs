/*
 * A stack of navigation items. Push attaches a select command built from the caller's action
 * before storing each item. Each SiteMapItem keeps an id, a status and its full path as tooltip
 * text, and takes the last backslash-separated segment of that path as its display name.
 */
using Autodesk.PresentationCore.ComponentModel;
using JALVIREX.Testing.TestPlugins.Core.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace JALVIREX.Testing.TestPlugins.ReferencesTree.Models
{
    internal class SiteMapStack : Stack<SiteMapItem>
    {
        /// <summary>
        /// Use this overload rather than the inherited Push. The base Push leaves
        /// SiteMapItemSelectCommand as it was.
        /// </summary>
        public void Push(SiteMapItem item, Action<object> selectAction)
        {
            item.SiteMapItemSelectCommand = new RelayCommand(selectAction);
            Push(item);
        }
    }

    internal class SiteMapItem
    {
        #region Properties

        public string SiteName { get; set; }
        public string TooltipText { get; set; }
        public StatusEnum Status { get; set; }
        public int InternalId { get; set; }
        public ICommand SiteMapItemSelectCommand { get; set; }
        #endregion

        #region Constructors

        public SiteMapItem(int refId, string fullPath)
            : this(refId, fullPath, StatusEnum.Ok)
        { }

        public SiteMapItem(int refId, string fullPath, StatusEnum status)
        {
            InternalId = refId;
            TooltipText = fullPath;
            Status = status;

            // Example: C:\x\y.dwg gives SiteName y.dwg. A path without backslashes is used whole,
            // and a path ending in a backslash gives an empty name.
            var paths = fullPath.Split('\\');
            if (paths.Length > 0)
                SiteName = paths.Last();
        }
        #endregion
    }
}
