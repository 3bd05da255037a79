namespace Connectivity.InventorAddin.EdmAddin
{
    internal abstract partial class EdmChangeDefinition
    {
        /// <summary>
        /// Registers the command with the host's script recorder under the add-in's client id, so
        /// a script can replay it (OnReplay).
        /// </summary>
        public void CreateChangeDefinition(string internalName, string displayName)
        {
            Inventor.ChangeDefinitions definitions = m_inventorApp.ChangeManager.Add(EdmAddInServer.kAddinGUID_RegFormat);
            m_changeDef = definitions.Add(internalName, displayName);
            ReplayHandler = new Inventor.ChangeDefinitionSink_OnReplayEventHandler(OnReplay);
            m_changeDef.OnReplay += ReplayHandler;
        }
    }

    internal partial class ContentHelper
    {
        /// <summary> Follows the host's option changes, and reads whether the content library is shown. </summary>
        public void Init(Inventor.Application inventorApplication)
        {
            if (m_applicationEvents != null)
                m_applicationEvents.OnApplicationOptionChange -= ApplicationEvents_OnApplicationOptionChange;
            m_inventorApplication = inventorApplication;
            m_applicationEvents = inventorApplication.ApplicationEvents;
            m_applicationEvents.OnApplicationOptionChange += ApplicationEvents_OnApplicationOptionChange;
            UpdateIsShowContent();
        }
    }
}
