// Stand-in for the host's COM API interop: the host's user interface that add-ins extend (command
// definitions and categories, command bars, ribbons with tabs, panels and controls), its events,
// and the change definitions behind the host's command scripts.
using System.Collections;

namespace Inventor
{
    /// <summary>
    /// Declares fewer classifications than the interop's enumeration, so a value the host passes
    /// may match none of these names.
    /// </summary>
    public enum CommandTypesEnum
    {
        kShapeEditCmdType = 1,
        kQueryOnlyCmdType = 2,
        kNonShapeEditCmdType = 4,
    }

    public enum ButtonDisplayEnum
    {
        kDisplayTextInLearningMode = 17922,
        kAlwaysDisplayText = 17921,
        kNoTextWithIcon = 17923,
    }

    public enum CommandBarTypeEnum
    {
        kRegularCommandBar = 16129,
        kPopupCommandBarType = 16131,
    }

    public delegate void ButtonDefinitionSink_OnExecuteEventHandler(NameValueMap Context);
    public delegate void ButtonDefinitionSink_OnHelpEventHandler(NameValueMap Context, out HandlingCodeEnum HandlingCode);

    public partial interface ControlDefinition
    {
        string InternalName { get; }
        string DisplayName { get; }
        bool Enabled { get; set; }
        object StandardIcon { get; set; }
        object LargeIcon { get; set; }
    }

    public partial interface ProgressiveToolTip
    {
        string Title { get; set; }
        string Description { get; set; }
        string ExpandedDescription { get; set; }
        bool IsProgressive { get; set; }
        object Image { get; set; }
    }

    public partial interface ButtonDefinition : ControlDefinition
    {
        bool Pressed { get; set; }
        ProgressiveToolTip ProgressiveToolTip { get; }
        event ButtonDefinitionSink_OnExecuteEventHandler OnExecute;
        event ButtonDefinitionSink_OnHelpEventHandler OnHelp;
    }

    public partial interface ControlDefinitions : IEnumerable
    {
        /// <summary>The definition with the given internal name; an unknown name throws.</summary>
        ControlDefinition this[object Index] { get; }

        ButtonDefinition AddButtonDefinition(string DisplayName, string InternalName, CommandTypesEnum Classification, object ClientId = null, string DescriptionText = "", string ToolTipText = "", object StandardIcon = null, object LargeIcon = null, ButtonDisplayEnum ButtonDisplay = ButtonDisplayEnum.kDisplayTextInLearningMode);
    }

    public partial interface CommandCategory
    {
        string InternalName { get; }
        void Add(ControlDefinition Definition);
    }

    public partial interface CommandCategories : IEnumerable
    {
        CommandCategory Add(string DisplayName, string InternalName, object ClientId = null);
    }

    public partial interface CommandManager
    {
        ControlDefinitions ControlDefinitions { get; }
        CommandCategories CommandCategories { get; }
    }

    public partial interface CommandBarControl
    {
        string InternalName { get; }
    }

    public partial interface CommandBarControls : IEnumerable
    {
        /// <summary>The control with the given internal name; an unknown name throws.</summary>
        CommandBarControl this[object Index] { get; }
    }

    public partial interface CommandBar
    {
        string InternalName { get; }
        CommandBarControls Controls { get; }
    }

    public partial interface CommandBars : IEnumerable
    {
        CommandBar Add(string DisplayName, string InternalName, CommandBarTypeEnum BarType = CommandBarTypeEnum.kRegularCommandBar, object ClientId = null);
    }

    public partial interface CommandControl
    {
        string InternalName { get; }
        string KeyTip { get; set; }
        ControlDefinition ControlDefinition { get; }
        /// <summary>The controls inside a popup or split button; null for a plain button.</summary>
        CommandControls ChildControls { get; }
        void Delete();
    }

    public partial interface CommandControls : IEnumerable
    {
        /// <summary>The control with the given internal name, else null.</summary>
        CommandControl this[object Index] { get; }
        CommandControl AddButton(ButtonDefinition ButtonDefinition, bool UseLargeIcon = false, bool ShowText = false, string TargetControlInternalName = "", bool InsertBeforeTargetControl = false);
        CommandControl AddPopup(ControlDefinition ControlDefinition, ObjectCollection ButtonDefinitions, bool UseLargeIcon = false, bool ShowText = false, string TargetControlInternalName = "", bool InsertBeforeTargetControl = false);
        CommandControl AddSplitButton(ButtonDefinition DisplayedButtonDefinition, ObjectCollection ButtonDefinitions, bool UseLargeIcon = false, bool ShowText = false, string TargetControlInternalName = "", bool InsertBeforeTargetControl = false);
        CommandControl AddSeparator(string TargetControlInternalName = "", bool InsertBeforeTargetControl = false);
    }

