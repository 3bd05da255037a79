/*
 * Wraps a Document Manager application object and hands out a version value, an external-reference
 * option object and a search option object. Every method brackets its work with logger Start and
 * End calls. Any exception is caught and logged, and the method returns a fallback instead of
 * throwing: Unknown for the version, null for the option objects. The search option wrapper is
 * kept in a field and reused across calls, and its underlying object is replaced on each call.
 */
using System;
using System.Reflection;
using Microsoft.VisualBasic;
using CaldeLio.SWDMProvider.Enums;
using CaldeLio.SWDMProvider.Helpers;

namespace CaldeLio.SWDMProvider
{
    public class Application
    {
        /// <summary>
        /// One logger per class, named after the declaring type, which reflection finds when the
        /// type is initialized.
        /// </summary>
        private static Logger myLogger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private SolidWorks.Interop.swdocumentmgr.SwDMApplication4 myApp;
        private SearchOption myWrappedSearchOption;

        /// <summary>
        /// Only code in this assembly can create the wrapper. swApp may be null, and every method
        /// checks for that.
        /// </summary>
        internal Application(SolidWorks.Interop.swdocumentmgr.SwDMApplication4 swApp)
        {
            myApp = swApp;
        }

        public SolidWorksVersion GetLatestSupportedFileVersion()
        {
            // returns szMajorVersion in extended format
            SolidWorksVersion lVersion = SolidWorksVersion.Unknown;
            try
            {
                myLogger.Start();
                // A missing application object gives Unknown. The finally block still writes the
                // End line.
                if (myApp == null) return lVersion;
                lVersion = Utilities.GetVersion(myApp.GetLatestSupportedFileVersion());
            }
            catch (Exception exception)
            {
                lVersion = SolidWorksVersion.Unknown;
                myLogger.Error(exception);
            }
            finally
            {
                myLogger.End("Version=" + lVersion);
            }
            return lVersion;
        }

        public ExternalReferenceOption GetExternalReferenceOptionObject()
        {
            try
            {
                myLogger.Start();
                if (myApp == null)
                {
                    // Thrown inside the try, so the catch below turns a missing application object
                    // into a null return instead of an exception for the caller.
                    throw new NullReferenceException("Application");
                }
                var lSwDMExternalReferenceOption = myApp.GetExternalReferenceOptionObject2();

                return new ExternalReferenceOption
                {
                    SwDMExternalReferenceOption = lSwDMExternalReferenceOption
                };
            }
            catch (Exception exception)
            {
                myLogger.Error(exception);
                return null;
            }
            finally
            {
                myLogger.End();
            }

        }
        public SearchOption GetSearchOption()
        {
            try
            {
                myLogger.Start();
                if (myApp != null)
                {
                    // The wrapper is created once and then reused, with its underlying option
                    // replaced on each call. If the application returns no option, the cached
                    // wrapper is dropped, so this call returns null and the next call builds a new
                    // one. If myApp is null, the method returns the previously cached wrapper, or
                    // null, unchanged.
                    if (myWrappedSearchOption == null)
                    {
                        myWrappedSearchOption = new SearchOption();
                    }
                    myWrappedSearchOption.SWDMSearchOption = myApp.GetSearchOptionObject();
                    if (myWrappedSearchOption.SWDMSearchOption == null)
                    {
                        myWrappedSearchOption = null;
                    }
                }
            }
            catch (Exception exception)
            {
                myLogger.Error(exception);
            }
            finally
            {
                myLogger.End("GetSearchOptionObject=[" + ((myWrappedSearchOption == null) == true ? "Nothing" : "SwDMSearchOption") + "]");
            }

            return myWrappedSearchOption;
        }
    }
}
