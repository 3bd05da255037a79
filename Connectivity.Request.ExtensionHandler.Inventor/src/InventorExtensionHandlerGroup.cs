/*
 * Reports whether Inventor-based extension handlers can run by probing once for a registered
 * Inventor COM server, and otherwise for an Apprentice instance that can be created. The results
 * are cached in static nullable flags, so every instance shares them and only the first query pays
 * for the probe. IsGroupAvailable ignores the handler type and returns the Apprentice result,
 * which is true whenever the full application is registered.
 */
using Connectivity.Request.Document.Internal.ExtensionHandlers;
using Connectivity.Request.Runtime;
using Connectivity.Request.Util;
using Apprentice = Connectivity.Request.Util.Apprentice;
using System;

namespace Connectivity.Request.ExtensionHandler.Inventor.Internal
{
    public class InventorExtensionHandlerGroup : IExtensionHandlerGroup
    {
        private bool InventorAvailable
        {
            get
            {
                if (m_apprenticeAvailable == null)
                {
                    m_inventorAvailable = false;
                    if (IsComServerRegistered("Inventor.Application"))
                        m_inventorAvailable = true;
                }

                return (bool)m_inventorAvailable;
            }
        }

        private bool ApprenticeAvailable
        {
            get 
            {
                // Null means the Apprentice check has not been run yet. Once the flag is set, the
                // cached value is returned without creating another Apprentice.
                if(m_apprenticeAvailable == null )
                {
                    // A registered full application counts as Apprentice being available, and the
                    // instance probe is skipped.
                    if (InventorAvailable)
                        m_apprenticeAvailable = true;
                    else
                    {
                        try
                        {
                            // Constructing an Apprentice and reading its version is the probe. Any
                            // exception, whether from construction or from the read, marks
                            // Apprentice unavailable, and the using block disposes the instance.
                            using (Apprentice.Apprentice newApprentice = new Apprentice.Apprentice())
                            {
                                long a = newApprentice.InventorVersion;
                                m_apprenticeAvailable = true;
                            }
                        }
                        catch
                        {
                            m_apprenticeAvailable = false;
                        }
                    }
                }

                return (bool)m_apprenticeAvailable;
            }
        }

        #region IExtensionHandlerGroup Members
        /// <summary>
        /// The handler type is not consulted, so the answer is the same for every handler in this
        /// group.
        /// </summary>
        bool Connectivity.Request.Document.Internal.ExtensionHandlers.IExtensionHandlerGroup.IsGroupAvailable(Type extHandlerType)
        {
            return ApprenticeAvailable;
        }
        #endregion

        /// <summary> Whether a COM server of the ProgID is registered; Mono has no COM activation, so none is there. </summary>
        private static bool IsComServerRegistered(string progId)
        {
            try
            {
                // For an unregistered ProgID this overload returns null instead of throwing. That
                // leaves only the not-implemented case for the catch.
                return Type.GetTypeFromProgID(progId) != null;
            }
            catch (NotImplementedException)
            {
                return false;
            }
        }

        /// <summary>
        /// These flags are static, so the probe results persist for the process and are shared by
        /// all instances.
        /// </summary>
        private static Boolean? m_apprenticeAvailable;
        private static Boolean? m_inventorAvailable;
    }
}
