// Stand-in for the document server's vault options: named strings shared by every user of the
// vault, kept in the data folder beside the store (vaultoptions.xml), under the store's lock.
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Autodesk.Connectivity.WebServices.Store;

namespace Autodesk.Connectivity.WebServices
{
    public partial class KnowledgeVaultService
    {
        private const string OptionsFileName = "vaultoptions.xml";

        /// <summary>The option's value; null when it was never set.</summary>
        public string GetVaultOption(string name)
        {
            return Read((d, u) =>
            {
                string value;
                return LoadOptions().TryGetValue(name, out value) ? value : null;
            });
        }

        public void SetVaultOption(string name, string value)
        {
            Write((d, u) =>
            {
                Dictionary<string, string> options = LoadOptions();
                if (value == null)
                    options.Remove(name);
                else
                    options[name] = value;
                SaveOptions(options);
            });
        }

        internal static Dictionary<string, string> LoadOptions()
        {
            Dictionary<string, string> options = new Dictionary<string, string>();
            string path = Path.Combine(DocumentStore.DataFolder, OptionsFileName);
            if (!System.IO.File.Exists(path))
                return options;
            XmlDocument document = new XmlDocument();
            document.Load(path);
            foreach (XmlElement option in document.DocumentElement.ChildNodes)
                options[option.GetAttribute("Name")] = option.InnerText;
            return options;
        }

        private static void SaveOptions(Dictionary<string, string> options)
        {
            XmlDocument document = new XmlDocument();
            XmlElement root = document.CreateElement("VaultOptions");
            document.AppendChild(root);
            foreach (KeyValuePair<string, string> option in options)
            {
                XmlElement element = document.CreateElement("Option");
                element.SetAttribute("Name", option.Key);
                element.InnerText = option.Value;
                root.AppendChild(element);
            }
            document.Save(Path.Combine(DocumentStore.DataFolder, OptionsFileName));
        }
    }

    public partial class DocumentService
    {
        public const string UniqueFileNameOption = "UniqueFileNameRequired";

        /// <summary>Whether file names must be unique in the whole vault (a vault option, off by default).</summary>
        public bool GetUniqueFileNameRequired()
        {
            return Read((d, u) =>
            {
                string value;
                return KnowledgeVaultService.LoadOptions().TryGetValue(UniqueFileNameOption, out value) && value == "true";
            });
        }

        /// <summary>The links of the file version to its parents, its children or both, as the document service keeps them.</summary>
        public FileAssoc[] GetFileAssociationsById(long fileId, AssociationRelationEnum relation, bool recurse, bool includeHidden)
        {
            return Read((d, u) => DocumentService.Linked(d, DocumentService.FileOf(d, fileId),
                (relation & AssociationRelationEnum.Parents) != 0 ? FileAssociationTypeEnum.All : FileAssociationTypeEnum.None, recurse,
                (relation & AssociationRelationEnum.Children) != 0 ? FileAssociationTypeEnum.All : FileAssociationTypeEnum.None, recurse, false).ToArray());
        }
    }
}
