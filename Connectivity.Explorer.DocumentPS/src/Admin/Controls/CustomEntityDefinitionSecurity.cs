using System.Windows;
using Connectivity.Explorer.Document;

namespace Connectivity.Explorer.DocumentPS.Admin.Controls
{
    /// <summary>
    ///     Custom entity security definition control.
    /// </summary>
    internal class CustomEntityDefinitionSecurity : EntitySecurityControl
    {
        public CustomEntityDefinitionSecurity()
        {

        }
        /// <summary>
        ///     Overload the initialization such that this can be casted to the
        ///     proper view model in base control.
        /// </summary>
        public void Initialize(ViewModel.CustomEntityDefinitionSecurity model)
        {
            // The base control's view model is set directly, with no further setup done here.
            m_viewModel = model;
        }
    }
}
