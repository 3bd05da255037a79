using Connectivity.Common;
using System;
using System.Windows.Forms;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils
{
    /// <summary>
    /// This interface provides some methods to enable divorce coupling with Autodesk.DataManagement.Client.Framework.dll & Connectivity.Explorer.Framework.dll.
    /// </summary>
    public interface IVDF
    {
        /// <summary>
        /// Show message.
        /// </summary>
        /// <param name="message">message to show.</param>
        /// <param name="title">title.</param>
        /// <param name="buttons">buttons to show.</param>
        /// <returns>DialogResult from user clicking the buttons.</returns>
        DialogResult ShowMessage(string message, string title, Autodesk.DataManagement.Client.Framework.Forms.Currency.ButtonConfiguration buttons);

        /// <summary>
        /// Show error.
        /// </summary>
        /// <param name="err">exception.</param>
        /// <param name="title">title.</param>
        /// <returns>DialogResult from user clicking the buttons.</returns>
        DialogResult ShowError(Exception err, string title);

        /// <summary>
        /// Show error with message and title.
        /// </summary>
        /// <param name="message">error message</param>
        /// <param name="title">error title</param>
        /// <returns>DialogResult from user</returns>
        DialogResult ShowError(string message, string title);

        /// <summary>
        /// Get error code
        /// </summary>
        /// <param name="ex">expection object</param>
        /// <returns>error code</returns>
        string GetErrorCode(Exception ex);

        /// <summary>
        /// Get Message
        /// </summary>
        /// <param name="ex">Expection object</param>
        /// <returns>exection message</returns>
        string GetMessage(Exception ex);

        /// <summary>
        /// Get integer prefernece from specified category for revit app preference.
        /// </summary>
        /// <param name="categoryName">category name</param>
        /// <param name="prefname">preference name</param>
        /// <param name="defaultValue">default value</param>
        /// <returns>integer preference value</returns>
        int AppPreferenceGet(string categoryName, string prefname, int defaultValue);

        /// <summary>
        /// Get string prefernece from specified category for revit app preference.
        /// </summary>
        /// <param name="categoryName">category name</param>
        /// <param name="prefname">preference name</param>
        /// <param name="defaultValue">default value</param>
        /// <returns>string preference value</returns>
        string AppPreferenceGet(string categoryName, string prefname, string defaultValue);


        /// <summary>
        /// Get boolean prefernece from specified category for revit app preference.
        /// </summary>
        /// <param name="categoryName">category name</param>
        /// <param name="prefname">preference name</param>
        /// <param name="defaultValue">default value</param>
        /// <returns>boolean preference value</returns>
        bool AppPreferenceGet(string categoryName, string prefname, bool defaultValue);

        /// <summary>
        /// Sets the preferences
        /// </summary>
        /// <param name="categoryName">category name</param>
        /// <param name="prefName">name of the user preference</param>
        /// <param name="prefValue">value of the user preference</param>
        void AppPreferenceSet(string categoryName, string prefName, object prefValue);
    }
}
