// Stand-in for the publish-option managers of the document client library
// (Connectivity.ClientShared.Doc.API.BASE): the real ones read the output options that the
// administrator saved on the server for each CAD host; here each manager holds the plain defaults
// (output attached to its source, checked in beside it, no publish folder).
using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Connectivity.ClientShared.Doc.API.BASE
{
    public enum OptionCategory
    {
        PublishProjectFiles,
        Drawings,
        DrawingsAndPart,
        DXF,
        AUTOCAD,
        AUTODESK_INVENTOR,
        Provider
    }

    /// <summary>The options of one category, by name.</summary>
    public class BasePublishOption
    {
        public BasePublishOption()
        {
            NameValueMap = new Dictionary<string, object>
            {
                { "As_Attachment", true },
                { "Upload_To_Source_FileLoc", true },
                { "Upload_Vault_Path", "$" },
                { "Sync_LCState_And_Revision_As_Source", false },
                { "Publish_Folder_Location", "" },
                { "Publish_Folder_Structure", false }
            };
        }

        public Dictionary<string, object> NameValueMap { get; private set; }
    }

    public class PublishOptions
    {
        private readonly Dictionary<OptionCategory, BasePublishOption> m_options = new Dictionary<OptionCategory, BasePublishOption>();

        public BasePublishOption OptionByCategory(OptionCategory category)
        {
            BasePublishOption option;
            if (!m_options.TryGetValue(category, out option))
            {
                option = new BasePublishOption();
                m_options.Add(category, option);
            }
            return option;
        }
    }

    public abstract class BaseOptionsManager
    {
        public PublishOptions PublishOptions { get; private set; }

        /// <summary>Forgets the options read before (the stand-in reads none from the server).</summary>
        public void Reset(Connection connection, bool keepOptions)
        {
            if (!keepOptions)
                PublishOptions = null;
        }

        public void RetrieveOptions()
        {
            if (PublishOptions == null)
                PublishOptions = new PublishOptions();
        }
    }
}
