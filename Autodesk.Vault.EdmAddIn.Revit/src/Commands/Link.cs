/*
 * Fills in the link-specific parts of the LinkImport flow: dialog caption, button text, help page,
 * a true link flag, the extension list and the file picker filters. GetSupportedTypes and
 * InitFilters take the same flag for whether projects are supported, and when it is true .rvt and
 * a project filter are added. The last filter matches every extension GetSupportedTypes returns
 * and is built from that list itself, so adding an extension there widens it with no other edit.
 */
using System.Collections.Generic;
using Autodesk.Revit.Attributes;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Settings;

namespace Autodesk.Vault.EdmAddIn.Revit.Commands;

using Resources = Autodesk.Vault.EdmAddIn.Revit.Resources.Resources;

/// <summary>
/// Link command: the shared link/import flow, linking models, CAD, DWF markups, IFC and images.
/// Models are offered only where the view takes them.
/// </summary>
[Regeneration(RegenerationOption.Manual),
Transaction(TransactionMode.Manual)]
internal class Link : LinkImport
{
    protected override string GetDialogCaption()
    {
        return Resources.LinkDialog_Caption;
    }

    protected override string GetDialogButton()
    {
        return Resources.LinkDialog_Button;
    }

    protected override string GetDialogHelpString()
    {
        return "ID_LINKFILEFROMVAULT_REVIT.htm";
    }

    protected override bool IsLinkCommand()
    {
        return true;
    }

    protected override List<string> GetSupportedTypes(bool isSupportedProjects)
    {
        var supportedTypes = new List<string> { ".dwg", ".dxf", ".dgn", ".sat", ".skp", ".dwf", ".dwfx", ".bmp", ".jpg", ".jpeg", ".png", ".tif", ".ifc", ".ifcXML", ".ifcZIP" };
        // Inserting at index 0 puts .rvt ahead of the 15 fixed extensions, giving 16 entries when
        // projects are supported and 15 otherwise.
        if (isSupportedProjects)
            supportedTypes.Insert(0, ".rvt");
        return supportedTypes;
    }

    protected override List<SelectEntitySettings.EntityFilter> InitFilters(bool supportProjects)
    {
        var filters = new List<SelectEntitySettings.EntityFilter>();
        // The project filter comes first only when projects are supported, matching the .rvt entry
        // GetSupportedTypes adds under the same flag.
        if (supportProjects)
            filters.Add(Filter(Resources.IDS_FILTER_REVIT_PROJECT_NAME, PROJECT_EXPR));
        filters.Add(Filter(Resources.IDS_FILTER_DWG, DWG_EXPR));
        filters.Add(Filter(Resources.IDS_FILTER_DXF, DXF_EXPR));
        filters.Add(Filter(Resources.IDS_FILTER_DGN, DGN_EXPR));
        filters.Add(Filter(Resources.IDS_FILTER_SAT, SAT_EXPR));
        filters.Add(Filter(Resources.IDS_FILTER_SKP, SKP_EXPR));
        filters.Add(Filter(Resources.IDS_FILTER_DWF, DWF_EXPR));
        filters.Add(Filter(Resources.IDS_FILTER_BMP, BMP_EXPR));
        filters.Add(Filter(Resources.IDS_FILTER_JPG, JPG_EXPR));
        filters.Add(Filter(Resources.IDS_FILTER_JPEG, JPEG_EXPR));
        filters.Add(Filter(Resources.IDS_FILTER_PNG, PNG_EXPR));
        filters.Add(Filter(Resources.IDS_FILTER_TIF, TIF_EXPR));
        filters.Add(Filter(Resources.IDS_FILTER_IFC, IFC_EXPR));
        filters.Add(Filter(Resources.IDS_FILTER_IFCXML, IFCXML_EXPR));
        filters.Add(Filter(Resources.IDS_FILTER_IFCZIP, IFCZIP_EXPR));
        // All link types, as GetSupportedTypes lists them.
        string all = @".*(" + string.Join("|", GetSupportedTypes(supportProjects).ConvertAll(ext => @"(\" + ext + ")")) + ")$";
        // Each extension becomes an escaped group and the groups are joined with |, so for .rvt
        // and .dwg alone the pattern is .*((\.rvt)|(\.dwg))$, anchored to the end of the name. The
        // filter's label also follows supportProjects.
        filters.Add(Filter(supportProjects ? Resources.IDS_FILTER_LINK_ALL_SUPPORT : Resources.IDS_FILTER_LINK_ALL_SUPPORT_MINUS_PROJECTS, all));
        return filters;
    }

    private static SelectEntitySettings.EntityFilter Filter(string name, string expression)
    {
        // Each filter matches entities of type FILE and lets the user select several at once.
        return new SelectEntitySettings.EntityRegularExpressionFilter(
            name, expression, "FILE", SelectEntitySettings.EntityFilter.MultiSelectFlag.SelectAllow);
    }
}
