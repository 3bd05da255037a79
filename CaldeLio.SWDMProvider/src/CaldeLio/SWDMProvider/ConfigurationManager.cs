/*
 * Wraps a Document Manager configuration manager and reads configuration data for one document.
 * The caller sets Application, Document and the internal SwDMConfigurationMgr.
 * GetConfigurationByName passes Application and Document on to each Configuration it creates, so
 * those two should be set before that call. Each method logs Start and End, logs and swallows any
 * exception, and returns null or an empty string on failure.
 */
using System;
using System.Reflection;
using Microsoft.VisualBasic;
using CaldeLio.SWDMProvider.Enums;


namespace CaldeLio.SWDMProvider
{
    public class ConfigurationManager
    {
        private static Logger myLogger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private Application myApp;
        public Application Application 
        {
            get { return myApp; }
            set { myApp = value; }
        }
        private Document myDoc;
        public Document Document
        {
            get { return myDoc; }
            set { myDoc = value; }
        }

        private SolidWorks.Interop.swdocumentmgr.SwDMConfigurationMgr myMgr;
        internal SolidWorks.Interop.swdocumentmgr.SwDMConfigurationMgr SwDMConfigurationMgr
        {
            get
            {
                return myMgr;
            }
            set
            {
                myMgr = value;
            }
        }

        public Configuration GetConfigurationByName(string configurationName)
        {
            Configuration lWrapedResult = null;
            Configuration lResult = null;
            try
            {
                myLogger.Start();
                // Only the application is checked here. A null manager raises an exception on the
                // next line, and the catch turns it into a null result.
                if (myApp == null)
                {
                    return lWrapedResult;
                }
                lResult = new Configuration { Application = myApp, Document = myDoc, SwDMConfiguration = myMgr.GetConfigurationByName(configurationName) };
                // A name with no matching configuration gives an underlying null. The wrapper is
                // then discarded, so callers get null instead of an empty Configuration.
                if ((lResult.SwDMConfiguration == null))
                {
                    lResult = null;
                }
                // lWrapedResult is assigned only on this success path, so both the early return
                // and any exception yield null.
                lWrapedResult = lResult;
            }
            catch (Exception exception)
            {
                myLogger.Error(exception);
                lResult = null;
            }
            finally
            {
                myLogger.End("ConfigurationByName=[" + ((lWrapedResult == null) == true ? "Nothing" : "SwDMConfiguration") + "]");
            }
            return lWrapedResult;
        }

        public string[] GetConfigurationNames()
        {
            string[] lResult = null;
            int lLowerBound = 0;
            int lUpperBound = 0;
            try
            {
                myLogger.Start();

                if (myMgr != null)
                {
                    // The cast throws if the manager returns anything other than a string array.
                    // The catch below logs it, and the method returns null.
                    lResult = (string[])myMgr.GetConfigurationNames();
                }

                if (((lResult != null) && lResult.GetType().IsArray))
                {
                    // The bounds are used only in the End log line. Three names, for example, are
                    // logged as Array(0 To 2).
                    lLowerBound = lResult.GetLowerBound(0);
                    lUpperBound = lResult.GetUpperBound(0);
                }
            }
            catch (Exception exception)
            {
                myLogger.Error(exception);
            }
            finally
            {
                if (lResult != null)
                {
                    myLogger.End("ConfigurationNames=[Variant/" + 
                        ((lResult.GetType().IsArray) == true
                            ? "Array(" + lLowerBound.ToString() + " To " + lUpperBound.ToString() + ")"
                            : Information.TypeName(lResult)) + "]");
                }
                else
                {
                    myLogger.End();
                }
            }
            return lResult;
        }

        public string GetActiveConfigurationName()
        {
            // Starts empty, so a missing manager or a failed call returns an empty string rather
            // than null.
            string lResult = "";

            try
            {
                myLogger.Start();
                if (myMgr != null)
                {
                    lResult = myMgr.GetActiveConfigurationName();
                }
            }
            catch (Exception exception)
            {
                myLogger.Error(exception);
            }
            finally
            {
                myLogger.End("ActiveConfigurationName=\"" + lResult + "\"");
            }
            return lResult;

        }

    }

}
