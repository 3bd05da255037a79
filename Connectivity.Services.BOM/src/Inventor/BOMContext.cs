using System;
using System.Collections.Generic;

namespace Connectivity.Services.BOM.Inventor
{
    /// <summary>
    /// Maps embedded, associatively imported documents to their foreign source file names for one
    /// assembly tree.
    /// </summary>
    public class BOMContext
    {
        /// @brief Indexer for document names (accept unwrapper Document)
        public string this[object unwparredDocumentoc]
        {
            get
            {
                string pFileName;
                // Returns null when the document is not recorded; entries are keyed by object
                // reference equality of the unwrapped document.
                m_AssociativeNames.TryGetValue(unwparredDocumentoc, out pFileName);
                return pFileName;
            }
        }
        /// @brief Indexer for document names (accept doc filename)
        public string this[string docFileName]
        {
            get
            {
                string pFileName;
                m_ForeignNames.TryGetValue(docFileName, out pFileName);
                return pFileName;
            }
        }
        /// @brief Indexer for document names (accept wrapper doc)
        public string this[IInventorBOMDocument doc]
        {
            get { return this[doc.UnwrappedDocument]; }
        }

        Dictionary<object, string> m_AssociativeNames = new Dictionary<object, string>();
        /// <summary>
        /// Foreign names are looked up ignoring case.
        /// </summary>
        Dictionary<string, string> m_ForeignNames = new Dictionary<string, string>(
            StringComparer.OrdinalIgnoreCase);

        /// @brief Used in INVENTOR BOM Import to handle External shapes
        IInventorBOMDocument m_parentDoc;

        /// @brief Constructor
        public BOMContext(
            global::Inventor.AssemblyComponentDefinition pCompDef,
            IInventorBOMDocument parentDoc)
        {
            m_parentDoc = parentDoc;

            Populate(pCompDef);
        }

        /// @brief Helper function to build the Context
        private void Populate(global::Inventor.AssemblyComponentDefinition pCompDef)
        {
            foreach (global::Inventor.ComponentOccurrence pOccurrence in pCompDef.Occurrences)
            {
                if (false == pOccurrence.IsAssociativelyImported)
                {
                    continue;
                }

                // Document entry
                object objectWrappedDoc = pOccurrence.ReferencedDocumentDescriptor.ReferencedDocument;
                IInventorBOMDocument doc = m_parentDoc.WrapChildDocument(objectWrappedDoc);
                if (doc.IsEmbeddedDocument == false)
                {
                    // The first non-embedded imported occurrence ends the walk of this whole
                    // level, not just this occurrence.
                    return;
                }

                string InventorFullFilename = doc.FullFileName.ToLower();
                string associativeForeignFilename = pOccurrence.AssociativeForeignFilename.ToLower();

                // When no foreign file name is given, the Inventor file name is used, so lookups
                // still return a value.
                if (string.IsNullOrEmpty(associativeForeignFilename))
                {
                    associativeForeignFilename = InventorFullFilename;
                }

                m_ForeignNames[InventorFullFilename] = associativeForeignFilename;
                m_AssociativeNames[objectWrappedDoc] = associativeForeignFilename;

                // Use Definition property instead of Subject property
                // because it may not be initialized properly and return unexpected
                // type object, e.g. Steel specific SubjectOfItem object
                global::Inventor.AssemblyComponentDefinition pSubCompDef =
                    pOccurrence.Definition as global::Inventor.AssemblyComponentDefinition;
                if (pSubCompDef != null)
                {
                    // Recurses into imported sub-assemblies so that nested embedded documents are
                    // mapped too.
                    Populate(pSubCompDef);
                }
            }
        }
    }
}
