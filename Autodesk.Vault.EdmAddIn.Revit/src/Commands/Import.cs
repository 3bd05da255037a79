/*
 * Fills in the shared link/import command as its import variant: dialog caption, button text, help
 * topic, the extensions that may be imported and the filters the Vault file picker offers.
 * LinkImport calls these overrides while building the selection dialog. Because IsLinkCommand
 * returns false, the side bar opens in import mode and the chosen LinkOption is marked as an
 * import.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.Attributes;
using Autodesk.Vault.EdmAddIn.Revit.Resources;

using Autodesk.DataManagement.Client.Framework;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.Settings;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Settings;
using Autodesk.DataManagement.Client.Framework.Vault.Forms;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Results;
using Autodesk.DataManagement.Client.Framework.Library;

using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.Vault.EdmAddIn.Revit.Utils;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
using Autodesk.Vault.EdmAddIn.Revit.Common;

namespace Autodesk.Vault.EdmAddIn.Revit.Commands;

using Resources = Autodesk.Vault.EdmAddIn.Revit.Resources.Resources;

[Regeneration(RegenerationOption.Manual),
Transaction(TransactionMode.Manual)]
internal class Import : LinkImport
{
    protected override string GetDialogCaption()
    {
        return Resources.ImportDialog_Caption;
    }

    protected override string GetDialogButton()
    {
        return Resources.ImportDialog_Button;
    }

    protected override string GetDialogHelpString()
    {
        return "ID_IMPORTFILEFROMVAULT_REVIT.htm";
    }

    /// <summary>
    /// False makes LinkImport build the side bar in import mode and set LinkOption.IsLinkCommand to
    /// false.
    /// </summary>
    protected override bool IsLinkCommand()
    {
        return false;
    }

    /// <summary>
    /// The isSupportedProjects flag is ignored: the same ten extensions are returned for every view
    /// type, and .rvt is not among them.
    /// </summary>
    protected override List<string> GetSupportedTypes(bool isSupportedProjects)
    {
        return new List<string>
            {
                ".dwg",
                ".dxf",
                ".dgn",
                ".sat",
                ".skp",
                ".bmp",
                ".jpg",
                ".jpeg",
                ".png",
                ".tif"
            };
    }
    /// <summary>
    /// Builds eleven filters: one per extension, in the same order as GetSupportedTypes, then a
    /// combined filter covering all ten. supportProjects is ignored here as well.
    /// </summary>
    protected override List<SelectEntitySettings.EntityFilter> InitFilters(bool supportProjects)
    {
        // The pattern is anchored with $, so "site.dwg" matches and "site.dwg.bak" does not. It
        // must list the same extensions as GetSupportedTypes, or the combined filter and the type
        // list will disagree.
        const string filterNames = @".*((\.dwg)|(\.dxf)|(\.dgn)|(\.sat)|(\.skp)|(\.bmp)|(\.jpg)|(\.jpeg)|(\.png)|(\.tif))$";

        // One variable is reused for each new filter, and each filter is added before the variable
        // is assigned again.
        SelectEntitySettings.EntityRegularExpressionFilter filter = null;
        var filters = new List<SelectEntitySettings.EntityFilter>();

        // Autocad Type
        filter = new SelectEntitySettings.EntityRegularExpressionFilter(
            Resources.IDS_FILTER_DWG, DWG_EXPR, "FILE", SelectEntitySettings.EntityFilter.MultiSelectFlag.SelectAllow);
        // Every per-type filter targets "FILE" entities and allows multiple selection, matching
        // the shared patterns in LinkImport.
        filters.Add(filter);

        filter = new SelectEntitySettings.EntityRegularExpressionFilter(
            Resources.IDS_FILTER_DXF, DXF_EXPR, "FILE", SelectEntitySettings.EntityFilter.MultiSelectFlag.SelectAllow);
        filters.Add(filter);

        // Microstation Type
        filter = new SelectEntitySettings.EntityRegularExpressionFilter(
            Resources.IDS_FILTER_DGN, DGN_EXPR, "FILE", SelectEntitySettings.EntityFilter.MultiSelectFlag.SelectAllow);
        filters.Add(filter);

        // SAT, Sketchup
        filter = new SelectEntitySettings.EntityRegularExpressionFilter(
            Resources.IDS_FILTER_SAT, SAT_EXPR, "FILE", SelectEntitySettings.EntityFilter.MultiSelectFlag.SelectAllow);
        filters.Add(filter);

        filter = new SelectEntitySettings.EntityRegularExpressionFilter(
            Resources.IDS_FILTER_SKP, SKP_EXPR, "FILE", SelectEntitySettings.EntityFilter.MultiSelectFlag.SelectAllow);
        filters.Add(filter);

        // Image Formats
        filter = new SelectEntitySettings.EntityRegularExpressionFilter(
            Resources.IDS_FILTER_BMP, BMP_EXPR, "FILE", SelectEntitySettings.EntityFilter.MultiSelectFlag.SelectAllow);
        filters.Add(filter);

        filter = new SelectEntitySettings.EntityRegularExpressionFilter(
            Resources.IDS_FILTER_JPG, JPG_EXPR, "FILE", SelectEntitySettings.EntityFilter.MultiSelectFlag.SelectAllow);
        filters.Add(filter);

        filter = new SelectEntitySettings.EntityRegularExpressionFilter(
            Resources.IDS_FILTER_JPEG, JPEG_EXPR, "FILE", SelectEntitySettings.EntityFilter.MultiSelectFlag.SelectAllow);
        filters.Add(filter);

        filter = new SelectEntitySettings.EntityRegularExpressionFilter(
            Resources.IDS_FILTER_PNG, PNG_EXPR, "FILE", SelectEntitySettings.EntityFilter.MultiSelectFlag.SelectAllow);
        filters.Add(filter);

        filter = new SelectEntitySettings.EntityRegularExpressionFilter(
            Resources.IDS_FILTER_TIF, TIF_EXPR, "FILE", SelectEntitySettings.EntityFilter.MultiSelectFlag.SelectAllow);
        filters.Add(filter);

        // Import types
        filter = new SelectEntitySettings.EntityRegularExpressionFilter(
            Resources.IDS_FILTER_IMPORT, filterNames, "FILE", SelectEntitySettings.EntityFilter.MultiSelectFlag.SelectAllow);
        // The combined filter is added last, after the per-type entries.
        filters.Add(filter);

        return filters;
    }
}
