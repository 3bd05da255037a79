/*
 * Base class for Inventor command buttons that keeps the Inventor application, the button
 * definition, its descriptive text and icons, and the handlers tied to the definition's execute
 * and help events. Subclasses supply the command through OnButtonExecute and may override
 * GetHelpKeyword. OnHelp forwards that keyword to the shared help manager and marks the event
 * handled. Detach takes both handlers off the definition.
 */
using System;
using System.Drawing;
using System.Reflection;
using stdole;
using Inventor;
using Autodesk.DataManagement.Client.Framework.Vault;
using VB6 = Microsoft.VisualBasic.Compatibility.VB6;

namespace Connectivity.InventorAddin.EdmAddin
{
	internal abstract partial class Button
	{
        /// <summary>
        /// Convert an Icon to an IPictureDisp (which is what the system really wants)
        /// </summary>
        /// <param name="icon"></param>
        /// <returns>IPictureDisp</returns>
        static private IPictureDisp IconToPicture(Icon icon)
        {
            // The VB6 compatibility helper turns the icon into an OLE picture, the image type the
            // button definition takes.
            return (IPictureDisp)VB6.Support.IconToIPicture(icon);            
        }

        #region IPublishedButton Members

        public string DisplayName { get; private set; }

        public string InternalName { get; private set; }

        public string Description { get; private set; }

        public string Tooltip { get; private set; }

        public System.Drawing.Icon StandardIcon { get; private set; }

        public System.Drawing.Icon LargeIcon { get; private set; }

        #endregion

        protected Inventor.Application InventorApp;
        protected ButtonDefinition ButtonDef;

        /// <summary>
        /// These delegates are held so Detach can remove the same handlers from ButtonDef.
        /// </summary>
        private ButtonDefinitionSink_OnExecuteEventHandler ButtonHandler;
        private ButtonDefinitionSink_OnHelpEventHandler ButtonHelpHandler;

        public Inventor.Application InventorApplication
        {
            get
            {
                return InventorApp;
            }
            set
            {
                InventorApp = value;
            }
        }

        protected abstract void OnButtonExecute(NameValueMap Context);

        public void Detach()
        {
            // ButtonDef must already be set, or this line throws NullReferenceException.
            ButtonDef.OnExecute -= ButtonHandler;
            ButtonDef.OnHelp -= ButtonHelpHandler;
        }

        protected void OnHelp(NameValueMap Context, out HandlingCodeEnum HandlingCode)
        {
            Common.HelpManager.Instance.RedirectHelp(GetHelpKeyword(), String.Empty);
            // Returning kEventHandled tells Inventor that the help request was served here.
            HandlingCode = HandlingCodeEnum.kEventHandled;
        }

        protected virtual string GetHelpKeyword()
        {
            // Buttons that do not override this pass an empty keyword to RedirectHelp.
            return string.Empty;
        }

        #region Help
        protected Common.ResourceUtil m_resourceUtil = new Common.ResourceUtil(Assembly.GetExecutingAssembly());
        #endregion
    }
}
