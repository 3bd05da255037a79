using Inventor;

namespace Connectivity.InventorAddin.EdmAddin
{
    internal abstract partial class Button
    {
        /// <summary>
        /// The host's button for this command under the given internal name: the one the ribbon
        /// already defined, else a new one; the button's press and help run this command.
        /// </summary>
        public ButtonDefinition CreateButtonDefinition(string internalName)
        {
            InternalName = internalName;
            ControlDefinitions definitions = InventorApp.CommandManager.ControlDefinitions;
            try
            {
                ButtonDef = definitions[internalName] as ButtonDefinition;
            }
            catch (System.Exception)
            {
                ButtonDef = null;
            }
            if (ButtonDef == null)
            {
                ButtonDef = definitions.AddButtonDefinition(DisplayName ?? internalName, internalName,
                    CommandTypesEnum.kQueryOnlyCmdType, EdmAddInServer.kAddinGUID_RegFormat, Description, Tooltip,
                    StandardIcon == null ? null : IconToPicture(StandardIcon), LargeIcon == null ? null : IconToPicture(LargeIcon));
            }

            ButtonHandler = new ButtonDefinitionSink_OnExecuteEventHandler(OnButtonExecute);
            ButtonHelpHandler = new ButtonDefinitionSink_OnHelpEventHandler(OnHelp);
            ButtonDef.OnExecute += ButtonHandler;
            ButtonDef.OnHelp += ButtonHelpHandler;
            return ButtonDef;
        }
    }
}
