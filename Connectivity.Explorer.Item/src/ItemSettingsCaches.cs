using System;
using Autodesk.Connectivity.WebServices;
using Connectivity.Application.VaultBase;

namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// The vault's settings of how assigned items group their BOM rows (like the design BOM, and
    /// whether users may edit the groups), read once from the vault options and written back when
    /// an admin page changes them.
    /// </summary>
    public class ItemGroupingBehaviorCache
    {
        internal const string GroupLikeDesignBomOption = "ItemGroupBomRowsLikeDesignBom";
        internal const string AllowUserGroupEditingOption = "ItemAllowUserGroupEditing";
        private static ItemGroupingBehaviorCache s_instance;
        private bool m_groupBomRowsLikeDesignBom;
        private bool m_allowUserGroupEditing;

        private ItemGroupingBehaviorCache()
        {
            m_groupBomRowsLikeDesignBom = VaultOptions.GetBool(GroupLikeDesignBomOption);
            m_allowUserGroupEditing = VaultOptions.GetBool(AllowUserGroupEditingOption);
        }

        public static ItemGroupingBehaviorCache Instance
        {
            get
            {
                if (s_instance == null)
                    s_instance = new ItemGroupingBehaviorCache();
                return s_instance;
            }
        }

        /// <summary> Forgets the values read, so the next use reads the vault again. </summary>
        public static void ClearCache()
        {
            s_instance = null;
        }

        public bool GroupBomRowsLikeDesignBom
        {
            get { return m_groupBomRowsLikeDesignBom; }
            set
            {
                VaultOptions.Set(GroupLikeDesignBomOption, value.ToString());
                m_groupBomRowsLikeDesignBom = value;
            }
        }

        public bool AllowUserGroupEditing
        {
            get { return m_allowUserGroupEditing; }
            set
            {
                VaultOptions.Set(AllowUserGroupEditingOption, value.ToString());
                m_allowUserGroupEditing = value;
            }
        }
    }

    /// <summary>
    /// The vault's setting of how assigning and updating items links the files of subcomponents,
    /// read once from the vault options and written back when the admin page changes it.
    /// </summary>
    public class ItemAssignUpdateLinksCache
    {
        internal const string AssignUpdateLinksOption = "ItemAssignUpdateLinks";
        private static ItemAssignUpdateLinksCache s_instance;
        private ItemSubComponentLinkType m_links;

        private ItemAssignUpdateLinksCache()
        {
            ItemSubComponentLinkType links;
            string value = VaultOptions.Get(AssignUpdateLinksOption);
            m_links = value != null && Enum.TryParse(value, out links) ? links : ItemSubComponentLinkType.eItemPrimarySubcomponentChild;
        }

        public static ItemAssignUpdateLinksCache Instance
        {
            get
            {
                if (s_instance == null)
                    s_instance = new ItemAssignUpdateLinksCache();
                return s_instance;
            }
        }

        public static void ClearCache()
        {
            s_instance = null;
        }

        public ItemSubComponentLinkType ItemAssignUpdateLinks
        {
            get { return m_links; }
            set
            {
                VaultOptions.Set(AssignUpdateLinksOption, value.ToString());
                m_links = value;
            }
        }
    }

    /// <summary> The vault options of the signed-in connection (none without a connection). </summary>
    internal static class VaultOptions
    {
        public static string Get(string name)
        {
            var connection = ConnectionManager.Instance.Connection;
            return connection == null ? null : connection.WebServiceManager.KnowledgeVaultService.GetVaultOption(name);
        }

        public static bool GetBool(string name)
        {
            bool value;
            return bool.TryParse(Get(name), out value) && value;
        }

        public static void Set(string name, string value)
        {
            var connection = ConnectionManager.Instance.Connection;
            if (connection != null)
                connection.WebServiceManager.KnowledgeVaultService.SetVaultOption(name, value);
        }
    }
}
