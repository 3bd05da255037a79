using System;

namespace Connectivity.Explorer.Framework
{
    /// <summary> A tab page that a detail pane shows for a type: its id, the control type to create and that control's constructor arguments. </summary>
    public class TabPageDescription
    {
        private readonly object[] m_args;

        public TabPageDescription(string id, Type type, params object[] args)
        {
            Id = id;
            Type = type;
            m_args = args ?? new object[0];
        }

        public string Id { get; private set; }

        public Type Type { get; private set; }

        /// <summary> The entity sub type that shows the page (null: every one). </summary>
        public string SubType { get; set; }

        public object CreateInstance()
        {
            return Activator.CreateInstance(Type, m_args);
        }

        /// <summary> Two descriptions are the same page when their id and control type are. </summary>
        public override bool Equals(object obj)
        {
            TabPageDescription other = obj as TabPageDescription;
            return other != null && other.Type == Type && string.Equals(other.Id ?? string.Empty, Id ?? string.Empty);
        }

        public override int GetHashCode()
        {
            return (Type == null ? 0 : Type.GetHashCode()) ^ (Id ?? string.Empty).GetHashCode();
        }
    }
}
