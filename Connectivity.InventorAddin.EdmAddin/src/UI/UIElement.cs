using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;

namespace Connectivity.InventorAddin.EdmAddin.UI
{
    /// <summary>
    /// One entry of the add-in's user interface (menu item, button, panel, tab) as the add-in
    /// defines it before it is put into the host's UI under its id's name.
    /// </summary>
    public class UIElement
    {
        /// <summary> The separator between entries (one shared instance). </summary>
        public static readonly UIElement Separator = new UIElement(ElementId.None);

        public UIElement(ElementId id)
        {
            Id = id;
            Visible = true;
        }

        /// <summary> A copy of another element under its own id (a variant). </summary>
        public UIElement(ElementId id, UIElement source)
            : this(id)
        {
            DisplayName = source.DisplayName;
            Description = source.Description;
            DetailedDescription = source.DetailedDescription;
            TooltipTitle = source.TooltipTitle;
            SmallIcon = source.SmallIcon;
            LargeIcon = source.LargeIcon;
            TooltipIcon = source.TooltipIcon;
            ShortcutKey = source.ShortcutKey;
            Visible = source.Visible;
        }

        public ElementId Id { get; private set; }

        /// <summary> The internal name the host knows the element by. </summary>
        public string IdInString
        {
            get { return Id.ToString(); }
        }

        public string DisplayName { get; set; }
        public string Description { get; set; }
        public string DetailedDescription { get; set; }
        public string TooltipTitle { get; set; }
        public Icon SmallIcon { get; set; }
        public Icon LargeIcon { get; set; }
        public Icon TooltipIcon { get; set; }
        public string ShortcutKey { get; set; }
        public bool Visible { get; set; }

        /// <summary> Takes the icons of the current theme again; an element of no command keeps its own. </summary>
        public virtual void RefreshIcon()
        {
        }
    }

    /// <summary> A button that runs one of the document-server commands (CommandId), or the add-in's own. </summary>
    public class RibbonButton : UIElement
    {
        public RibbonButton(ElementId id) : base(id) { }

        public Autodesk.DataManagement.Addin.Vault.Command.Id? CommandId { get; set; }
        public Orientation Orientation { get; set; }
        public Size Size { get; set; }

        /// <summary> Joins the button with the host's button it is placed beside into one split button. </summary>
        public bool MergeToSplitButton { get; set; }

        public override void RefreshIcon()
        {
            if (CommandId == null)
                return;
            Autodesk.DataManagement.Addin.Vault.Command.Impl command = Autodesk.DataManagement.Addin.Vault.Entry.CmdManager.GetCommand(CommandId.Value);
            SmallIcon = command.SmallIcon;
            LargeIcon = command.BigIcon;
        }
    }

    /// <summary> An element holding others in order (menu, panel, tab, slide-out). </summary>
    public class UIElementContainer : UIElement
    {
        private readonly List<UIElement> m_items = new List<UIElement>();

        public UIElementContainer(ElementId id) : base(id) { }

        public IEnumerable<UIElement> Items
        {
            get { return m_items; }
        }

        public void Add(UIElement element)
        {
            m_items.Add(element);
        }
    }

    public class RibbonTab : UIElementContainer
    {
        public RibbonTab(ElementId id) : base(id) { }
    }

    public class RibbonPanel : UIElementContainer
    {
        public RibbonPanel(ElementId id) : base(id) { }
    }

    /// <summary> The controls under a panel's slide-out. </summary>
    public class RibbonSlideOutControls : UIElementContainer
    {
        public RibbonSlideOutControls(ElementId id) : base(id) { }
    }

    /// <summary>
    /// Where an element goes in the host's UI: a path of internal names separated by '/' (ribbon,
    /// tab, panel, control, ...), and whether it goes before or after the last one named.
    /// </summary>
    public class ElementLocation
    {
        /// <summary> No place of its own: appended to its parent. </summary>
        public static readonly ElementLocation Ignore = new ElementLocation(string.Empty, false);

        public ElementLocation(string path, bool insertBefore)
        {
            Path = path;
            InsertBefore = insertBefore;
            TokenizedPath = new ReadOnlyCollection<string>(path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries));
        }

        public string Path { get; private set; }
        public bool InsertBefore { get; private set; }
        public ReadOnlyCollection<string> TokenizedPath { get; private set; }
    }
}
