/*
 * Wraps a messaging-layer record (begin, end or break) in a bindable view model for the viewer's
 * grids. ToMessage picks the constructor by runtime type: the begin constructor copies process,
 * thread, timing, priority and severity data, while the end constructor carries only the id,
 * severity and end time. UpdateMessage later merges an end-built instance into its begin instance.
 * That merge sets EndTime, which recomputes Duration and records EndTimeOrig once, and also sets
 * Severity and merges custom properties. SystemProperties and CustomProperties are built lazily on
 * first read, after which the EndTime, Duration and Severity setters patch matching entries.
 * Static tables, shared by all instances, map system property names to display names and cell
 * templates, and map custom property columns onto the ten CustomPropertyValueN binding slots.
 */
using DataManagement.Common.Messaging.Viewer.Utils;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using DataManagement.Common.Messaging;
using System.Windows;
using System.ComponentModel;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace DataManagement.Common.Messaging.Viewer.Currency
{
    /// <summary>
    /// Message class is used by other components of the DataManagement.Common.Messaging.Viewer, 
    /// supports notify property changed.
    /// </summary>
    public class Message : NotifyPropertyChangedAbstractBase
    {
        /// <summary>
        /// The wrapped record: a Messaging.Message for begin-built instances and the MessageEnd for
        /// end-built ones. The StyleForegroundColor setter writes ViewStyle back into it, so it
        /// must be assigned before that setter changes the colour.
        /// </summary>
        protected MessageBase m_message = null;

        /// <summary>
        /// Set only by UpdateMessage, and only when the merged instance wraps a MessageEnd; it is
        /// exposed through MessageEndBase.
        /// </summary>
        protected MessageBase m_messageEnd = null;

        /// <summary>
        /// Lazily builds the shared map from system property name to column display name, under
        /// staticLock. Most names map to themselves, but a few get short labels. For example,
        /// "Severity" becomes "Sev" and "SequentialId" becomes "SeqId". The OrdinalIgnoreCase
        /// comparer means "severity" finds the same entry.
        /// </summary>
        private static Dictionary<string, string> GetSystemPropBindingsDict()
        {
            if (m_systemPropSysName_to_DisplayName == null)
            {
                lock (staticLock)
                {
                    // Dictionary.Add throws on a duplicate key, so each Names value may be added
                    // only once below, and display names should stay distinct so that
                    // GetSystemNameFromDisplayName's reverse lookup is unambiguous.
                    m_systemPropSysName_to_DisplayName = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    m_systemPropSysName_to_DisplayName.Add(MessageSystemProperties.Names.ProcessName.ToString(), MessageSystemProperties.Names.ProcessName.ToString());
                    m_systemPropSysName_to_DisplayName.Add(MessageSystemProperties.Names.ProcessFileName.ToString(), MessageSystemProperties.Names.ProcessFileName.ToString());
                    // MsgId is shown under the label "Id"; GetSystemNameFromDisplayName maps "Id"
                    // back to MsgId.
                    m_systemPropSysName_to_DisplayName.Add(MessageSystemProperties.Names.MsgId.ToString(), "Id");
                    m_systemPropSysName_to_DisplayName.Add(MessageSystemProperties.Names.ParentMsgId.ToString(), MessageSystemProperties.Names.ParentMsgId.ToString());
                    m_systemPropSysName_to_DisplayName.Add(MessageSystemProperties.Names.SequentialId.ToString(), "SeqId");
                    m_systemPropSysName_to_DisplayName.Add(MessageSystemProperties.Names.Thread.ToString(), "Thd");
                    m_systemPropSysName_to_DisplayName.Add(MessageSystemProperties.Names.ThreadDescription.ToString(), MessageSystemProperties.Names.ThreadDescription.ToString());
                    m_systemPropSysName_to_DisplayName.Add(MessageSystemProperties.Names.ThreadInstanceId.ToString(), MessageSystemProperties.Names.ThreadInstanceId.ToString());
                    m_systemPropSysName_to_DisplayName.Add(MessageSystemProperties.Names.ParentThread.ToString(), MessageSystemProperties.Names.ParentThread.ToString());
                    m_systemPropSysName_to_DisplayName.Add(MessageSystemProperties.Names.ParentThreadInstanceId.ToString(), MessageSystemProperties.Names.ParentThreadInstanceId.ToString());
                    m_systemPropSysName_to_DisplayName.Add(MessageSystemProperties.Names.ParentThreadDescription.ToString(), MessageSystemProperties.Names.ParentThreadDescription.ToString());
                    m_systemPropSysName_to_DisplayName.Add(MessageSystemProperties.Names.Category.ToString(), MessageSystemProperties.Names.Category.ToString());
                    m_systemPropSysName_to_DisplayName.Add(MessageSystemProperties.Names.Message.ToString(), "Message");
                    m_systemPropSysName_to_DisplayName.Add(MessageSystemProperties.Names.SubCategory.ToString(), "Sub Cat");
                    m_systemPropSysName_to_DisplayName.Add(MessageSystemProperties.Names.Start.ToString(), "Start");
                    m_systemPropSysName_to_DisplayName.Add(MessageSystemProperties.Names.End.ToString(), "End");
                    m_systemPropSysName_to_DisplayName.Add(MessageSystemProperties.Names.EndOrig.ToString(), "EndOrig");
                    m_systemPropSysName_to_DisplayName.Add(MessageSystemProperties.Names.Duration.ToString(), MessageSystemProperties.Names.Duration.ToString());
                    m_systemPropSysName_to_DisplayName.Add(MessageSystemProperties.Names.Priority.ToString(), MessageSystemProperties.Names.Priority.ToString());
                    m_systemPropSysName_to_DisplayName.Add(MessageSystemProperties.Names.Severity.ToString(), "Sev");
                }
            }
            return m_systemPropSysName_to_DisplayName;
        }
        /// <summary>
        /// Guards the first-time construction of both static lookup dictionaries.
        /// </summary>
        private static object staticLock = new object();

        /// <summary>
        /// Lazily builds the map from system property name to the name of a cell template resource.
        /// Only Severity has an entry ("MessageSeverityCellTemplate"), so every other system name
        /// makes TryGetCellTemplateFromSystemName return false.
        /// </summary>
        private static Dictionary<string, string> GetSystemPropResourceTemplateDict()
        {
            if (m_systemPropSysName_to_ResourceTemplate == null)
            {
                lock (staticLock)
                {
                    m_systemPropSysName_to_ResourceTemplate = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    m_systemPropSysName_to_ResourceTemplate.Add(MessageSystemProperties.Names.Severity.ToString(), "MessageSeverityCellTemplate");
                }
            }
            return m_systemPropSysName_to_ResourceTemplate;
        }
        /// <summary>
        /// Both tables stay null until their Get...Dict method first runs and are then reused for
        /// the life of the process.
        /// </summary>
        private static Dictionary<string, string> m_systemPropSysName_to_DisplayName = null;
        private static Dictionary<string, string> m_systemPropSysName_to_ResourceTemplate = null;

        /// <summary>
        /// For System properties, returns the Display Name for a given System Name
        /// </summary>
        public static string GetDisplayNameFromSystemName(MessageSystemProperties.Names nameEnum)
        {
            string binding = string.Empty;

            try
            {
                // The indexer throws KeyNotFoundException for any enum value not added in
                // GetSystemPropBindingsDict. The catch then reports the failure and returns the
                // empty string.
                binding = GetSystemPropBindingsDict()[nameEnum.ToString()];
            }
            catch (Exception exc)
            {
                // MessageBox.Show blocks the calling thread until the user dismisses the box, so
                // this path is only suitable on a UI thread.
                MessageBox.Show("GetDisplayNameFromSystemName Failed for " + nameEnum.ToString() + Environment.NewLine + exc.ToString());
            }

            return binding;
        }

        /// <summary>
        /// For System properties, returns the Display Name for a given System Name
        /// </summary>
        public static string GetDisplayNameFromSystemName(string systemName)
        {
            string displayName = string.Empty;

            // TryGetValue sets displayName to null on a miss, so the fallback returns the input
            // unchanged. For example, "Severity" gives "Sev", "MyProp" gives "MyProp", and a null
            // systemName makes Dictionary throw ArgumentNullException.
            if (!GetSystemPropBindingsDict().TryGetValue(systemName, out displayName))
                displayName = systemName;

            return displayName;
        }

        /// <summary>
        /// If prop is system property returns the Display Name for a given System Name. 
        /// If prop is does not hae a System Property, just returns its displayname, if not null
        /// </summary>
        public static string GetDisplayNameFromProperty(Property prop)
        {
            string displayName = string.Empty;

            // prop must not be null. System properties go through the display-name table with the
            // same fallback as above, while custom properties keep their own DisplayName.
            if (prop.IsSystem)
            {
                if (!GetSystemPropBindingsDict().TryGetValue(prop.SystemName, out displayName))
                    displayName = prop.SystemName;
            }
            else
            {
                displayName = prop.DisplayName;
            }
            return displayName;
        }

        /// <summary>
        /// For System properties, returns the Display Name for a given System Name
        /// </summary>
        public static bool TryGetDisplayNameFromSystemName(string sysPropName, out string binding)
        {
            // Returns false with binding set to null when the name is not a known system property;
            // the lookup ignores case.
            return GetSystemPropBindingsDict().TryGetValue(sysPropName, out binding);
        }

        /// <summary>
        /// For System properties, returns the default cell template name
        /// </summary>
        public static bool TryGetCellTemplateFromSystemName(string sysPropName, out string template)
        {
            // Only "Severity" (in any letter case) returns true, with template set to
            // "MessageSeverityCellTemplate".
            return GetSystemPropResourceTemplateDict().TryGetValue(sysPropName, out template);
        }

        /// <summary>
        /// Check if the property is a System Property
        /// </summary>
        public static bool IsSystemProperty(string sysPropName)
        {
            // Membership is decided by the case-insensitive key comparer, so "THREAD" counts as a
            // system property.
            return GetSystemPropBindingsDict().ContainsKey(sysPropName);
        }

        /// <summary>
        /// For System properties, returns the System Name for a given Display Name
        /// </summary>
        public static string GetSystemNameFromDisplayName(string displayName)
        {
            // Reverse lookup from display label to system name, falling back to the input.
            // ContainsValue compares case-sensitively, so the loop only runs on an exact-case
            // label. For example, "Sev" gives "Severity", while "sev" is returned unchanged even
            // though the loop itself would ignore case.
            string systemName = displayName;

            if (GetSystemPropBindingsDict().ContainsValue(displayName))
            {
                foreach (KeyValuePair<string, string> de in GetSystemPropBindingsDict())
                {
                    if (string.Compare(de.Value, displayName, true) == 0)
                    {
                        systemName = de.Key;
                        break;
                    }
                }
            }
            return systemName;
        }

        /// <summary>
        /// Default text colour in #AARRGGBB form (opaque black). The StyleForegroundColor setter
        /// compares against it, ignoring case, to decide whether a message has a custom style.
        /// </summary>
        private string m_defStyleForegroundColor = "#FF000000";
        private string m_StyleForegroundColor = "#FF000000";
        private bool m_StyleFontWeightBold = false;

        /// <summary>
        /// Common setup for every instance: stores the identifiers and creates empty child
        /// collections, so ChildMessages and ChildThreadMessages are never null. m_message stays
        /// null unless a derived constructor assigns it.
        /// </summary>
        internal Message(Guid id, long sequentialId, long seqGlobalId)
        {
            MessageId = id;
            SequentialId = sequentialId;
            SequentialIdGlobal = seqGlobalId;
            ChildMessages = new ObservableCollectionEx<Message>();
            ChildThreadMessages = new ObservableCollectionEx<Message>();
        }

        /// <summary>
        /// Builds the view of a begin record. m_message is assigned first because the
        /// StyleForegroundColor setter below writes back into it.
        /// </summary>
        private Message(Messaging.Message message, long sequentialId, long seqGlobalId)
            : this(message.Id, sequentialId, seqGlobalId)
        {
            m_message = message;
            if (!string.IsNullOrEmpty(m_message.ViewStyle))
            {
                // ViewStyle uses the "C:<colour>" form. For example, "C:#FFFF0000" splits into
                // ["C", "#FFFF0000"] and sets a red foreground. Strings without a colon, or with
                // any other prefix, leave the default colour.
                string[] styleItems = m_message.ViewStyle.Split(':');
                if (styleItems.Length > 1)
                {
                    if (styleItems[0] == "C")
                    {
                        // Assigned through the property, not the field, so the colour is
                        // normalised, written back to ViewStyle, and StyleFontWeightBold follows
                        // it.
                        StyleForegroundColor = styleItems[1];
                    }
                }
            }

            // message.Process must be non-null here; its identity fields are copied into plain
            // auto-properties that raise no change notifications.
            ProcessId = message.Process.Id;
            ProcessUniqueId = message.Process.UniqueId;
            ProcessName = message.Process.Name;
            ProcessFileName = message.Process.ProcName;
            Machine = message.Process.Machine;
            ParentId = message.ParentId;
            Category = message.Category;
            SubCategory = message.SubCategory;
            DisplayMessage = message.DisplayMessage;
            // The StartTime setter also records StartTimeTicks from the raw value before any
            // local-time conversion.
            StartTime = message.StartTime;
            // The ThreadInfo setters fan out into the ManagedThread and ManagedParentThread
            // properties, using -1, null and Guid.Empty when the info is null.
            ThreadInfo = message.ThreadInfo;
            ParentThreadInfo = message.ParentThreadInfo;
            IsBeginMessage = message.IsBeginMessage;
            Priority = message.Priority;
            Severity = message.Severity;
            // A Duration carried as a custom property is parsed here with the invariant culture.
            // For example, "00:00:01.5000000" gives 1.5 seconds. An unparsable value leaves
            // Duration unset.
            if (m_message != null && m_message.Props != null)
            {
                if (m_message.Props.ContainsKey(MessageSystemProperties.Names.Duration.ToString()))
                {
                    TimeSpan span;
                    if (TimeSpan.TryParse(m_message.Props[MessageSystemProperties.Names.Duration.ToString()].Value.ToString(),
                        CultureInfo.InvariantCulture, out span))
                        Duration = span;
                }
            }
        }

        /// <summary>
        /// Builds the view of an end record: sequence ids are fixed at 0, and only the id, severity
        /// and end time are taken. This instance is meant to be merged into its begin instance
        /// through UpdateMessage.
        /// </summary>
        private Message(MessageEnd message)
            : this(message.Id, 0, 0)
        {
            m_message = message;
            IsBeginMessage = false;
            IsEndMessage = true;
            Severity = message.Severity;
            // With StartTime unset, this EndTime assignment records EndTimeOrig and leaves
            // Duration null. For example, an end at time T gives EndTime = T, EndTimeOrig = T and
            // Duration = null.
            EndTime = message.EndTime;
        }

        /// <summary>
        /// Gives back a pointer to the message itself
        /// </summary>
        public Message ThisMessage { get { return this; } }

        /// <summary>
        /// Hook from NotifyPropertyChangedAbstractBase. It raises a change for MessageObject, which
        /// returns this instance, so bindings that go through MessageObject re-evaluate.
        /// </summary>
        protected override void ChangePropertyCausedChange()
        {
            FirePropertyChanged("MessageObject");
        }

        /// <summary>
        /// Foreground colour string for the row. Null or empty resets it to the default. On a real
        /// change, a non-default colour (compared ignoring case) is stored back into ViewStyle as
        /// "C:&lt;colour&gt;" and turns bold on. The default colour clears ViewStyle to null and
        /// turns bold off. For example, "#ff000000" counts as the default.
        /// </summary>
        public string StyleForegroundColor
        {
            get {return m_StyleForegroundColor;}
            internal set
            {
                string useValue = value;
                if (string.IsNullOrEmpty(value))
                    useValue = m_defStyleForegroundColor;
                // ChangeProperty takes both values by ref, and the write-back to ViewStyle and the
                // bold flag run only when it reports a change.
                if (ChangeProperty<string>("StyleForegroundColor",
                    ref m_StyleForegroundColor, ref useValue))
                {
                    bool nonDefStyle = (!string.IsNullOrEmpty(m_StyleForegroundColor) && string.Compare(m_StyleForegroundColor, m_defStyleForegroundColor, true) != 0);
                    m_message.ViewStyle = nonDefStyle ? "C:" + m_StyleForegroundColor : null;
                    StyleFontWeightBold = nonDefStyle;
                }
            }
        }

        /// <summary>
        /// Gets/Sets whether ForgroundColor is Bolded
        /// </summary>
        public bool StyleFontWeightBold
        {
            get {return m_StyleFontWeightBold;}
            // Internal setter; in this class it is driven only by the StyleForegroundColor setter,
            // so bold always follows a non-default colour.
            internal set {ChangeProperty<bool>("StyleFontWeightBold",
                ref m_StyleFontWeightBold, ref value);}
        }

        /// <summary>
        /// Exposes the wrapped record; UpdateMessage checks its runtime type to tell whether a
        /// merged instance came from a MessageEnd.
        /// </summary>
        internal MessageBase MessageBase
        {
            get {return m_message;}
        }

        internal MessageBase MessageEndBase
        {
            get {return m_messageEnd;}
        }

        #region Static
        /// <summary>
        /// CustomPropertyValue0 through CustomPropertyValue9 are fixed binding targets for custom
        /// property columns. GetPropertyBinding hands out their names, and each getter resolves its
        /// slot through GetCustomPropertyValue.
        /// </summary>
        public string CustomPropertyValue0
        {
            get
            {
                return GetCustomPropertyValue(0);
            }
        }

        public string CustomPropertyValue1
        {
            get
            {
                return GetCustomPropertyValue(1);
            }
        }

        public string CustomPropertyValue2
        {
            get
            {
                return GetCustomPropertyValue(2);
            }
        }

        public string CustomPropertyValue3
        {
            get
            {
                return GetCustomPropertyValue(3);
            }
        }

        public string CustomPropertyValue4
        {
            get
            {
                return GetCustomPropertyValue(4);
            }
        }

        public string CustomPropertyValue5
        {
            get
            {
                return GetCustomPropertyValue(5);
            }
        }

        public string CustomPropertyValue6
        {
            get
            {
                return GetCustomPropertyValue(6);
            }
        }

        public string CustomPropertyValue7
        {
            get
            {
                return GetCustomPropertyValue(7);
            }
        }

        public string CustomPropertyValue8
        {
            get
            {
                return GetCustomPropertyValue(8);
            }
        }

        public string CustomPropertyValue9
        {
            get
            {
                return GetCustomPropertyValue(9);
            }
        }

        /// <summary>
        /// Resolves slot propIdx for this instance. The slot name ("CustomPropertyValue" + propIdx)
        /// is looked up in the shared table to find the assigned Property, which is then located in
        /// this message's CustomProperties using Property's Equals. The result is null when the
        /// slot is unassigned or this message lacks the property. Reading CustomProperties builds
        /// it on first use.
        /// </summary>
        private string GetCustomPropertyValue(int propIdx)
        {
            if (_bindingPropertyNameToCustomProperty.ContainsKey("CustomPropertyValue" + propIdx))
            {
                int idx = this.CustomProperties.IndexOf(_bindingPropertyNameToCustomProperty["CustomPropertyValue" + propIdx]);
                if (idx >= 0)
                    return this.CustomProperties[idx].Value;
                else
                    return null;
            }
            else
                return null;
        }

        /// <summary>
        /// Shared by every Message instance, so a slot assigned for one column applies to all
        /// messages and all tabs. The key is the slot name, and the value is the custom Property
        /// bound to it.
        /// </summary>
        private static Dictionary<string, Property> _bindingPropertyNameToCustomProperty =
            new Dictionary<string, Property>();

        /// <summary>
        /// Returns the binding path for a grid column. System properties bind by their SystemName.
        /// A custom property already in the table gets its existing slot, matched by DisplayName
        /// ignoring case. Otherwise the lowest free slot is taken. For example, with slots 0 and 2
        /// in use, a new property gets "CustomPropertyValue1".
        /// </summary>
        public static string GetPropertyBinding(Property prop)
        {
            if (prop.IsSystem)
                return prop.SystemName;

            string bindingPath = string.Empty;

            // ContainsValue uses Property's Equals, while the loop matches on DisplayName ignoring
            // case; if the loop finds no DisplayName match, the empty string is returned.
            if (_bindingPropertyNameToCustomProperty.ContainsValue(prop))
            {
                foreach (KeyValuePair<string, Property> de in _bindingPropertyNameToCustomProperty)
                {
                    if (string.Compare(de.Value.DisplayName, prop.DisplayName, true) == 0)
                    {
                        bindingPath = de.Key;
                        break;
                    }
                }
                return bindingPath;
            }

            // The cap of 10 matches the ten CustomPropertyValueN getters; any further distinct
            // custom column throws until RemovePropertyBinding frees a slot.
            if (_bindingPropertyNameToCustomProperty.Count >= 10)
                throw new Exception("A maximum of 10 unique custom property columns across all tabs can be used.");

            for (int i = 0; i < 10; i++)
            {
                if (_bindingPropertyNameToCustomProperty.ContainsKey("CustomPropertyValue" + i))
                    continue;

                bindingPath = "CustomPropertyValue" + i;
                // The caller's Property is changed in place: its SystemName becomes the slot name,
                // such as "CustomPropertyValue1".
                prop.SystemName = bindingPath;
                _bindingPropertyNameToCustomProperty.Add(bindingPath, prop);
                break;
            }

            return bindingPath;
        }

        /// <summary>
        /// Frees a slot so a later GetPropertyBinding can reuse it. An unknown path is ignored, and
        /// the removed Property keeps the slot name in its SystemName.
        /// </summary>
        public static void RemovePropertyBinding(string bindingPath)
        {
            if (_bindingPropertyNameToCustomProperty.ContainsKey(bindingPath))
            {
                _bindingPropertyNameToCustomProperty.Remove(bindingPath);
            }
        }
        #endregion

        /// <summary>
        /// The Message Object
        /// </summary>
        public Message MessageObject { get { return this; } }

        /// <summary>
        /// Id of the message from the process, unique across instances of the process
        /// </summary>
        public Guid MessageId
        {
            get {return m_Id;}
            // The change notification is raised under the system property name (Names.MsgId)
            // rather than the CLR property name, like the other system-property setters below.
            // Equals and GetHashCode depend on this value.
            private set {ChangeProperty<Guid>(MessageSystemProperties.Names.MsgId.ToString(), ref m_Id, ref value);}
        }private Guid m_Id;

        /// <summary>
        /// ProcessId through Machine are plain auto-properties copied once in the begin
        /// constructor; they raise no change notifications.
        /// </summary>
        public int ProcessId
        {
            get;
            set;
        }
        public Guid ProcessUniqueId
        {
            get;
            set;
        }
        public string ProcessName
        {
            get;
            set;
        }
        public string ProcessFileName
        {
            get;
            set;
        }
        public string Machine
        { get;
            set;
        }

        public string ProcessNameRoot
        {
            // Prefers the process file name and falls back to the process name. For example, a
            // ProcessFileName of "" and a ProcessName of "svc" gives "svc".
            get{return (!string.IsNullOrEmpty(ProcessFileName)) ? ProcessFileName : ProcessName;}
        }
        
        /// <summary>
        /// Taken from the constructor argument; it is 0 for instances built from an end record.
        /// </summary>
        public long SequentialId
        {
            get;
            set;
        }

        public long SequentialIdGlobal
        {
            get;
            set;
        }

        public Guid? ParentId
        {
             get {return m_ParentId;}
             // Notification is raised under the ParentMsgId system name; SystemProperties shows an
             // empty string when there is no parent.
             internal set {ChangeProperty<Guid?>(MessageSystemProperties.Names.ParentMsgId.ToString(), ref m_ParentId, ref value);} 
        }private Guid? m_ParentId;

        /// <summary>
        /// Set only in the begin constructor; CategoryIcon switches on this exact string.
        /// </summary>
        public string Category
        { get; private set; }

        public string SubCategory
        { get; private set; }

        public string DisplayMessage
        { get; protected set; }

        /// <summary>
        /// The value is stored as given and converted with ToLocalTime on read. A value of kind
        /// Local is returned unchanged, while Utc and Unspecified values are shifted to local time.
        /// Assigning null leaves StartTimeTicks at its previous value.
        /// </summary>
        public DateTime? StartTime
        {
            get
            {
                if (!m_StartTime.HasValue)
                    return m_StartTime;
                return m_StartTime.Value.ToLocalTime();
            }
            internal set
            {
                m_StartTime = value;
                if (m_StartTime.HasValue)
                    StartTimeTicks = m_StartTime.Value.Ticks;
            }
        }
        private DateTime? m_StartTime;

        public string StartTimeStr
        {
            get
            {
                // Requires StartTime to have a value; otherwise Nullable.Value throws
                // InvalidOperationException. The format is month/day/year with a 12-hour clock,
                // six fractional second digits and an AM/PM designator.
                return StartTime.Value.ToString("MM/dd/yyyy hh:mm:ss.ffffff tt");
            }
        }

        /// <summary>
        /// Ticks of the raw stored start time, not the local-converted one, so it can be used for
        /// ordering without time-zone shifts.
        /// </summary>
        public long StartTimeTicks { get; private set; }

        /// <summary>
        /// Set only through the ThreadInfo setter; it is -1 when no ThreadInfo is present.
        /// </summary>
        public int ManagedThreadId
        {
            get
            {
                return m_ThreadId;
            }
            private set
            {
                ChangeProperty<int>(MessageSystemProperties.Names.Thread.ToString(), ref m_ThreadId, ref value);
            }
        }private int m_ThreadId;
        public string ManagedThreadDescr
        {
            get
            {
                // A null description is reported as the empty string, so the SystemProperties
                // entry is never built from null.
                return m_ThreadDescr != null ? m_ThreadDescr : string.Empty;
            }
            internal set
            {
                ChangeProperty<string>(MessageSystemProperties.Names.ThreadDescription.ToString(), ref m_ThreadDescr, ref value);
            }
        }private string m_ThreadDescr;
        public Guid ManagedThreadInstId
        {
            get
            {
                return m_ThreadInstId;
            }
            private set
            {
                ChangeProperty<Guid>(MessageSystemProperties.Names.ThreadInstanceId.ToString(), ref m_ThreadInstId, ref value);
            }
        }private Guid m_ThreadInstId;

        /// <summary>
        /// Set only through the ParentThreadInfo setter; it is -1 when no parent thread info is
        /// present.
        /// </summary>
        public int ManagedParentThreadId
        { get { return m_ParentThreadId; } private set { ChangeProperty<int>(MessageSystemProperties.Names.ParentThread.ToString(), ref m_ParentThreadId, ref value); } }
        private int m_ParentThreadId;
        public string ManagedParentThreadDescr
        {
            get
            {
                return m_ParentThreadDescr != null ? m_ParentThreadDescr : string.Empty;
            }
            private set
            {
                ChangeProperty<string>(MessageSystemProperties.Names.ParentThreadDescription.ToString(), ref m_ParentThreadDescr, ref value);
            }
        }private string m_ParentThreadDescr;
        public Guid ManagedParentThreadInstId
        {
            get
            {
                return m_ParentThreadInstId;
            }
            private set
            {
                ChangeProperty<Guid>(MessageSystemProperties.Names.ParentThreadInstanceId.ToString(), ref m_ParentThreadInstId, ref value);
            }
        }private Guid m_ParentThreadInstId;

        public ThreadInfo ThreadInfo
        {
            get
            {
                return m_ThreadInfo;
            }
            internal set
            {
                m_ThreadInfo = value;
                // Each derived field goes through its own ChangeProperty call, so one assignment
                // here can raise up to three notifications.
                ManagedThreadId = (m_ThreadInfo == null) ? -1 : m_ThreadInfo.Id;
                ManagedThreadDescr = (m_ThreadInfo == null) ? null : m_ThreadInfo.Description;
                ManagedThreadInstId = (m_ThreadInfo == null) ? Guid.Empty : m_ThreadInfo.InstanceId;
            }
        }private ThreadInfo m_ThreadInfo;

        public ThreadInfo ParentThreadInfo
        {
            get { return m_ParentThreadInfo; }
            internal set
            {
                m_ParentThreadInfo = value;
                // Mirrors ThreadInfo for the parent thread, with the same -1, null and Guid.Empty
                // defaults.
                ManagedParentThreadId = (m_ParentThreadInfo == null) ? -1 : m_ParentThreadInfo.Id;
                ManagedParentThreadDescr = (m_ParentThreadInfo == null) ? null : m_ParentThreadInfo.Description;
                ManagedParentThreadInstId = (m_ParentThreadInfo == null) ? Guid.Empty : m_ParentThreadInfo.InstanceId;
            }
        } private ThreadInfo m_ParentThreadInfo;

        /// <summary>
        /// Stores the end time and then recomputes Duration from the local-converted start and end.
        /// For example, a start of 10:00:00 and an end of 10:00:02.5 give 00:00:02.5. If either
        /// time is missing, Duration becomes null. If the system property list is already built,
        /// its End entry is also refreshed.
        /// </summary>
        public DateTime? EndTime
        {
            get
            {
                if (!m_endTime.HasValue)
                    return m_endTime;
                return m_endTime.Value.ToLocalTime();
            }
            set
            {
                ChangeProperty<DateTime?>(MessageSystemProperties.Names.End.ToString(), ref m_endTime, ref value);
                // EndTimeOrig's own guard reads EndTime, so it runs after the ChangeProperty call
                // above. It only records a value the first time a non-null end arrives.
                EndTimeOrig = value;
                if (StartTime.HasValue && m_endTime.HasValue)
                {
                    TimeSpan ts = EndTime.Value - StartTime.Value;

                    if (m_systemProps != null && m_systemProps.Count > 0)
                    {
                        Property sysProp = new Property(MessageSystemProperties.Names.End.ToString(),
                                                    GetDisplayNameFromSystemName(MessageSystemProperties.Names.End),
                                                    new PropertyValue(m_endTime.Value.ToString()),
                                                    true);
                        // The probe Property is matched against the list by Property's Equals.
                        // When nothing matches, idxProp is negative and the list is left
                        // unchanged.
                        int idxProp = m_systemProps.IndexOf(sysProp);
                        if (idxProp >= 0)
                        {
                            m_systemProps[idxProp].Value = m_endTime.Value.ToString();
                        }
                    }

                    Duration = ts;
                }
                else
                    Duration = null;
            }
        }
        private DateTime? m_endTime;

        /// <summary>
        /// Write-once copy of the first non-null end time. Later EndTime changes, such as
        /// AddChildMessage extending the end, do not alter it. For example, setting EndTime to T1
        /// and then T2 gives EndTime = T2 and EndTimeOrig = T1.
        /// </summary>
        public DateTime? EndTimeOrig
        {
            get
            {
                if (!m_endTimeOrig.HasValue)
                    return m_endTimeOrig;
                return m_endTimeOrig.Value.ToLocalTime();
            }
            private set
            {
                // Three guards: ignore null, ignore while EndTime is unset, and ignore once a
                // value has been recorded.
                if (!value.HasValue)
                    return;
                if (!EndTime.HasValue)
                    return;
                if (m_endTimeOrig.HasValue)
                    return;
                ChangeProperty<DateTime?>(MessageSystemProperties.Names.EndOrig.ToString(), ref m_endTimeOrig, ref value);

                // Refreshes an existing EndOrig entry in the system property list if the list is
                // built and contains one.
                if (m_systemProps != null && m_systemProps.Count > 0)
                {
                    Property sysProp = new Property(MessageSystemProperties.Names.EndOrig.ToString(),
                                                GetDisplayNameFromSystemName(MessageSystemProperties.Names.EndOrig),
                                                new PropertyValue(m_endTimeOrig.Value.ToString()),
                                                true);
                    int idxProp = m_systemProps.IndexOf(sysProp);
                    if (idxProp >= 0)
                    {
                        m_systemProps[idxProp].Value = m_endTimeOrig.Value.ToString();
                    }
                }
            }
        }
        private DateTime? m_endTimeOrig;

        /// <summary>
        /// When true, AddChildMessage extends this message's EndTime to a later child end.
        /// UpdateMessage sets it when the merged end record has an end time, and nothing in this
        /// class clears it.
        /// </summary>
        public bool EndSelf { get; set; }

        /// <summary>
        /// Assigned by the EndTime setter or parsed from a Duration custom property. On change, the
        /// system property entry is rewritten with TimeSpan's default string, such as
        /// "00:00:02.5000000", or the empty string when Duration is null.
        /// </summary>
        public TimeSpan? Duration
        {
            get { return m_durationTimeSpan; }
            private set
            {
                if (ChangeProperty<TimeSpan?>(MessageSystemProperties.Names.Duration.ToString(), ref m_durationTimeSpan, ref value))
                {
                    if (m_systemProps != null && m_systemProps.Count > 0)
                    {
                        string durVal = Duration.HasValue ? Duration.Value.ToString() : string.Empty;
                        Property sysProp = new Property(MessageSystemProperties.Names.Duration.ToString(),
                                                    GetDisplayNameFromSystemName(MessageSystemProperties.Names.Duration),
                                                    new PropertyValue(durVal),
                                                    true);
                        int idxProp = m_systemProps.IndexOf(sysProp);
                        if (idxProp >= 0)
                        {
                            m_systemProps[idxProp].Value = durVal;
                        }
                    }
                }
            }
        }
        private TimeSpan? m_durationTimeSpan;

        public int Priority
        {
            get { return m_priority; }
            // Copied once from the begin record; notification uses the Priority system name.
            private set { ChangeProperty<int>(MessageSystemProperties.Names.Priority.ToString(), ref m_priority, ref value); }
        }
        private int m_priority;
        
        /// <summary>
        /// Assigned by the constructors and by UpdateMessage, where an end record's severity
        /// replaces the begin severity. On change it also notifies SeverityIcon and SeverityString,
        /// because both are derived from this value and would otherwise show stale data. The
        /// Severity entry in the system property list is refreshed if the list is built.
        /// </summary>
        public TraceEventType Severity
        {
            get
            {
                return m_severity;
            }
            protected set
            {
                if (ChangeProperty<TraceEventType>(MessageSystemProperties.Names.Severity.ToString(), ref m_severity, ref value))
                {
                    FirePropertyChanged("SeverityIcon");
                    FirePropertyChanged("SeverityString");
                    if (m_systemProps != null && m_systemProps.Count > 0)
                    {
                        Property sysProp = new Property(MessageSystemProperties.Names.Severity.ToString(),
                                                    GetDisplayNameFromSystemName(MessageSystemProperties.Names.Severity),
                                                    new PropertyValue(m_severity.ToString()),
                                                    true);
                        int idxProp = m_systemProps.IndexOf(sysProp);
                        if (idxProp >= 0)
                        {
                            m_systemProps[idxProp].Value = m_severity.ToString();
                        }
                    }
                }
            }
        }
        private TraceEventType m_severity;

        /// <summary>
        /// Error and Critical map to ErrorIcon and Warning maps to WarningIcon; every other
        /// TraceEventType, such as Information, Verbose, Start or Stop, falls back to InfoIcon.
        /// </summary>
        public BitmapSource SeverityIcon
        {
            get
            {
                BitmapSource sevIcon = ImageMgr.InfoIcon;
                switch (Severity)
                {
                    case TraceEventType.Error:
                    case TraceEventType.Critical:
                        sevIcon = ImageMgr.ErrorIcon;
                        break;
                    case TraceEventType.Warning:
                        sevIcon = ImageMgr.WarningIcon;
                        break;
                }
                return sevIcon;
            }
        }

        public string SeverityString
        {
            get { return Severity.ToString(); }
        }

        /// <summary>
        /// Case-sensitive match on the category string. Service categories get a green right arrow
        /// and service-call categories a blue left arrow, while any other or null category gives
        /// null (no icon).
        /// </summary>
        public BitmapSource CategoryIcon
        {
            get
            {
                BitmapSource catIcon = null;
                switch (Category)
                {
                    case "WebService":
                    case "WCFService":
                        catIcon = ImageMgr.ArrowGreenRight;
                        break;
                    case "WebServiceCall":
                    case "WCFServiceCall":
                        catIcon = ImageMgr.ArrowBlueLeft;
                        break;
                }
                return catIcon;
            }
        }

        /// <summary>
        /// True only when copied from a begin record; the end constructor sets it false and sets
        /// IsEndMessage true.
        /// </summary>
        public bool IsBeginMessage { get; private set; }

        public bool IsEndMessage { get; private set; }
        /// <summary>
        /// Null until SystemProperties is first read. The EndTime, EndTimeOrig, Duration and
        /// Severity setters check it for null or empty, so they never force it to be built.
        /// </summary>
        protected ObservableCollectionEx<Property> m_systemProps = null;

        /// <summary>
        /// Built on first read as a snapshot of 18 string entries, ordered 0 through 17 by
        /// propOrder, from ProcessName through ParentThreadInstanceId. Afterwards only the Duration
        /// and Severity entries, plus End and EndOrig entries when present, are kept current by
        /// their setters. The other entries keep the values they had when the list was built.
        /// </summary>
        public virtual ObservableCollectionEx<Property> SystemProperties
        {
            get
            {
                if (m_systemProps == null)
                {
                    int propOrder = 0;
                    m_systemProps = new ObservableCollectionEx<Property>();
                    using (m_systemProps.CreateOnCollectionChangedLock())
                    {
                        m_systemProps.Add(new Property(MessageSystemProperties.Names.ProcessName.ToString(),
                            GetDisplayNameFromSystemName(MessageSystemProperties.Names.ProcessName),
                            new PropertyValue(ProcessName),
                            true, propOrder++));
                        m_systemProps.Add(new Property(MessageSystemProperties.Names.ProcessFileName.ToString(),
                            GetDisplayNameFromSystemName(MessageSystemProperties.Names.ProcessFileName),
                            new PropertyValue(ProcessFileName),
                            true, propOrder++));
                        m_systemProps.Add(new Property(MessageSystemProperties.Names.MsgId.ToString(),
                            GetDisplayNameFromSystemName(MessageSystemProperties.Names.MsgId),
                            new PropertyValue(MessageId.ToString()),
                            true, propOrder++));
                        // Nullable<Guid>.ToString gives the Guid text when a value is present; an
                        // empty string is used for no parent.
                        m_systemProps.Add(new Property(MessageSystemProperties.Names.ParentMsgId.ToString(),
                            GetDisplayNameFromSystemName(MessageSystemProperties.Names.ParentMsgId),
                            new PropertyValue(ParentId.HasValue ? ParentId.ToString() : string.Empty),
                            true, propOrder++));
                        m_systemProps.Add(new Property(MessageSystemProperties.Names.SequentialId.ToString(),
                            GetDisplayNameFromSystemName(MessageSystemProperties.Names.SequentialId),
                            new PropertyValue(SequentialId.ToString()),
                            true, propOrder++));
                        m_systemProps.Add(new Property(MessageSystemProperties.Names.Category.ToString(),
                            GetDisplayNameFromSystemName(MessageSystemProperties.Names.Category),
                            new PropertyValue((Category == null) ? string.Empty : Category.ToString()),
                            true, propOrder++));
                        m_systemProps.Add(new Property(MessageSystemProperties.Names.SubCategory.ToString(),
                            GetDisplayNameFromSystemName(MessageSystemProperties.Names.SubCategory),
                            new PropertyValue((SubCategory == null) ? string.Empty : SubCategory.ToString()),
                            true, propOrder++));
                        m_systemProps.Add(new Property(MessageSystemProperties.Names.Message.ToString(),
                            GetDisplayNameFromSystemName(MessageSystemProperties.Names.Message),
                            new PropertyValue((DisplayMessage == null) ? string.Empty : DisplayMessage.ToString()),
                            true, propOrder++));
                        // Uses the local-converted StartTime and DateTime's default
                        // current-culture format, unlike StartTimeStr's fixed pattern.
                        m_systemProps.Add(new Property(MessageSystemProperties.Names.Start.ToString(),
                            GetDisplayNameFromSystemName(MessageSystemProperties.Names.Start),
                            new PropertyValue(StartTime.HasValue ? StartTime.Value.ToString() : string.Empty),
                            true, propOrder++));

                        // Duration sits at order 9 for begin and non-begin messages alike; it is
                        // empty when no Duration has been set yet, such as for an unmerged begin
                        // message.
                        if (IsBeginMessage)
                        {
                            string durVal = Duration.HasValue ? Duration.Value.ToString() : string.Empty;
                            m_systemProps.Add(new Property(MessageSystemProperties.Names.Duration.ToString(),
                                GetDisplayNameFromSystemName(MessageSystemProperties.Names.Duration),
                                new PropertyValue(durVal),
                                true, propOrder++));
                        }
                        else
                        {
                            string durVal = Duration.HasValue ? Duration.Value.ToString() : string.Empty;
                            m_systemProps.Add(new Property(MessageSystemProperties.Names.Duration.ToString(),
                                GetDisplayNameFromSystemName(MessageSystemProperties.Names.Duration),
                                new PropertyValue(durVal),
                                true,propOrder++));
                        }
                        m_systemProps.Add(new Property(MessageSystemProperties.Names.Priority.ToString(),
                            GetDisplayNameFromSystemName(MessageSystemProperties.Names.Priority),
                            new PropertyValue(Priority.ToString()),
                            true, propOrder++));
                        m_systemProps.Add(new Property(MessageSystemProperties.Names.Severity.ToString(),
                            GetDisplayNameFromSystemName(MessageSystemProperties.Names.Severity),
                            new PropertyValue(Severity.ToString()),
                            true, propOrder++));
                        // Shows -1 when the message has no ThreadInfo.
                        m_systemProps.Add(new Property(MessageSystemProperties.Names.Thread.ToString(),
                            GetDisplayNameFromSystemName(MessageSystemProperties.Names.Thread),
                            new PropertyValue(ManagedThreadId.ToString()),
                            true, propOrder++));
                        m_systemProps.Add(new Property(MessageSystemProperties.Names.ThreadDescription.ToString(),
                            GetDisplayNameFromSystemName(MessageSystemProperties.Names.ThreadDescription),
                            new PropertyValue(ManagedThreadDescr),
                            true, propOrder++));
                        m_systemProps.Add(new Property(MessageSystemProperties.Names.ThreadInstanceId.ToString(),
                            GetDisplayNameFromSystemName(MessageSystemProperties.Names.ThreadInstanceId),
                            new PropertyValue(ManagedThreadInstId.ToString()),
                            true, propOrder++));
                        m_systemProps.Add(new Property(MessageSystemProperties.Names.ParentThread.ToString(),
                            GetDisplayNameFromSystemName(MessageSystemProperties.Names.ParentThread),
                            new PropertyValue(ManagedParentThreadId.ToString()),
                            true, propOrder++));
                        m_systemProps.Add(new Property(MessageSystemProperties.Names.ParentThreadDescription.ToString(),
                            GetDisplayNameFromSystemName(MessageSystemProperties.Names.ParentThreadDescription),
                            new PropertyValue(ManagedParentThreadDescr),
                            true, propOrder++));
                        m_systemProps.Add(new Property(MessageSystemProperties.Names.ParentThreadInstanceId.ToString(),
                            GetDisplayNameFromSystemName(MessageSystemProperties.Names.ParentThreadInstanceId),
                            new PropertyValue(ManagedParentThreadInstId.ToString()),
                            true, propOrder++));
                    }
                }
                return m_systemProps;
            }
        }
        /// <summary>
        /// Null until CustomProperties is first read; UpdateMessage and GetCustomPropertyValue both
        /// trigger that first build.
        /// </summary>
        ObservableCollectionEx<Property> m_customProps = null;

        /// <summary>
        /// Built on first read from the wrapped record's Props. A key equal to "Duration" (ignoring
        /// case) is not listed but parsed into Duration, so reading this property can change
        /// Duration and raise its notification. Every other key becomes a non-system Property whose
        /// key serves as both name and display name. It is an empty collection when there is no
        /// record or no Props.
        /// </summary>
        public ObservableCollectionEx<Property> CustomProperties
        {
            get
            {
                if (m_customProps == null)
                {
                    m_customProps = new ObservableCollectionEx<Property>();

                    if (m_message != null && m_message.Props != null)
                    {
                        using (m_customProps.CreateOnCollectionChangedLock())
                        {
                            foreach (KeyValuePair<string, PropertyValue> propval in m_message.Props)
                            {
                                if (propval.Key.Equals(MessageSystemProperties.Names.Duration.ToString(), StringComparison.OrdinalIgnoreCase))
                                {
                                    TimeSpan span;
                                    if (TimeSpan.TryParse(propval.Value.Value.ToString(),
                                       CultureInfo.InvariantCulture, out span))
                                        Duration = span;
                                }
                                else
                                    m_customProps.Add(new Property(propval.Key, propval.Key, propval.Value, false));
                            }
                        }
                    }
                }
                return m_customProps;
            }
        }

        public Message ParentMessage { get; set; }

        public ObservableCollectionEx<Message> ChildMessages { get; private set; }

        public ObservableCollectionEx<Message> ChildThreadMessages { get; private set; }

        /// <summary>
        /// Links the child both ways (ParentMessage and ChildMessages). When this message ends
        /// itself and both messages have end times, a later child end pushes this EndTime forward,
        /// which recomputes Duration. For example, an end of 10:00:05 and a child end of 10:00:07
        /// give an end of 10:00:07 and 2 seconds more Duration. The extension does not propagate to
        /// this message's own ParentMessage.
        /// </summary>
        public void AddChildMessage(Message child)
        {
            child.ParentMessage = this;
            ChildMessages.Add(child);

            if (this.EndSelf)
            {
                if (this.EndTime.HasValue)
                {
                    if (child.EndTime.HasValue)
                    {
                        DateTime childEndTime = child.EndTime.Value;
                        if (childEndTime.CompareTo(this.EndTime.Value) > 0)
                        {
                            this.EndTime = child.EndTime;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Dispatches on the record's runtime type. Messaging.Message gives a begin view with the
        /// given ids, MessageEnd gives an end view whose ids are fixed at 0, and MessageBreak gives
        /// a BreakMessage. Null or any other type returns null.
        /// </summary>
        internal static Message ToMessage(MessageBase messBase, long sequentialId, long seqIdGlobal)
        {
            if (messBase == null)
                return null;
            else if (messBase is Messaging.Message)
                return new Message(messBase as Messaging.Message, sequentialId, seqIdGlobal);
            else if (messBase is MessageEnd)
                return new Message(messBase as MessageEnd);
            else if (messBase is MessageBreak)
                return new BreakMessage(messBase as MessageBreak, sequentialId, seqIdGlobal);
            else
                return null;
        }

        /// <summary>
        /// Merges an end-built instance into this begin instance. EndTime is copied, which sets
        /// Duration and the first EndTimeOrig. Severity is overwritten, the end record is kept in
        /// m_messageEnd, and its custom properties are added or updated. A null end time clears
        /// Duration and leaves EndSelf unchanged.
        /// </summary>
        internal void UpdateMessage(Message useMessage)
        {
            if (useMessage == null)
                return;

            EndTime = useMessage.EndTime;
            if (EndTime.HasValue)
                EndSelf = true;
            Severity = useMessage.Severity;

            if (useMessage.MessageBase != null && useMessage.MessageBase is MessageEnd)
                m_messageEnd = useMessage.m_message;

            if (useMessage.m_message != null && useMessage.m_message.Props != null && useMessage.m_message.Props.Count > 0)
            {
                // Reading CustomProperties first builds this message's own list if needed, so the
                // merged values are applied on top of the begin record's properties.
                ObservableCollectionEx<Property> useProps = this.CustomProperties;

                foreach (KeyValuePair<string, PropertyValue> propval in useMessage.m_message.Props)
                {
                    Property newProp = new Property(propval.Key, propval.Key, propval.Value, false);
                    // Matching uses Property's Equals. Existing entries are updated in place with
                    // UpdateProperty, so bindings to that Property object see the new value, while
                    // unknown keys are appended.
                    int idx = this.CustomProperties.IndexOf(newProp);
                    if (idx < 0)
                        useProps.Add(new Property(propval.Key, propval.Key, propval.Value, false));
                    else
                        useProps[idx].UpdateProperty(propval.Value);

                    // If a CustomPropertyValueN slot is bound to this property, a change for that
                    // slot name is raised so its grid column re-reads GetCustomPropertyValue.
                    if (_bindingPropertyNameToCustomProperty.ContainsValue(newProp))
                    {
                        foreach (KeyValuePair<string, Property> de in _bindingPropertyNameToCustomProperty)
                        {
                            if (string.Compare(de.Value.DisplayName, newProp.DisplayName, true) == 0)
                            {
                                FirePropertyChanged(de.Key);
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Identity is MessageId alone: two instances with the same id are equal whatever their
        /// other fields. This governs IndexOf and Contains on collections of Message, and
        /// dictionary keys.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is Message))
                return false;
            Message msg = (Message)obj;
            return (this.MessageId.Equals(msg.MessageId));
        }

        public override int GetHashCode()
        {
            // Hashes the same MessageId that Equals compares, so equal messages always share a
            // hash code.
            return (this.MessageId.GetHashCode());
        }
    }
}
