using System;
using System.Collections.Generic;

namespace Connectivity.Explorer.Document.Admin
{
    /// <summary> An administration page; its setting controls are registered by type with AddControlTypes. </summary>
    public partial class IntegrationsAdminPage : RegisteredControlsPage
    {
        private static readonly List<Type> s_controlTypes = new List<Type>();

        public IntegrationsAdminPage()
            : base(s_controlTypes, "Integrations")
        {
        }

        /// <summary> The registered control types, in order. </summary>
        public static IList<Type> ControlTypes
        {
            get { return s_controlTypes.AsReadOnly(); }
        }

        public static void AddControlTypes(List<Type> controlTypes)
        {
            foreach (Type controlType in controlTypes)
            {
                if (!s_controlTypes.Contains(controlType))
                    s_controlTypes.Add(controlType);
            }
        }
    }
}
