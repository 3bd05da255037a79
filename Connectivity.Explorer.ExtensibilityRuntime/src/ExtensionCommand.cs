/*
 * Adapts an extension CommandItem to the explorer's command model. Register must store the item
 * under its id before an ExtensionCommand with that id is constructed, because the constructor
 * looks it up in the static map. OnExecute runs the item's handler with a CommandContext, then
 * applies any navigation or refresh that the handler requested. OnUpdate sets the enabled state,
 * and for custom entity commands the visible state, from the item's navigation types and the
 * current selection.
 */
using System;
using System.Collections.Generic;
using Connectivity.Explorer.Framework;
using Autodesk.Connectivity.Explorer.Extensibility;
using System.Linq;

namespace Connectivity.Explorer.ExtensibilityRuntime
{
	internal class ExtensionCommand : MenuVisibilityCommand
    {
		//Constructors
        public ExtensionCommand(string commandIdParam)
            : base(MenuVisibilityOption.None)
        {
            // An unregistered id makes the dictionary indexer throw KeyNotFoundException.
            this.m_commandItem = m_commandItemMap[commandIdParam];
            m_isCustomEntityCommand = false;

			if (this.m_commandItem.NavigationTypes != null)
            	m_isCustomEntityCommand = this.m_commandItem.NavigationTypes.Any (n=>n.EntityClassId == "CUSTENT");
        }

		public static void Register(string id, CommandItem commandItem)
		{
			// Dictionary.Add throws ArgumentException if the same id is registered twice.
			m_commandItemMap.Add(id, commandItem);
		}
        
        public override void OnExecute(ExplorerCommandContext explorerContext)
        {
        	CommandContext commandContext = new CommandContext(explorerContext);
        	// Navigation and refresh run only if the handler returns normally; any exception from
        	// them or from the handler is swallowed.
        	try
        	{
        		this.m_commandItem.RaiseExecute(commandContext);
        		
        		// Redirect navigation?
        		if (commandContext.GoToLocation != null)
					commandContext.DoNavigate(commandContext.GoToLocation);
				
				// Do refresh?
				if (commandContext.ForceRefresh)
					commandContext.Refresh();
				
        	}
        	catch
        	{
			}
        }

        public override void OnUpdate(ExplorerCommandContext explorerContext, ref ExplorerCommand.CommandState commandState)
        {
            if (explorerContext == null)
                throw new ArgumentNullException("context");

            base.OnUpdate(explorerContext, ref commandState);

			// A command with no navigation types is enabled whatever the selection is.
			if (this.m_commandItem.NavigationTypes == null || this.m_commandItem.NavigationTypes.Length == 0)
			{
				commandState.Enabled = true;
				return;
			}

            if (explorerContext.ActiveControl == null || explorerContext.ActiveControl.SelectionSet == null)
            {
                commandState.Enabled = false;
                // Custom entity commands are hidden instead of greyed out, because their
                // visibility follows the enabled state.
                if (m_isCustomEntityCommand)
                	commandState.Visible = commandState.Enabled;
	            return;
            }
			
            ExplorerSelectionSet explorerObjects = explorerContext.ActiveControl.SelectionSet;
            if (!this.m_commandItem.MultiSelectEnabled && (explorerObjects.Objects.Count > 1))
            {
                commandState.Enabled = false;
            }
            else if (explorerObjects.Objects.Count < 1)
            {
                commandState.Enabled =  false;
            }
            else
			{
				bool enableThisCommand = true;
				// Every selected object must match at least one navigation type. For example, with
				// types {File, Folder}, selecting a file and an item disables the command.
				foreach (IExplorerObject iExplorerObject in explorerContext.CurrentSelectionSet.Objects)
				{
					bool matchedType = false;
					ISelection obj = CommandContext.CreateVaultObject(iExplorerObject);
					foreach (SelectionTypeId typeId in this.m_commandItem.NavigationTypes)
					{
						if (obj.TypeId == typeId)
						{
							matchedType = true;
							break;
						}
					}
					
					if (!matchedType)
						enableThisCommand = false;
				}

				commandState.Enabled = enableThisCommand;
			}
            
            if (m_isCustomEntityCommand)
            	commandState.Visible = commandState.Enabled;
		}
   		
   		public override string ToString()
        {
            return string.Format("{0}.{1}", base.ToString(), this.m_commandItem.Id);
        }
   		
   		/// <summary>
   		/// Keeps only the last dot-separated part of the command id: ("H", "Ext.Cmd.Open") gives
   		/// "H.Open", and an id with no dot is used whole.
   		/// </summary>
   		public static string GetHandlerString(string handlerClassName, string commandId)
   		{
   			return string.Format("{0}.{1}", handlerClassName, commandId.Split('.').Last());
   		}
   		//Private members
        private bool m_isCustomEntityCommand;
		/// <summary>
		/// Shared by all ExtensionCommand instances and filled only through Register.
		/// </summary>
		private static Dictionary<string, CommandItem> m_commandItemMap = 
					new Dictionary<string, CommandItem>();
		private CommandItem m_commandItem;
    }
}
