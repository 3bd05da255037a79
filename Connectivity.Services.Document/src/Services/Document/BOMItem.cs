/*
 * Wraps a bill-of-materials component definition and one of its instances from the document
 * service proxy. Name and cross-reference reads and writes go to the definition, and quantity goes
 * to the instance.
 */
using docproxy = Connectivity.Proxies.Document.DocumentServiceProxy;

namespace Connectivity.Services.Document
{
    public class BOMItem
    {
        private docproxy.BOMComp m_serverComponentDefinition;

        public docproxy.BOMComp ServerComponentDefinition
        {
            get { return m_serverComponentDefinition; }
        }
        private docproxy.BOMInst m_serverInstance;

        public docproxy.BOMInst ServerInstance
        {
            get { return m_serverInstance; }
        }

        /// <summary>
        /// Either argument may be null at construction; only the Quantity getter checks for a
        /// missing instance.
        /// </summary>
        public BOMItem(docproxy.BOMComp comp, docproxy.BOMInst occ)
        {
            m_serverComponentDefinition = comp;
            m_serverInstance = occ;
        }

        /// <summary>
        /// Gets and sets the component name 
        /// </summary>
        public string Name
        {
            get { return m_serverComponentDefinition.Name; }
            set { m_serverComponentDefinition.Name = value; }
        }

        /// <summary>
        /// Gets and sets the component quantity
        /// </summary>
        public int Quantity
        {
            get
            {
                // Without an instance there is no quantity to read, so 0 is reported.
                if (m_serverInstance != null)
                    return m_serverInstance.Quant;
                return 0;
            }
            // Writes straight to the instance, which must be present.
            set { m_serverInstance.Quant = value; }
        }

        /// <summary>
        /// Gets and sets the cross reference ID
        /// </summary>
        public long XRefID
        {
            get { return m_serverComponentDefinition.XRefId; }
            set { m_serverComponentDefinition.XRefId = value; }
        }
    }
}
