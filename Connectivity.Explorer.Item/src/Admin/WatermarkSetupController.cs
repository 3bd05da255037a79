/*
 * Holds the watermark admin settings in memory and writes them back through ItemServices.
 * RefreshWatermarkCache loads the on/off flag and all definitions. It keeps the free-text and
 * property definitions apart and groups the rest by the lifecycle definition that owns their
 * state. Callers edit the cached objects and then call UpdateWatermarkDefinitions, which flattens
 * everything into one list and sends it. ActivateWatermarking switches which of the two single
 * definitions is active and saves. The font, position and size choices are localized strings built
 * once and shared by every instance through static fields.
 */
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Foundation;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Services.Item;
using System;
using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Forms;

namespace Connectivity.Explorer.Item.Admin
{
    public class WatermarkSetupController
    {
		/// <summary>
		/// Keyed by lifecycle definition id. Null means not loaded yet, and
		/// GetLifecycleWatermarkDefinitions then triggers a refresh.
		/// </summary>
		private Dictionary<long, LifecycleWatermarkList> m_lifecycleWatermarkDictionary = null;
        /// <summary>
        /// The last Property-type definition from the latest refresh, or null if there was none. It
        /// is sent back together with the lifecycle definitions on update.
        /// </summary>
        private Connectivity.Services.Item.WatermarkingParameter m_propertyWatermarkingParameter = null;
        /// <summary>
        /// The last FreeText-type definition from the latest refresh, or null if there was none.
        /// </summary>
        private Connectivity.Services.Item.WatermarkingParameter m_customWatermarkingParameter = null;
        /// <summary>
        /// Mirrors the server flag. It changes only after a refresh or a successful set.
        /// </summary>
        private bool m_bEnabled = false;

        /// <summary>
        /// Filled by the first constructor call and shared by every instance after that.
        /// </summary>
        private static string[] m_fonts = null;
        private static string[] m_locations = null;
        private static string[] m_sizes = null;

        public WatermarkSetupController()
        {
            if (m_fonts == null)
            {
                m_fonts = new string[22];
                m_fonts[0] = Resource.IDS_CUSTOMIZEWATERMARKDIALOG_FONT_TAHOMA;
                m_fonts[1] = Resource.IDS_CUSTOMIZEWATERMARKDIALOG_FONT_ARIAL;
                m_fonts[2] = Resource.IDS_CUSTOMIZEWATERMARKDIALOG_FONT_COURIERNEW;
                m_fonts[3] = Resource.IDS_CUSTOMIZEWATERMARKDIALOG_FONT_SYMBOL;
                m_fonts[4] = Resource.IDS_CUSTOMIZEWATERMARKDIALOG_FONT_TIMESNEWROMAN;
                m_fonts[5] = Resource.IDS_CUSTOMIZEWATERMARKDIALOG_FONT_MSSERIF;
                m_fonts[6] = Resource.IDS_CUSTOMIZEWATERMARKDIALOG_FONT_MSSANSSERIF;
                m_fonts[7] = Resource.IDS_CUSTOMIZEWATERMARKDIALOG_FONT_WINGDINGS;
                m_fonts[8] = Resource.IDS_CUSTOMIZEWATERMARKDIALOG_FONT_SIMSUN;
                m_fonts[9] = Resource.IDS_CUSTOMIZEWATERMARKDIALOG_FONT_NSIMSUN;
                m_fonts[10] = Resource.IDS_CUSTOMIZEWATERMARKDIALOG_FONT_SIMHEI;
                m_fonts[11] = Resource.IDS_CUSTOMIZEWATERMARKDIALOG_FONT_PMINGLIU;
                m_fonts[12] = Resource.IDS_CUSTOMIZEWATERMARKDIALOG_FONT_MSPGOTHIC;
                m_fonts[13] = Resource.IDS_CUSTOMIZEWATERMARKDIALOG_FONT_MSGOTHIC;
                m_fonts[14] = Resource.IDS_CUSTOMIZEWATERMARKDIALOG_FONT_MSPMINCHO;
                m_fonts[15] = Resource.IDS_CUSTOMIZEWATERMARKDIALOG_FONT_MSMINCHO;
                m_fonts[16] = Resource.IDS_CUSTOMIZEWATERMARKDIALOG_FONT_GULIM;
                m_fonts[17] = Resource.IDS_CUSTOMIZEWATERMARKDIALOG_FONT_GULIMCHE;
                m_fonts[18] = Resource.IDS_CUSTOMIZEWATERMARKDIALOG_FONT_DOTUM;
                m_fonts[19] = Resource.IDS_CUSTOMIZEWATERMARKDIALOG_FONT_DOTUMCHE;
                m_fonts[20] = Resource.IDS_CUSTOMIZEWATERMARKDIALOG_FONT_SIMSUN_18030;
                m_fonts[21] = Resource.IDS_CUSTOMIZEWATERMARKDIALOG_FONT_NSIMSUN_18030;
            }

            if (m_locations == null)
            {
                // The order Diagonal, Horizontal, Border matches the cases of ToLocalizedString
                // for WaterMarkPosition.
                m_locations = new string[3];
                m_locations[0] = Resource.IDS_CUSTOMIZEWATERMARKDIALOG_POSITION_DIAGONAL;
                m_locations[1] = Resource.IDS_CUSTOMIZEWATERMARKDIALOG_POSITION_HORIZONTAL;
                m_locations[2] = Resource.IDS_CUSTOMIZEWATERMARKDIALOG_POSITION_BORDER;
            }

            if (m_sizes == null)
            {
                m_sizes = new string[3];
                m_sizes[0] = Resource.IDS_CUSTOMIZEWATERMARKDIALOG_SIZE_SMALL;
                m_sizes[1] = Resource.IDS_CUSTOMIZEWATERMARKDIALOG_SIZE_MEDIUM;
                m_sizes[2] = Resource.IDS_CUSTOMIZEWATERMARKDIALOG_SIZE_LARGE;
            }
        }

