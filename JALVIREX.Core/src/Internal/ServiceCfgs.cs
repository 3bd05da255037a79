/*
 * Holds a provider's settings in the core's own types, one class per kind of value. Each class has
 * a public constructor taking plain values and an internal one that copies an add-in host view and
 * passes its fields to the public one. Lists are copied into new lists, and a null list becomes
 * empty. Only Value has a public setter; options, bounds, read-only flag and default stay as
 * built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HostViews = JALVIREX.AddInFramework.FileOperationProviders.HostViews;

namespace JALVIREX.Core.Internal
{
    /// <summary>
    /// A provider's yes/no setting as the core holds it while the configuration is consolidated
    /// with the saved one: the options and default come from the provider, the value may change.
    /// </summary>
    internal class BoolCfg
    {
        /// <summary>
        /// ToList makes a list of the core's own, so later changes to the passed sequence do not
        /// reach Options; null options give an empty list, never null.
        /// </summary>
        public BoolCfg(IEnumerable<bool> options, bool value, bool readOnly, bool @default)
        {
            Options = options != null ? options.ToList() : new List<bool>();
            Value = value;
            ReadOnly = readOnly;
            Default = @default;
        }

        /// <summary>
        /// Reads cfg without a null check, so a null host view throws NullReferenceException here.
        /// </summary>
        internal BoolCfg(HostViews.BoolCfg cfg) : this(cfg.Options, cfg.Value, cfg.ReadOnly, cfg.Default)
        {
        }

        public List<bool> Options { get; private set; }
        /// <summary>
        /// Value may be overwritten after construction while Default keeps the provider's value, so
        /// the two can differ.
        /// </summary>
        public bool Value { get; set; }
        public bool ReadOnly { get; private set; }
        public bool Default { get; private set; }
    }

    /// <summary>
    /// A provider's enabled setting (see <see cref="BoolCfg"/>).
    /// </summary>
    internal class EnabledStatusCfg
    {
        public EnabledStatusCfg(IEnumerable<EnabledStatus> options, EnabledStatus value, bool readOnly, EnabledStatus @default)
        {
            Options = options != null ? options.ToList() : new List<EnabledStatus>();
            Value = value;
            ReadOnly = readOnly;
            Default = @default;
        }

        /// <summary>
        /// Each host enum is cast to EnabledStatus by its number, so both enums must keep the same
        /// numeric values; a number with no core member is kept, not rejected. Null host options
        /// pass on as null and become an empty list.
        /// </summary>
        internal EnabledStatusCfg(HostViews.EnabledStatusCfg cfg)
            : this(cfg.Options != null ? cfg.Options.Select(o => (EnabledStatus)o) : null, (EnabledStatus)cfg.Value, cfg.ReadOnly, (EnabledStatus)cfg.Default)
        {
        }

        public List<EnabledStatus> Options { get; private set; }
        public EnabledStatus Value { get; set; }
        public bool ReadOnly { get; private set; }
        public EnabledStatus Default { get; private set; }
    }

    /// <summary>
    /// A provider's process-sharing setting (see <see cref="BoolCfg"/>).
    /// </summary>
    internal class ProcessesTypeCfg
    {
        public ProcessesTypeCfg(IEnumerable<ProcessesType> options, ProcessesType value, bool readOnly, ProcessesType @default)
        {
            Options = options != null ? options.ToList() : new List<ProcessesType>();
            Value = value;
            ReadOnly = readOnly;
            Default = @default;
        }

        /// <summary>
        /// Converts by number as EnabledStatusCfg does, so ProcessesType must match the host enum's
        /// values.
        /// </summary>
        internal ProcessesTypeCfg(HostViews.ProcessesTypeCfg cfg)
            : this(cfg.Options != null ? cfg.Options.Select(o => (ProcessesType)o) : null, (ProcessesType)cfg.Value, cfg.ReadOnly, (ProcessesType)cfg.Default)
        {
        }

        public List<ProcessesType> Options { get; private set; }
        public ProcessesType Value { get; set; }
        public bool ReadOnly { get; private set; }
        public ProcessesType Default { get; private set; }
    }

    /// <summary>
    /// A provider's bounded whole-number setting (see <see cref="BoolCfg"/>).
    /// </summary>
    internal class IntegerCfg : IComparable<IntegerCfg>
    {
        public IntegerCfg(int minimum, int maximum, int value, bool readOnly, int @default)
        {
            Minimum = minimum;
            Maximum = maximum;
            Value = value;
            ReadOnly = readOnly;
            Default = @default;
        }

        internal IntegerCfg(HostViews.IntegerCfg cfg) : this(cfg.Minimum, cfg.Maximum, cfg.Value, cfg.ReadOnly, cfg.Default)
        {
        }

        public int Minimum { get; private set; }
        public int Maximum { get; private set; }
        /// <summary>
        /// CompareTo orders by this alone: priorities 3 and 5 give 3.CompareTo(5), a negative
        /// number, so an ascending sort puts 3 first; comparing with null gives 1, so null sorts
        /// before every setting.
        /// </summary>
        public int Value { get; set; }
        public bool ReadOnly { get; private set; }
        public int Default { get; private set; }

        /// <summary>Settings compare by their value (services are ordered by priority).</summary>
        public int CompareTo(IntegerCfg other) => other == null ? 1 : Value.CompareTo(other.Value);
    }

    /// <summary>
    /// A provider's list-of-text setting, such as its supported extensions (see <see cref="BoolCfg"/>).
    /// </summary>
    internal class StringsCfg
    {
        public StringsCfg(IEnumerable<string> value, bool readOnly, IEnumerable<string> @default)
        {
            // Value and Default get separate lists, so editing Value leaves Default intact; null
            // for either becomes an empty list.
            Value = value != null ? value.ToList() : new List<string>();
            ReadOnly = readOnly;
            Default = @default != null ? @default.ToList() : new List<string>();
        }

        internal StringsCfg(HostViews.StringsCfg cfg) : this(cfg.Value, cfg.ReadOnly, cfg.Default)
        {
        }

        /// <summary>
        /// The public setter stores the list as given, so after a set Value can be null or shared
        /// with the caller.
        /// </summary>
        public List<string> Value { get; set; }
        public bool ReadOnly { get; private set; }
        public List<string> Default { get; private set; }
    }
}
