/*
 * Finds a print handler for a file by asking the explorer's extension handler manager for the
 * "document.batchplot" command handler registered for the file's print class. It keeps the last
 * handler it returned. GetPrintHandler reuses that cached handler while files resolve to the same
 * handler type, and disposes and replaces it otherwise. A file's class is "printto" for PDFs; for
 * other files it comes from the shell verbs reported for the file.
 */
using System;

using Connectivity.Common.BatchPlot;

using Autodesk.Connectivity.WebServices;

using Connectivity.Explorer.Framework;


namespace Connectivity.Explorer.BatchPlot
{
    public class ExtensiblePrintHandlerMgr : IPrintHandlerMgr, IDisposable
    {
        //handler mgr
        private ExtHandlerMgr m_extHandlerMgr;

        private IPrintHandler m_cachedPrintHandler = null;

        public ExtensiblePrintHandlerMgr()
        {
            m_extHandlerMgr = ExplorerApp.Instance.ExtHandlerManager;
        }

        #region IPrintHandlerMgr Members

        public IPrintHandler GetPrintHandler(string fileName)
        {
            IPrintHandler newHandler = CreateInstance(fileName);

            // A null result, or a type different from the cached one, disposes the old handler and
            // caches the new one, so a null also clears the cache. When the types match, the
            // cached instance is returned instead of the newly created one.
            if (null == newHandler || null == m_cachedPrintHandler || m_cachedPrintHandler.GetType() != newHandler.GetType())
            {
                Dispose();

                m_cachedPrintHandler = newHandler;
            }

            return m_cachedPrintHandler;
        }

        #endregion

        public IPrintHandler GetDefaultPrintHandler()
        {
            return new DefaultPrintHandler();
        }

        public IPrintHandler CreateInstance(string fileName)
        {
            IPrintHandler printHandler = null;
            try
            {
                string fileClass = GetFileClass(fileName);
                //Invoke batchplot command handler
                object[] handlers = (object[])m_extHandlerMgr.GetCommandHandler("document.batchplot", fileName, fileClass);
                // Only the first handler is used. A failure here, such as a missing or non-array
                // result, is caught and leaves the result null.
                printHandler = handlers[0] as IPrintHandler;
            }
            catch (Exception e)
            {

            }


            return printHandler;
        }

        public void Dispose()
        {
            UIUtil.DisposePrinterHandler(m_cachedPrintHandler);
            m_cachedPrintHandler = null;
        }

        private string GetFileClass(string fileName)
        {
            if (fileName.EndsWith(".pdf", StringComparison.InvariantCultureIgnoreCase))
            {
                return "printto";
            }
            else
            {
                using (System.Diagnostics.Process p = new System.Diagnostics.Process())
                {
                    p.StartInfo.FileName = fileName;
                    p.StartInfo.CreateNoWindow = true;
                    p.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;

                    bool hasPrintVerb = false;
                    bool hasPrintToVerb = false;

                    // The verbs come from the shell registration for the file's type. "printto"
                    // wins over "print", and null is returned when neither is present.
                    foreach (string verb in p.StartInfo.Verbs)
                    {
                        if (String.Compare(verb, "print", true) == 0)
                        {
                            hasPrintVerb = true;
                        }

                        if (String.Compare(verb, "printto", true) == 0)
                        {
                            hasPrintToVerb = true;
                        }
                    }

                    if (hasPrintToVerb)
                    {
                        return "printto";
                    }

                    if (hasPrintVerb)
                    {
                        return "print";
                    }
                }
                return null;
            }
        }
    }
}
