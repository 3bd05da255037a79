/*
 * Keeps one registry that maps each command type to a single shared command instance, and fills it
 * once when the singleton is built. ExecuteCommand looks the type up and, if it is registered,
 * passes the wizard controller's current command context to that command's OnExecute. Types that
 * are not registered are ignored without error. The archive command gets the archive folder from
 * the settings while this constructor runs.
 */
using System;
using System.Collections.Generic;

namespace BulkUpload
{
    public class CommandMgr
    {
        /// <summary>
        /// Each type maps to exactly one instance, which is reused on every execution, so any state
        /// a command keeps carries over between runs.
        /// </summary>
        private readonly Dictionary<Type, Command> m_commandsHashTable = new Dictionary<Type, Command>();

        public static CommandMgr Instance
        {
            get
            {
                return s_instance;
            }
        }

        private CommandMgr()
        {
            RegisterCommand(typeof(AddFolderCommand), new AddFolderCommand());
            RegisterCommand(typeof(DeleteDataCommand), new DeleteDataCommand());
            RegisterCommand(typeof(RefreshDataCommand), new RefreshDataCommand());
            RegisterCommand(typeof(GatherDataCancelCommand), new GatherDataCancelCommand());
            RegisterCommand(typeof(ScanFilesCommand), new ScanFilesCommand());
            RegisterCommand(typeof(ExportScanReportCommand), new ExportScanReportCommand());
            RegisterCommand(typeof(RemoveScanFilesCommand), new RemoveScanFilesCommand());
            RegisterCommand(typeof(FindDuplicateCommand), new FindDuplicateCommand());

            // to add more archive commands, use the same commandType name, register a new command for the type and add command implement class
            RegisterCommand(typeof(ArchiveCommand), new ArchiveCommand(BulkUpload.Model.Settings.Instance.ArchiveFolder));
        }

        private void RegisterCommand(Type commandType, Command commandObject)
        {
            // Dictionary.Add throws on a duplicate key, so registering the same type twice would
            // make the singleton's construction fail.
            m_commandsHashTable.Add(commandType, commandObject);    
        }

        public Command LookupCommand(Type commandType)
        {
            Command cmd = null;
            // TryGetValue leaves cmd null for an unregistered type, so callers get null instead of
            // an exception.
            m_commandsHashTable.TryGetValue(commandType, out cmd);
            return cmd;
        }

        public void ExecuteCommand(Type commandType)
        {
            Command cmd =  LookupCommand(commandType);
            if (cmd!=null)
            {
                cmd.OnExecute(WizardController.Instance.CommandContext);                
            }
        }

        /// <summary>
        /// Because this is a static field initializer, every registration is done before Instance
        /// first returns.
        /// </summary>
        private static readonly CommandMgr s_instance = new CommandMgr();
    }
}
