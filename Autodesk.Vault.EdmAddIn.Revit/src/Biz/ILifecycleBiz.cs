using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Vault.EdmAddIn.Revit.Commands;
using Connectivity.Services.Document;
using DataManagement.Common.Logging;
using System;
using System.Collections.Generic;

using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
using Document = Autodesk.Revit.DB.Document;

namespace Autodesk.Vault.EdmAddIn.Revit.Biz
{
    /// <summary>
    /// Reads a model's server lifecycle status and keeps the change-state ribbon buttons in step
    /// with it.
    /// </summary>
    public interface ILifecycleBiz
    {
        /// <summary>
        /// Returns status entries keyed by string for the model file only.
        /// </summary>
        Dictionary<string, string> GetOnlyModelVaultStatus(UIDocument uiDocument);

        /// <summary>
        /// Gets the vault status on current file.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <param name="activeView">The active view.</param>
        /// <returns>ModelLifecycleVaultStatus.</returns>
        ModelLifecycleVaultStatus GetModelLifecycleVaultStatus(Document document, View activeView = null);

        /// <summary>
        /// Updates the change state buttons.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <param name="activeView">The active view.</param>
        void UpdateLifecycleButtons(Document document, View activeView = null);

        /// <summary>
        /// Changes the lifecycle.
        /// </summary>
        /// <param name="uiApplication">The UI application.</param>
        /// <param name="changeLifecycleCallback">Callback that changes the lifecycle state of the file.</param>
        /// <returns>System.Boolean.</returns>
        bool ChangeLifecycle(UIApplication uiApplication, Func<File, File> changeLifecycleCallback);

        /// <summary>
        /// Tells whether the given view belongs to the model's sheets, which affects which
        /// lifecycle status applies.
        /// </summary>
        bool IsViewInModelsSheets(Document document, View activeView);
    }
}