        /// <summary>
        /// Return the shared static arrays themselves, so a change a caller makes to an element is
        /// seen by every instance.
        /// </summary>
        public string[] Fonts { get { return m_fonts; } }
        public string[] Locations { get { return m_locations; } }
        public string[] Sizes { get { return m_sizes; } }

        /// <summary>
        /// Clears every cached definition first, so if a service call throws, the three definition
        /// fields stay null.
        /// </summary>
        public void RefreshWatermarkCache()
        {
            m_lifecycleWatermarkDictionary = null;
            m_customWatermarkingParameter = null;
            m_propertyWatermarkingParameter = null;

            // enabled or not
            m_bEnabled = ItemServices.Instance.GetEnableWatermarking(ConnectionManager.Instance.Connection);

            // The list may be null; then only the empty none-lifecycle entry is created below.
            List<Connectivity.Services.Item.WatermarkingParameter> list = ItemServices.Instance.GetAllWatermarkDefinitions(ConnectionManager.Instance.Connection);

			if (list != null)
			{
                // Lifecycle states are reloaded first so each state id below can be mapped to its
                // definition.
                ItemUI.RefreshLifecycleCache();
				var stateDefList = ItemUI.LifecycleStates();

				for (int i = 0; i < list.Count; i++)
				{
					// Free-text and property definitions are not grouped by state. If the service
					// returns several of one type, the last one wins.
					if (list[i].Type == WaterMarkType.FreeText)
					{
						m_customWatermarkingParameter = list[i];
						continue;
					}

					if (list[i].Type == WaterMarkType.Property)
					{
						m_propertyWatermarkingParameter = list[i];
						continue;
					}
					
					if (m_lifecycleWatermarkDictionary == null)
					{
						m_lifecycleWatermarkDictionary = new Dictionary<long, LifecycleWatermarkList>();
					}

					// A state id not found among the loaded states leaves lifecycleDefId at 0, so
					// that definition is grouped under key 0.
					long lifecycleDefId = 0;
					foreach (var stateDef in stateDefList)
					{
						if (stateDef.Id == list[i].StateId)
						{
							lifecycleDefId = stateDef.DefinitionId;
							break;
						}
					}

					// A group is created only when a definition needs it. A lifecycle definition
					// with no watermark definitions gets no key, apart from the none definition
					// added below.
					LifecycleWatermarkList watermarkList = null;
					if (!m_lifecycleWatermarkDictionary.ContainsKey(lifecycleDefId))
					{
						watermarkList = new LifecycleWatermarkList();
						m_lifecycleWatermarkDictionary[lifecycleDefId] = watermarkList;
					}
					else
					{
						watermarkList = m_lifecycleWatermarkDictionary[lifecycleDefId];
					}

					// Each service definition is wrapped in the local WatermarkingParameter type
					// before it is stored in its group.
					watermarkList.Add(new WatermarkingParameter(list[i]));
				}
			}

            // Ensures the dictionary is non-null and has an entry, possibly empty, for the none
            // lifecycle. This holds even when the service returned nothing or only free-text and
            // property definitions.
            if (m_lifecycleWatermarkDictionary == null)
            {
                m_lifecycleWatermarkDictionary = new Dictionary<long, LifecycleWatermarkList>();
            }

            if (!m_lifecycleWatermarkDictionary.ContainsKey(LifecycleDefinition.NoneDefinition.Id))
            {
                m_lifecycleWatermarkDictionary[LifecycleDefinition.NoneDefinition.Id] = new LifecycleWatermarkList();
            }

        }

