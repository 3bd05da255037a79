// Plain stand-in for the Autodesk.Revit.* host's user-interface API: ribbon panels and buttons.
// Images are kept as plain objects.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.UI
{
    public abstract class RibbonItemData
    {
        protected RibbonItemData(string name) { Name = name; }
        public string Name { get; }
        public string ToolTip { get; set; }
        public string LongDescription { get; set; }
        public object ToolTipImage { get; set; }
    }

    public class ButtonData : RibbonItemData
    {
        public ButtonData(string name, string text) : base(name) { Text = text; }
        public string Text { get; set; }
        public object Image { get; set; }
        public object LargeImage { get; set; }
    }

    public class PushButtonData : ButtonData
    {
        public PushButtonData(string name, string text, string assemblyName, string className) : base(name, text)
        {
            AssemblyName = assemblyName;
            ClassName = className;
        }

        public string AssemblyName { get; set; }
        public string ClassName { get; set; }
        public string AvailabilityClassName { get; set; }
    }

    public class SplitButtonData : ButtonData
    {
        public SplitButtonData(string name, string text) : base(name, text) { }
    }

    public abstract class RibbonItem
    {
        protected RibbonItem(RibbonItemData data)
        {
            Name = data.Name;
            ToolTip = data.ToolTip;
            LongDescription = data.LongDescription;
        }

        public string Name { get; }
        public string ItemText { get; set; }
        public string ToolTip { get; set; }
        public string LongDescription { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;

        /// <summary>
        /// Only PushButtonData and SplitButtonData are accepted here, and any other kind throws.
        /// The host API's AddItem also takes pulldown buttons, combo boxes, text boxes and radio
        /// button groups.
        /// </summary>
        internal static RibbonItem Create(RibbonItemData data)
        {
            if (data is PushButtonData)
            {
                return new PushButton((PushButtonData)data);
            }
            if (data is SplitButtonData)
            {
                return new SplitButton((SplitButtonData)data);
            }
            throw new Exceptions.ArgumentException("Unsupported ribbon item: " + data.GetType().Name);
        }
    }

    public class RibbonButton : RibbonItem
    {
        internal RibbonButton(ButtonData data) : base(data)
        {
            ItemText = data.Text;
            Image = data.Image;
            LargeImage = data.LargeImage;
        }

        public object Image { get; set; }
        public object LargeImage { get; set; }
    }

    public class PushButton : RibbonButton
    {
        internal PushButton(PushButtonData data) : base(data)
        {
            AssemblyName = data.AssemblyName;
            ClassName = data.ClassName;
            AvailabilityClassName = data.AvailabilityClassName;
        }

        public string AssemblyName { get; set; }
        public string ClassName { get; }
        public string AvailabilityClassName { get; set; }
    }

    public class PulldownButton : RibbonButton
    {
        private readonly List<PushButton> _items = new List<PushButton>();

        internal PulldownButton(ButtonData data) : base(data) { }

        public PushButton AddPushButton(PushButtonData data)
        {
            var button = new PushButton(data);
            _items.Add(button);
            return button;
        }

        public IList<RibbonItem> GetItems() { return _items.Cast<RibbonItem>().ToList(); }
    }

    public class SplitButton : PulldownButton
    {
        internal SplitButton(SplitButtonData data) : base(data) { }

        /// <summary>The button a click on the split button runs; the first one added until set.</summary>
        public PushButton CurrentButton
        {
            get { return _current ?? GetItems().OfType<PushButton>().FirstOrDefault(); }
            set { _current = value; }
        }

        private PushButton _current;
    }

    public class RibbonPanel
    {
        private readonly List<RibbonItem> _items = new List<RibbonItem>();

        internal RibbonPanel(string name) { Name = name; }

        public string Name { get; }
        /// <summary>
        /// The title is always the panel name in this stub. In the host API, Title can be set apart
        /// from Name.
        /// </summary>
        public string Title { get { return Name; } }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;

        public RibbonItem AddItem(RibbonItemData itemData)
        {
            if (_items.Any(i => i.Name == itemData.Name))
            {
                throw new Exceptions.ArgumentException("The panel already has an item named " + itemData.Name);
            }
            RibbonItem item = RibbonItem.Create(itemData);
            _items.Add(item);
            return item;
        }

        /// <summary>
        /// The items are added one after another, as AddItem does, with no stacking into a column
        /// as in the host API. If the second name is already on the panel, the first item stays
        /// added.
        /// </summary>
        public IList<RibbonItem> AddStackedItems(RibbonItemData item1, RibbonItemData item2)
        {
            return new List<RibbonItem> { AddItem(item1), AddItem(item2) };
        }

        public IList<RibbonItem> AddStackedItems(RibbonItemData item1, RibbonItemData item2, RibbonItemData item3)
        {
            return new List<RibbonItem> { AddItem(item1), AddItem(item2), AddItem(item3) };
        }

        /// <summary>
        /// Adds nothing in this stub, so GetItems holds no separator. In the host API, a separator
        /// appears on the panel.
        /// </summary>
        public void AddSeparator() { }

        public IList<RibbonItem> GetItems() { return _items.ToList(); }
    }
}
