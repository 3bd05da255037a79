/*
 * Declares an internal sealed settings class whose constructor and two event handlers have empty
 * bodies and take no action.
 */
namespace Autodesk.SOLLETRO.ZenroVia.Properties {
    
    
    internal sealed class Settings {

        /// <summary>
        /// Default Constructor for this class.
        /// </summary>
        public Settings()
        {
        }
        
        /// <summary>
        /// Both handlers leave their event arguments untouched, so no change or save is cancelled
        /// here.
        /// </summary>
        private void SettingChangingEventHandler(object sender, global::System.Configuration.SettingChangingEventArgs e) {
        }

        private void SettingsSavingEventHandler(object sender, global::System.ComponentModel.CancelEventArgs e) {
        }
    }
}