        /// <summary>
        /// Reports the value from the last refresh or successful set; the getter does not ask the
        /// server.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return m_bEnabled;
            }

            // The cached flag changes only if the server call succeeds. On failure the error is
            // shown and the old value is kept, so Enabled can still read the previous value after
            // a set.
            set
            {
                try
                {
                    ItemServices.Instance.SetEnableWatermarking(ConnectionManager.Instance.Connection, value);
                    m_bEnabled = value;
                }
                catch(Exception ex)
                {
                    Library.ShowError(ex);
                }
            }
        }

        public Connectivity.Services.Item.WatermarkingParameter PropertyWatermark 
        {
            get { return m_propertyWatermarkingParameter; }
        }

        public Connectivity.Services.Item.WatermarkingParameter CustomWatermark
        {
            get { return m_customWatermarkingParameter; }
        }

        /// <summary>
        /// Refreshes lazily on first use. Indexing throws KeyNotFoundException for a lifecycle
        /// definition id that has no group; only the none-lifecycle key is guaranteed to exist.
        /// </summary>
        public LifecycleWatermarkList GetLifecycleWatermarkDefinitions(long lifecyleDefId)
        {
			if (m_lifecycleWatermarkDictionary == null)
			{
				RefreshWatermarkCache();
			}

            if (m_lifecycleWatermarkDictionary == null)
            {
                return null;
            }

            return m_lifecycleWatermarkDictionary[lifecyleDefId];
        }

        /// <summary>
        /// Returns false without contacting the server until the cache is first loaded. After a
        /// refresh the dictionary always holds at least the none key, so the early return cannot
        /// apply then.
        /// </summary>
        public bool UpdateWatermarkDefinitions()
        {
            bool retVal = false;

            if (m_lifecycleWatermarkDictionary == null || m_lifecycleWatermarkDictionary.Count == 0)
            {
                return retVal;
            }

			// Every lifecycle group is merged into one list, because the service takes all
			// definitions in a single update call.
			LifecycleWatermarkList allLifecycleWatermarkList = new LifecycleWatermarkList();

			foreach (LifecycleWatermarkList watermarkList in m_lifecycleWatermarkDictionary.Values)
			{
				foreach (WatermarkingParameter p in watermarkList)
				{
					allLifecycleWatermarkList.Add(p);
				}
			}

			// The conversion back to service objects also receives the two single definitions.
			// Each of them that is non-null is then appended to the result.
			List<Connectivity.Services.Item.WatermarkingParameter> list = WatermarkingParameter.ToProxyArray(allLifecycleWatermarkList, m_propertyWatermarkingParameter, m_customWatermarkingParameter);

            if (m_propertyWatermarkingParameter != null)
            {
				list.Add(m_propertyWatermarkingParameter);
			}

			if (m_customWatermarkingParameter != null)
			{
				list.Add(m_customWatermarkingParameter);
			}

			// Errors are shown to the user, not thrown, so the return value is the caller's only
			// sign of failure.
			try
			{
                ItemServices.Instance.UpdateWatermarkDefinitions(ConnectionManager.Instance.Connection, list);
                retVal = true;
			}
			catch(Exception ex)
            {
                Library.ShowError(ex);
            }

			return retVal;
        }

        /// <summary>
        /// Sets the Active flags so at most one of the property and free-text definitions is
        /// active, then saves everything. Values other than the three cases do nothing. Both
        /// PropertyWatermark and CustomWatermark must be loaded (non-null). Any save error is
        /// reported only through the message UpdateWatermarkDefinitions shows.
        /// </summary>
        public void ActivateWatermarking(WaterMarkType type)
        {
            switch (type)
            {
                case WaterMarkType.None:
                    PropertyWatermark.Active = false;
					CustomWatermark.Active = false;
					UpdateWatermarkDefinitions();
                    break;

                case WaterMarkType.Property:
                    PropertyWatermark.Active = true;
					CustomWatermark.Active = false;
					UpdateWatermarkDefinitions();
                    break;

                case WaterMarkType.FreeText:
                    PropertyWatermark.Active = false;
					CustomWatermark.Active = true;
					UpdateWatermarkDefinitions();
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Returns -1 for null or empty input. Returns 0 when fontSelection matches none of the
        /// three localized size strings. Otherwise it returns a character limit chosen by position
        /// and size; for example, Diagonal with Medium gives 30 and Border with Small gives 80.
        /// </summary>
        public int GetMaxLength(string posSelection, string fontSelection)
        {
            if (posSelection == string.Empty || fontSelection == string.Empty || posSelection == null || fontSelection == null)
            {
                return -1;
            }

            int nMaxLen = 0;
            // The position is compared trimmed and upper-cased with current-culture rules. The
            // size checks below compare the trimmed text exactly, so they are case-sensitive.
            if (posSelection.Trim().ToUpper() == Resource.IDS_CUSTOMIZEWATERMARKDIALOG_POSITION_BORDER.ToUpper())
            {
                if (fontSelection.Trim() == Resource.IDS_CUSTOMIZEWATERMARKDIALOG_SIZE_SMALL)
                {
                    nMaxLen = 80;
                }
                else if (fontSelection.Trim() == Resource.IDS_CUSTOMIZEWATERMARKDIALOG_SIZE_MEDIUM)
                {
                    nMaxLen = 70;
                }
                else if (fontSelection.Trim() == Resource.IDS_CUSTOMIZEWATERMARKDIALOG_SIZE_LARGE)
                {
                    nMaxLen = 60;
                }
            }
            else if (posSelection.Trim().ToUpper() == Resource.IDS_CUSTOMIZEWATERMARKDIALOG_POSITION_DIAGONAL.ToUpper())
            {
                if (fontSelection.Trim() == Resource.IDS_CUSTOMIZEWATERMARKDIALOG_SIZE_SMALL)
                {
                    nMaxLen = 40;
                }
                else if (fontSelection.Trim() == Resource.IDS_CUSTOMIZEWATERMARKDIALOG_SIZE_MEDIUM)
                {
                    nMaxLen = 30;
                }
                else if (fontSelection.Trim() == Resource.IDS_CUSTOMIZEWATERMARKDIALOG_SIZE_LARGE)
                {
                    nMaxLen = 20;
                }
            }
            else
            {
                // Horizontal, or any unrecognized position, ends up here and gets the shortest
                // limits: 35, 25 and 15.
                if (fontSelection.Trim() == Resource.IDS_CUSTOMIZEWATERMARKDIALOG_SIZE_SMALL)
                {
                    nMaxLen = 35;
                }
                else if (fontSelection.Trim() == Resource.IDS_CUSTOMIZEWATERMARKDIALOG_SIZE_MEDIUM)
                {
                    nMaxLen = 25;
                }
                else if (fontSelection.Trim() == Resource.IDS_CUSTOMIZEWATERMARKDIALOG_SIZE_LARGE)
                {
                    nMaxLen = 15;
                }
            }

            return nMaxLen;
        }

        /// <summary>
        /// A Property definition needs at least one property definition id. A FreeText definition
        /// needs a non-null, non-empty first text entry. Any other type is accepted as is.
        /// </summary>
        public static bool IsValidWatermarkingParameter(Connectivity.Services.Item.WatermarkingParameter watermarkingParameter)
        {
            if (watermarkingParameter.Type == WaterMarkType.Property)
            {
                if (watermarkingParameter.PropertyDefId != null && watermarkingParameter.PropertyDefId.Length != 0)
                {
                    return true;
                }
                return false;
            }
            else if (watermarkingParameter.Type == WaterMarkType.FreeText)
            {
                if (watermarkingParameter.FreeTextArray == null || watermarkingParameter.FreeTextArray.Length == 0)
                {
                    return false;
                }
                if (watermarkingParameter.FreeTextArray[0] == null || watermarkingParameter.FreeTextArray[0].Length == 0)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