    public partial interface RibbonPanel
    {
        string InternalName { get; }
        CommandControls CommandControls { get; }
        CommandControls SlideoutControls { get; }
        string SlideOutKeyTip { get; set; }
        void Delete();
    }

    public partial interface RibbonPanels : IEnumerable
    {
        int Count { get; }
        /// <summary>The panel with the given internal name, else null.</summary>
        RibbonPanel this[object Index] { get; }
        RibbonPanel Add(string DisplayName, string InternalName, string ClientId, string TargetPanelInternalName = "", bool InsertBeforeTargetPanel = false);
    }

    public partial interface RibbonTab
    {
        string InternalName { get; }
        Ribbon Parent { get; }
        bool Visible { get; set; }
        string KeyTip { get; set; }
        bool Contextual { get; set; }
        RibbonPanels RibbonPanels { get; }
    }

    public partial interface RibbonTabs : IEnumerable
    {
        /// <summary>The tab with the given internal name, else null.</summary>
        RibbonTab this[object Index] { get; }
        /// <summary>Adding a tab whose internal name is taken throws.</summary>
        RibbonTab Add(string DisplayName, string InternalName, string ClientId, string TargetTabInternalName = "", bool InsertBeforeTargetTab = false, bool Contextual = false);
    }

    public partial interface Ribbon
    {
        string InternalName { get; }
        bool Active { get; }
        RibbonTabs RibbonTabs { get; }
    }

    public partial interface Ribbons : IEnumerable
    {
        Ribbon this[object Index] { get; }
    }

    /// <summary>A modelling environment of the host (part, assembly, ...).</summary>
    public partial interface Environment
    {
        string InternalName { get; }
    }

    public delegate void UserInterfaceEventsSink_OnResetCommandBarsEventHandler(ObjectsEnumerator CommandBars, NameValueMap Context);
    public delegate void UserInterfaceEventsSink_OnEnvironmentChangeEventHandler(Environment Environment, EnvironmentStateEnum EnvironmentState, EventTimingEnum BeforeOrAfter, NameValueMap Context, out HandlingCodeEnum HandlingCode);
    public delegate void UserInterfaceEventsSink_OnResetRibbonInterfaceEventHandler(NameValueMap Context);

    public partial interface UserInterfaceEvents
    {
        event UserInterfaceEventsSink_OnResetCommandBarsEventHandler OnResetCommandBars;
        event UserInterfaceEventsSink_OnEnvironmentChangeEventHandler OnEnvironmentChange;
        event UserInterfaceEventsSink_OnResetRibbonInterfaceEventHandler OnResetRibbonInterface;
    }

    public partial interface UserInterfaceManager
    {
        CommandBars CommandBars { get; }
        Ribbons Ribbons { get; }
        CommandControls HelpControls { get; }
        CommandControls FileBrowserControls { get; }
        UserInterfaceEvents UserInterfaceEvents { get; }
    }

    /// <summary>The scriptable side of a command: what the host records and replays.</summary>
    public partial interface ChangeProcessorObject
    {
    }

    public partial interface ChangeProcessor : ChangeProcessorObject
    {
        bool Transact { get; set; }
    }

    public delegate void ChangeDefinitionSink_OnReplayEventHandler(NameValueMap Context, out ChangeProcessor ChangeProcessor);

    public partial interface ChangeDefinition
    {
        string InternalName { get; }
        ChangeProcessor CreateChangeProcessor();
        event ChangeDefinitionSink_OnReplayEventHandler OnReplay;
    }

    public partial interface ChangeDefinitions : IEnumerable
    {
        /// <summary>The definition with the given internal name; an unknown name throws.</summary>
        ChangeDefinition this[object Index] { get; }
        ChangeDefinition Add(string InternalName, string DisplayName);
    }

    public partial interface ChangeManager
    {
        /// <summary>The change definitions of the add-in with the given client id.</summary>
        ChangeDefinitions this[string ClientId] { get; }
        ChangeDefinitions Add(string ClientId);
    }
}
