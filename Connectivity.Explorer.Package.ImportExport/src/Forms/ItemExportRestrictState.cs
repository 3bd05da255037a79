/*
 * Keeps the "Restrict State" flag in the "Item Export" preferences category. Until a value is
 * assigned, reads return the stored preference, defaulting to true. Assigned values stay in memory
 * until PersistSetting writes them back. A new preferences service is created on each access.
 */
using Autodesk.DataManagement.Client.Framework.Forms.Services;
using DmsServices = Autodesk.DataManagement.Client.Framework.Forms.Services;

namespace Connectivity.Explorer.Package.ImportExport.Forms
{
    public class ItemExportRestrictState
    {
        private IApplicationPreferencesService AppPreferences
        {
            get { return new Autodesk.DataManagement.Addin.Framework.Configuration.ApplicationPreferencesService(); }
        }

        private const string CATEGORY = "Item Export";
        private const string PROPERTY = "Restrict State";
        private bool? m_bValue = null;

        public bool Setting
        {
            get
            {
                if (m_bValue.HasValue)
                    return m_bValue.Value;
                return AppPreferences.Get(CATEGORY, PROPERTY, true);
            }
            set
            {
                m_bValue = value;
            }
        }

        public void PersistSetting()
        {
            // Nothing is written unless Setting was assigned, so the stored value or default stays
            // as it is.
            if (m_bValue.HasValue)
                AppPreferences.Set(CATEGORY, PROPERTY, m_bValue);
        }

    }
}
