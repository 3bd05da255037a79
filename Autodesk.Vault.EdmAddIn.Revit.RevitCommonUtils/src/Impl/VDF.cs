/*
 * Forwards message boxes, exception parsing and preference reads and writes to the client
 * framework's static libraries and returns their results unchanged. It keeps no state, so its
 * calls need no particular order. VaultFile uses GetMessage to turn any failure during an add into
 * the text of its own exception.
 */
using System;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;
using Autodesk.DataManagement.Client.Framework.Library;
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
using FormsLibrary = Autodesk.DataManagement.Client.Framework.Forms.Library;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Impl
{
    /// <summary>
    /// The client framework's message boxes, exception texts and application preferences, behind
    /// IVDF so that the add-in's utilities need not call the framework themselves.
    /// </summary>
    [ActiveClass(typeof(IVDF))]
    public class VDF : IVDF
    {
        public DialogResult ShowMessage(string message, string title, ButtonConfiguration buttons)
        {
            return FormsLibrary.ShowMessage(message, title, buttons);
        }

        public DialogResult ShowError(Exception err, string title)
        {
            return FormsLibrary.ShowError(err, title);
        }

        public DialogResult ShowError(string message, string title)
        {
            return FormsLibrary.ShowError(message, title);
        }

        public string GetErrorCode(Exception ex)
        {
            return ExceptionParser.GetErrorCode(ex);
        }

        /// <summary>
        /// SmartAddFile in VaultFile builds its RevitCommonUtilsException text from this result.
        /// </summary>
        public string GetMessage(Exception ex)
        {
            return ExceptionParser.GetMessage(ex);
        }

        /// <summary>
        /// These three Get overloads differ only in value type, and C# picks one from the static
        /// type of defaultValue, so passing 0, "0" or false reads through different overloads.
        /// </summary>
        public int AppPreferenceGet(string categoryName, string prefname, int defaultValue)
        {
            return FormsLibrary.ApplicationPreferences.Get(categoryName, prefname, defaultValue);
        }

        public string AppPreferenceGet(string categoryName, string prefname, string defaultValue)
        {
            return FormsLibrary.ApplicationPreferences.Get(categoryName, prefname, defaultValue);
        }

        public bool AppPreferenceGet(string categoryName, string prefname, bool defaultValue)
        {
            return FormsLibrary.ApplicationPreferences.Get(categoryName, prefname, defaultValue);
        }

        /// <summary>
        /// Set takes an object, so an int or bool is boxed.
        /// </summary>
        public void AppPreferenceSet(string categoryName, string prefName, object prefValue)
        {
            FormsLibrary.ApplicationPreferences.Set(categoryName, prefName, prefValue);
        }
    }
}
