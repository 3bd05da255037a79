/*
 * Wraps a Document Manager component of an assembly, forwards its state properties, and opens or
 * replaces the file it refers to. The wrapped object is assigned through the internal
 * SwDMComponent property after construction. The read properties use it directly, while
 * GetDocument and Replace check it for null first. GetDocument turns the opened file into a
 * Document bound to DocumentManager.Instance, and rejects and closes any file whose version is
 * below 4100. Failures are logged and reported through return values and the result argument
 * rather than thrown.
 */
using System;
using CaldeLio.SWDMProvider.Enums;
using CaldeLio.SWDMProvider.Helpers;

namespace CaldeLio.SWDMProvider
{
    public class Component
    {
        private static Logger myLogger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private SolidWorks.Interop.swdocumentmgr.SwDMComponent7 myComp;

        /// <summary>
        /// These getters dereference myComp without a check, so SwDMComponent must be set before
        /// they are read.
        /// </summary>
        public bool IsSuppressed => myComp.IsSuppressed();
        public DocumentType DocumentType => EnumToConverter<DocumentType>.Convert(myComp.DocumentType);

        public string Name => myComp.Name;
        public string NameWithIndex => myComp.Name2;
        public string PathName => myComp.PathName;
        public string ConfigurationName => myComp.ConfigurationName;
        public bool IsVirtual
        {
            get { return myComp.IsVirtual; }
            set
            {
                if (myComp == null)
                {
                    throw new NullReferenceException("Component.myComp == null ");
                }
                myComp.IsVirtual = value;
            }
        }

        /// <summary>
        /// Converted by a direct numeric cast, so ExcludeFromBOMResult values must match the
        /// underlying numbers.
        /// </summary>
        public ExcludeFromBOMResult ExcludeFromBOM => (ExcludeFromBOMResult) myComp.ExcludeFromBOM;


        internal SolidWorks.Interop.swdocumentmgr.SwDMComponent7 SwDMComponent
        {
            get
            {
                return myComp;
            }
            set
            {
                myComp = value;
            }
        }
        public Document GetDocument(bool allowReadOnly,
           ref SearchOption pSrcOption, ref DocumentOpenError result)
        {
            Document lResult = null;
            try
            {
                myLogger.Start("allowReadOnly=" + allowReadOnly);
                if (myComp == null) return lResult;

                SolidWorks.Interop.swdocumentmgr.SwDmDocumentOpenError lOpenError;

                // pSrcOption must not be null. If it is, the general handler below catches the
                // exception and returns null, and result keeps its incoming value.
                SolidWorks.Interop.swdocumentmgr.ISwDMDocument lSwDMDocument = myComp.GetDocument2(allowReadOnly,
                    pSrcOption.SWDMSearchOption, out lOpenError);

                // result is set before the null check, so a failed open still reports the Document
                // Manager error code.
                result = EnumToConverter<DocumentOpenError>.Convert(lOpenError);
                if (lSwDMDocument == null) return lResult;
                lResult = new Document(lSwDMDocument) {Application = DocumentManager.Instance,
                    DocumentType = EnumToConverter<DocumentType>.Convert(myComp.DocumentType)
                };
                // The Document wrapper already exists here, so the check can call GetVersion on
                // it. A version of 4000, for example, throws and reaches the
                // MissingMethodException handler, which closes the document.
                if (lResult.GetVersion() < 4100)
                {
                    // softwars version must be uploaded to greater then 4.1 SP 0 or empty and current disabled
                    throw new MissingMethodException("Actual version of document is " + lResult.GetVersion());
                }
                return lResult;

            }
            catch (MissingMethodException exception)
            {
                // The document is closed and null is returned to the caller, with a failed result.
                lResult.Close();
                myLogger.Error(exception);
                result = DocumentOpenError.Fail;
                return null;
            }
            catch (Exception exception)
            {
                myLogger.Error(exception);
                // An exception thrown after the Document was built returns that Document. An
                // exception thrown before it was built returns null.
                return lResult;
            }
            finally
            {
                myLogger.End("result=" + result);
            }
        }

        public bool Replace(string fileName, string configurationName, bool reattachMates)
        {
            var lResult = false;
            try
            {
                myLogger.Start("fileName=\"" + fileName + "\"ConfigurationName=\"" + configurationName + "\"ReattachMates=" + reattachMates);
                // Without a component the method returns false and never calls Replace.
                if (myComp != null)
                {
                    lResult = myComp.Replace(fileName, configurationName, reattachMates);
                }
            }
            catch (Exception exception)
            {
                myLogger.Error(exception);
            }
            finally
            {
                myLogger.End("Replace=" + lResult);
            }
            return lResult;
        }

    }
}
