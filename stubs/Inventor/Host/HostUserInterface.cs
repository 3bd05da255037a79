// Stand-in for the host program itself (the CAD application), not rebuilt: the plain application's
// user interface for add-ins. Command definitions, categories, command bars and the ribbons
// ("ZeroDoc", "Part", "Assembly", "Drawing", "Presentation", "iFeatures", "UnknownDocument", each
// with the add-ins tab and the online tab) are kept as objects; nothing is drawn. A caller does the
// user's part: HostButtonDefinition.Execute presses a button, RaiseReady and RaiseOptionChange
// raise the application's events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Inventor
{
    public partial class HostApplication
    {
        private HostUserInterfaceManager m_ui;
        private HostCommandManager m_commands;
        private HostChangeManager m_changes;
        private HostApplicationEvents m_events;

        public _Document ActiveDocument
        {
            // The last document in OpenDocuments is taken as active, or null when none is open; in
            // Inventor the active document is the one in the active window, which need not be the
            // last opened.
            get { return OpenDocuments.LastOrDefault(); }
        }

        /// <summary>The add-ins the host knows, by class id ("{...}").</summary>
        public HostApplicationAddIns ApplicationAddIns { get; } = new HostApplicationAddIns();

        ApplicationAddIns Application.ApplicationAddIns
        {
            get { return ApplicationAddIns; }
        }

        public ApplicationEvents ApplicationEvents
        {
            get { return m_events ?? (m_events = new HostApplicationEvents()); }
        }

        public UserInterfaceManager UserInterfaceManager
        {
            get { return m_ui ?? (m_ui = new HostUserInterfaceManager()); }
        }

        public CommandManager CommandManager
        {
            get { return m_commands ?? (m_commands = new HostCommandManager()); }
        }

        public ChangeManager ChangeManager
        {
            get { return m_changes ?? (m_changes = new HostChangeManager()); }
        }

        public TransientObjects TransientObjects
        {
            get { return new HostTransientObjects(); }
        }

        public ThemeManager ThemeManager { get; } = new HostThemeManager();

        SoftwareVersion Application.SoftwareVersion
        {
            get { return new HostSoftwareVersion(); }
        }

        public GeneralOptions GeneralOptions { get; } = new HostGeneralOptions();

        /// <summary>The content library's access option, open by default.</summary>
        public HostContentCenterOptions ContentCenterOptions { get; } = new HostContentCenterOptions();

        ContentCenterOptions Application.ContentCenterOptions
        {
            get { return ContentCenterOptions; }
        }

        /// <summary>The plain host has no main window.</summary>
        public int MainFrameHWND
        {
            get { return 0; }
        }

        /// <summary>The host has finished starting (ApplicationEvents.OnReady).</summary>
        public void RaiseReady()
        {
            ((HostApplicationEvents)ApplicationEvents).RaiseReady();
        }

        /// <summary>The user changed the application options (ApplicationEvents.OnApplicationOptionChange).</summary>
        public void RaiseOptionChange()
        {
            ((HostApplicationEvents)ApplicationEvents).RaiseOptionChange();
        }
    }

    public partial class HostSoftwareVersion
    {
        public ProductEditionEnum ProductEdition
        {
            // The edition is fixed at Professional here, while Inventor reports the edition that
            // is installed.
            get { return ProductEditionEnum.kInventorProfessional; }
        }
    }

    public partial class HostTransientObjects
    {
        public ObjectCollection CreateObjectCollection(object Collection = null)
        {
            // The Collection argument is ignored, so the new collection always starts empty;
            // Inventor fills it from the collection passed in.
            return new HostObjectCollection();
        }
    }

    public class HostObjectCollection : List<object>, ObjectCollection, ObjectsEnumerator
    {
        void ObjectCollection.Add(object Object)
        {
            Add(Object);
        }
    }

    public class HostApplicationAddIn : ApplicationAddIn
    {
        public bool Activated { get; private set; }

        public void Activate()
        {
            Activated = true;
        }

        public void Deactivate()
        {
            Activated = false;
        }
    }

    public class HostApplicationAddIns : ApplicationAddIns
    {
        public readonly Dictionary<string, ApplicationAddIn> AddIns = new Dictionary<string, ApplicationAddIn>(StringComparer.OrdinalIgnoreCase);

        public ApplicationAddIn get_ItemById(string ClientId)
        {
            ApplicationAddIn addIn;
            return AddIns.TryGetValue(ClientId, out addIn) ? addIn : null;
        }
    }

    public class HostApplicationEvents : ApplicationEvents
    {
        public event ApplicationEventsSink_OnReadyEventHandler OnReady;
        public event ApplicationEventsSink_OnApplicationOptionChangeEventHandler OnApplicationOptionChange;

        internal void RaiseReady()
        {
            HandlingCodeEnum code;
            if (OnReady != null)
                OnReady(EventTimingEnum.kAfter, new HostNameValueMap(), out code);
        }

        internal void RaiseOptionChange()
        {
            HandlingCodeEnum code;
            if (OnApplicationOptionChange != null)
            {
                OnApplicationOptionChange(EventTimingEnum.kBefore, new HostNameValueMap(), out code);
                OnApplicationOptionChange(EventTimingEnum.kAfter, new HostNameValueMap(), out code);
            }
        }
    }

    public class HostTheme : Theme
    {
        public string Name { get; set; }
    }

    public class HostThemeManager : ThemeManager
    {
        /// <summary>
        /// The active theme is always named LightTheme in this stub; in Inventor it follows the
        /// theme the user has chosen.
        /// </summary>
        public Theme ActiveTheme { get; } = new HostTheme { Name = "LightTheme" };
    }

    public partial class HostGeneralOptions : GeneralOptions
    {
        /// <summary>
        /// Font name and size are fixed values here; Inventor reports the user's own settings.
        /// </summary>
        public string TextAppearance
        {
            get { return "Tahoma"; }
        }

        public double TextSize
        {
            get { return 8.25; }
        }
    }

    public class HostContentCenterOptions : ContentCenterOptions
    {
        public ContentCenterAccessOptionEnum AccessOption { get; set; } = ContentCenterAccessOptionEnum.kOpenAccessContentCenterOption;

        public void GetAccessOption(out ContentCenterAccessOptionEnum AccessOption, out string ConfigFileName)
        {
            AccessOption = this.AccessOption;
            ConfigFileName = string.Empty;
        }
    }

    /// <summary>A named list kept in insertion order; lookups by internal name.</summary>
    public class HostNamedList<T> : IEnumerable where T : class
    {
        internal readonly List<T> Items = new List<T>();
        private readonly Func<T, string> m_name;

        public HostNamedList(Func<T, string> name)
        {
            m_name = name;
        }

        public int Count
        {
            get { return Items.Count; }
        }

        public T Find(object name)
        {
            return Items.FirstOrDefault(i => m_name(i) == (name as string));
        }

        /// <summary>Puts the item before or after the named one, else at the end.</summary>
        internal T Insert(T item, string target, bool before)
        {
            int index = string.IsNullOrEmpty(target) ? -1 : Items.FindIndex(i => m_name(i) == target);
            if (index < 0)
                Items.Add(item);
            else
                Items.Insert(before ? index : index + 1, item);
            return item;
        }

        public IEnumerator GetEnumerator()
        {
            return Items.ToList().GetEnumerator();
        }
    }

    public class HostControlDefinition : ControlDefinition
    {
        public string InternalName { get; internal set; }
        public string DisplayName { get; internal set; }
        public string ClientId { get; internal set; }
        public bool Enabled { get; set; } = true;
        public object StandardIcon { get; set; }
        public object LargeIcon { get; set; }
    }

    public class HostProgressiveToolTip : ProgressiveToolTip
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public string ExpandedDescription { get; set; }
        public bool IsProgressive { get; set; }
        public object Image { get; set; }
    }

    public class HostButtonDefinition : HostControlDefinition, ButtonDefinition
    {
        public bool Pressed { get; set; }
        public ProgressiveToolTip ProgressiveToolTip { get; } = new HostProgressiveToolTip();
        public event ButtonDefinitionSink_OnExecuteEventHandler OnExecute;
        public event ButtonDefinitionSink_OnHelpEventHandler OnHelp;

        /// <summary>The user presses the button; a disabled button does nothing.</summary>
        public bool Execute()
        {
            if (!Enabled || OnExecute == null)
                return false;
            OnExecute(new HostNameValueMap());
            return true;
        }

        /// <summary>The user asks for the button's help.</summary>
        public void Help()
        {
            HandlingCodeEnum code;
            if (OnHelp != null)
                OnHelp(new HostNameValueMap(), out code);
        }
    }

    public class HostControlDefinitions : HostNamedList<ControlDefinition>, ControlDefinitions
    {
        public HostControlDefinitions() : base(d => d.InternalName) { }

        public ControlDefinition this[object Index]
        {
            get
            {
                ControlDefinition definition = Find(Index);
                if (definition == null)
                    throw new ArgumentException("No control definition " + Index);
                return definition;
            }
        }

        /// <summary>An internal name that is taken throws.</summary>
        public ButtonDefinition AddButtonDefinition(string DisplayName, string InternalName, CommandTypesEnum Classification, object ClientId = null, string DescriptionText = "", string ToolTipText = "", object StandardIcon = null, object LargeIcon = null, ButtonDisplayEnum ButtonDisplay = ButtonDisplayEnum.kDisplayTextInLearningMode)
        {
            if (Find(InternalName) != null)
                throw new ArgumentException("Control definition " + InternalName + " exists");
            // Classification, ToolTipText and ButtonDisplay are dropped, and DescriptionText lands
            // only on the tooltip; in Inventor the button definition keeps DescriptionText and
            // ToolTipText as its own properties.
            HostButtonDefinition definition = new HostButtonDefinition
            {
                DisplayName = DisplayName,
                InternalName = InternalName,
                ClientId = ClientId as string,
                StandardIcon = StandardIcon,
                LargeIcon = LargeIcon,
            };
            definition.ProgressiveToolTip.Description = DescriptionText;
            return (ButtonDefinition)Insert(definition, null, false);
        }
    }

    public class HostCommandCategory : CommandCategory
    {
        public readonly List<ControlDefinition> Definitions = new List<ControlDefinition>();
        public string InternalName { get; internal set; }

        public void Add(ControlDefinition Definition)
        {
            Definitions.Add(Definition);
        }
    }

    public class HostCommandCategories : HostNamedList<CommandCategory>, CommandCategories
    {
        public HostCommandCategories() : base(c => c.InternalName) { }

        public CommandCategory Add(string DisplayName, string InternalName, object ClientId = null)
        {
            // DisplayName and ClientId are dropped, unlike Inventor, where the category keeps its
            // DisplayName.
            return Insert(new HostCommandCategory { InternalName = InternalName }, null, false);
        }
    }

    public partial class HostCommandManager : CommandManager
    {
        public ControlDefinitions ControlDefinitions { get; } = new HostControlDefinitions();
        public CommandCategories CommandCategories { get; } = new HostCommandCategories();
    }

    public class HostCommandBar : CommandBar
    {
        public string InternalName { get; internal set; }
        public CommandBarControls Controls { get; } = new HostCommandBarControls();
    }

    public class HostCommandBarControls : HostNamedList<CommandBarControl>, CommandBarControls
    {
        public HostCommandBarControls() : base(c => c.InternalName) { }

        public CommandBarControl this[object Index]
        {
            get
            {
                CommandBarControl control = Find(Index);
                if (control == null)
                    throw new ArgumentException("No control " + Index);
                return control;
            }
        }
    }

    public class HostCommandBars : HostNamedList<CommandBar>, CommandBars
    {
        public HostCommandBars() : base(b => b.InternalName) { }

        public CommandBar Add(string DisplayName, string InternalName, CommandBarTypeEnum BarType = CommandBarTypeEnum.kRegularCommandBar, object ClientId = null)
        {
            // DisplayName, BarType and ClientId are dropped, unlike Inventor, where the command
            // bar keeps its DisplayName.
            return Insert(new HostCommandBar { InternalName = InternalName }, null, false);
        }
    }

    public class HostCommandControl : CommandControl
    {
        internal HostCommandControls Owner;
        public string InternalName { get; internal set; }
        public string KeyTip { get; set; }
        public ControlDefinition ControlDefinition { get; internal set; }
        public CommandControls ChildControls { get; internal set; }

        public void Delete()
        {
            Owner.Items.Remove(this);
        }
    }

    public class HostCommandControls : HostNamedList<CommandControl>, CommandControls
    {
        public HostCommandControls() : base(c => c.InternalName) { }

        public CommandControl this[object Index]
        {
            get { return Find(Index); }
        }

        /// <summary>
        /// UseLargeIcon and ShowText from the public Add methods never reach this helper, so no
        /// control records icon size or text display; in Inventor these set how the control is
        /// shown.
        /// </summary>
        private CommandControl Add(ControlDefinition definition, CommandControls children, string target, bool before)
        {
            HostCommandControl control = new HostCommandControl
            {
                Owner = this,
                ControlDefinition = definition,
                InternalName = definition == null ? null : definition.InternalName,
                ChildControls = children,
            };
            return Insert(control, target, before);
        }

        private static CommandControls Children(ObjectCollection definitions)
        {
            HostCommandControls children = new HostCommandControls();
            foreach (object definition in definitions)
                children.Add((ControlDefinition)definition, null, null, false);
            return children;
        }

        public CommandControl AddButton(ButtonDefinition ButtonDefinition, bool UseLargeIcon = false, bool ShowText = false, string TargetControlInternalName = "", bool InsertBeforeTargetControl = false)
        {
            return Add(ButtonDefinition, null, TargetControlInternalName, InsertBeforeTargetControl);
        }

        public CommandControl AddPopup(ControlDefinition ControlDefinition, ObjectCollection ButtonDefinitions, bool UseLargeIcon = false, bool ShowText = false, string TargetControlInternalName = "", bool InsertBeforeTargetControl = false)
        {
            return Add(ControlDefinition, Children(ButtonDefinitions), TargetControlInternalName, InsertBeforeTargetControl);
        }

        public CommandControl AddSplitButton(ButtonDefinition DisplayedButtonDefinition, ObjectCollection ButtonDefinitions, bool UseLargeIcon = false, bool ShowText = false, string TargetControlInternalName = "", bool InsertBeforeTargetControl = false)
        {
            return Add(DisplayedButtonDefinition, Children(ButtonDefinitions), TargetControlInternalName, InsertBeforeTargetControl);
        }

        public CommandControl AddSeparator(string TargetControlInternalName = "", bool InsertBeforeTargetControl = false)
        {
            return Add(null, null, TargetControlInternalName, InsertBeforeTargetControl);
        }
    }

    public class HostRibbonPanel : RibbonPanel
    {
        internal HostRibbonPanels Owner;
        public string InternalName { get; internal set; }
        public CommandControls CommandControls { get; } = new HostCommandControls();
        public CommandControls SlideoutControls { get; } = new HostCommandControls();
        public string SlideOutKeyTip { get; set; }

        public void Delete()
        {
            Owner.Items.Remove(this);
        }
    }

    public class HostRibbonPanels : HostNamedList<RibbonPanel>, RibbonPanels
    {
        public HostRibbonPanels() : base(p => p.InternalName) { }

        public RibbonPanel this[object Index]
        {
            get { return Find(Index); }
        }

        public RibbonPanel Add(string DisplayName, string InternalName, string ClientId, string TargetPanelInternalName = "", bool InsertBeforeTargetPanel = false)
        {
            if (Find(InternalName) != null)
                throw new ArgumentException("Ribbon panel " + InternalName + " exists");
            // DisplayName and ClientId are dropped, unlike Inventor, where the panel keeps its
            // DisplayName.
            return Insert(new HostRibbonPanel { Owner = this, InternalName = InternalName }, TargetPanelInternalName, InsertBeforeTargetPanel);
        }
    }

    public class HostRibbonTab : RibbonTab
    {
        public string InternalName { get; internal set; }
        public string DisplayName { get; internal set; }
        public Ribbon Parent { get; internal set; }
        public bool Visible { get; set; } = true;
        public string KeyTip { get; set; }
        public bool Contextual { get; set; }
        public RibbonPanels RibbonPanels { get; } = new HostRibbonPanels();
    }

    public class HostRibbonTabs : HostNamedList<RibbonTab>, RibbonTabs
    {
        private readonly Ribbon m_ribbon;

        public HostRibbonTabs(Ribbon ribbon) : base(t => t.InternalName)
        {
            m_ribbon = ribbon;
        }

        public RibbonTab this[object Index]
        {
            get { return Find(Index); }
        }

        public RibbonTab Add(string DisplayName, string InternalName, string ClientId, string TargetTabInternalName = "", bool InsertBeforeTargetTab = false, bool Contextual = false)
        {
            if (Find(InternalName) != null)
                throw new ArgumentException("Ribbon tab " + InternalName + " exists");
            return Insert(new HostRibbonTab { Parent = m_ribbon, InternalName = InternalName, DisplayName = DisplayName, Contextual = Contextual }, TargetTabInternalName, InsertBeforeTargetTab);
        }
    }

    public class HostRibbon : Ribbon
    {
        public HostRibbon(string internalName)
        {
            InternalName = internalName;
            HostRibbonTabs tabs = new HostRibbonTabs(this);
            // Each ribbon holds only these two tabs, so looking up any of Inventor's built-in tabs
            // by name gives null here, where Inventor would find it.
            tabs.Add("Add-Ins", "id_AddInsTab", null);
            tabs.Add("Online", "id_OnlineTab", null);
            RibbonTabs = tabs;
        }

        public string InternalName { get; private set; }
        public bool Active { get; set; }
        public RibbonTabs RibbonTabs { get; private set; }
    }

    public class HostRibbons : HostNamedList<Ribbon>, Ribbons
    {
        public HostRibbons() : base(r => r.InternalName)
        {
            foreach (string name in new[] { "ZeroDoc", "Part", "Assembly", "Drawing", "Presentation", "iFeatures", "UnknownDocument" })
                Insert(new HostRibbon(name) { Active = name == "ZeroDoc" }, null, false);
        }

        public Ribbon this[object Index]
        {
            get { return Find(Index); }
        }
    }

    public class HostUserInterfaceEvents : UserInterfaceEvents
    {
        public event UserInterfaceEventsSink_OnResetCommandBarsEventHandler OnResetCommandBars;
        public event UserInterfaceEventsSink_OnEnvironmentChangeEventHandler OnEnvironmentChange;
        public event UserInterfaceEventsSink_OnResetRibbonInterfaceEventHandler OnResetRibbonInterface;

        /// <summary>The host rebuilt its command bars.</summary>
        public void RaiseResetCommandBars()
        {
            if (OnResetCommandBars != null)
                OnResetCommandBars(new HostObjectCollection(), new HostNameValueMap());
        }

        /// <summary>The user reset the ribbon.</summary>
        public void RaiseResetRibbonInterface()
        {
            if (OnResetRibbonInterface != null)
                OnResetRibbonInterface(new HostNameValueMap());
        }
    }

    public class HostUserInterfaceManager : UserInterfaceManager
    {
        public CommandBars CommandBars { get; } = new HostCommandBars();
        public Ribbons Ribbons { get; } = new HostRibbons();
        public CommandControls HelpControls { get; } = new HostCommandControls();
        public CommandControls FileBrowserControls { get; } = new HostCommandControls();
        public UserInterfaceEvents UserInterfaceEvents { get; } = new HostUserInterfaceEvents();
    }

    public class HostChangeProcessor : ChangeProcessor
    {
        public bool Transact { get; set; } = true;
    }

    public class HostChangeDefinition : ChangeDefinition
    {
        public string InternalName { get; internal set; }
        public string DisplayName { get; internal set; }
        public event ChangeDefinitionSink_OnReplayEventHandler OnReplay;

        public ChangeProcessor CreateChangeProcessor()
        {
            return new HostChangeProcessor();
        }

        /// <summary>The host replays the command from a script.</summary>
        public ChangeProcessor Replay()
        {
            ChangeProcessor processor = null;
            if (OnReplay != null)
                OnReplay(new HostNameValueMap(), out processor);
            return processor;
        }
    }

    public class HostChangeDefinitions : HostNamedList<ChangeDefinition>, ChangeDefinitions
    {
        public HostChangeDefinitions() : base(d => d.InternalName) { }

        public ChangeDefinition this[object Index]
        {
            get
            {
                ChangeDefinition definition = Find(Index);
                if (definition == null)
                    throw new ArgumentException("No change definition " + Index);
                return definition;
            }
        }

        public ChangeDefinition Add(string InternalName, string DisplayName)
        {
            if (Find(InternalName) != null)
                throw new ArgumentException("Change definition " + InternalName + " exists");
            return Insert(new HostChangeDefinition { InternalName = InternalName, DisplayName = DisplayName }, null, false);
        }
    }

    public class HostChangeManager : ChangeManager
    {
        private readonly Dictionary<string, ChangeDefinitions> m_clients = new Dictionary<string, ChangeDefinitions>(StringComparer.OrdinalIgnoreCase);

        /// <summary>An add-in that added no definitions yet throws.</summary>
        public ChangeDefinitions this[string ClientId]
        {
            get { return m_clients[ClientId]; }
        }

        public ChangeDefinitions Add(string ClientId)
        {
            ChangeDefinitions definitions;
            if (!m_clients.TryGetValue(ClientId, out definitions))
                m_clients[ClientId] = definitions = new HostChangeDefinitions();
            return definitions;
        }
    }

    /// <summary>The site the host hands an add-in when it activates it.</summary>
    public class HostAddInSite : ApplicationAddInSite
    {
        public HostAddInSite(Application application)
        {
            Application = application;
        }

        public Application Application { get; private set; }
    }
}
