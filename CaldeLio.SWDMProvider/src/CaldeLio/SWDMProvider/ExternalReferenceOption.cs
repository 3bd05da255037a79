/*
 * Wraps a Document Manager external-reference option object, which
 * Application.GetExternalReferenceOptionObject supplies through the internal
 * SwDMExternalReferenceOption property. Most members forward to that object after CheckAccess
 * confirms it is set, and throw NullReferenceException otherwise. The SearchOption property keeps
 * a wrapper field in step with the underlying search option in both directions.
 */
using System;
using CaldeLio.SWDMProvider.Enums;
using CaldeLio.SWDMProvider.Helpers;

namespace CaldeLio.SWDMProvider
{
    public class ExternalReferenceOption
    {
        private static Logger myLogger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private SearchOption mySearchOption;
        internal SolidWorks.Interop.swdocumentmgr.SwDMExternalReferenceOption2 SwDMExternalReferenceOption { get; set; }
        public SearchOption SearchOption
        {
            get
            {
                // The wrapper is built on first read. If the underlying object has no search
                // option, null is returned and the next read checks again.
                if (mySearchOption == null)
                {
                    // if the object is not created yet
                    if (SwDMExternalReferenceOption.SearchOption != null)
                    {
                        mySearchOption = new SearchOption();
                        mySearchOption.SWDMSearchOption = SwDMExternalReferenceOption.SearchOption;
                    }
                }
                return mySearchOption;
            }
            set 
            {
                // Assigning the same wrapper again does nothing. Null clears both the wrapper and
                // the underlying option. Any other value is stored, and its underlying search
                // option is pushed to the wrapped object.
                if (value != mySearchOption)
                {
                    if (value == null)
                    {
                        mySearchOption = null;
                        SwDMExternalReferenceOption.SearchOption = null;
                    }
                    else
                    {
                        mySearchOption = value;
                        SwDMExternalReferenceOption.SearchOption = mySearchOption.SWDMSearchOption;
                    }
                }
            }
        }

        public bool NeedSuppress
        {
            get 
            {
                CheckAccess();
                return SwDMExternalReferenceOption.NeedSuppress; 
            }
            set 
            {
                CheckAccess();
                SwDMExternalReferenceOption.NeedSuppress = value; 
            }
        }
        public string Configuration
        {
            get
            {
                CheckAccess();
                return SwDMExternalReferenceOption.Configuration;
            }
            set
            {
                CheckAccess();
                SwDMExternalReferenceOption.Configuration = value;
            }
        }
        public string[] ExternalReferences
        {
            get
            {
                CheckAccess();
                // as gives null rather than throwing when the underlying value is not a string
                // array.
                return SwDMExternalReferenceOption.ExternalReferences as string[];
            }
        }
        public string[] ReferencedConfigurations
        {
            get
            {
                CheckAccess();
                return SwDMExternalReferenceOption.ReferencedConfigurations as string[];
            }
        }
        public ReferenceStatus BrokenStatus
        {
            get
            {
                CheckAccess();
                // Cast through int, so ReferenceStatus values must match the underlying numbers.
                return (ReferenceStatus)(int)SwDMExternalReferenceOption.BrokenStatus;
            }
        }
        public int[] IDs
        {
            get 
            {
                CheckAccess();
                return SwDMExternalReferenceOption.IDs as int[]; 
            }
        }
        public bool ReferencedFeatures(out string[] featureNames, out string[] featureTypes)
        {
            if (SwDMExternalReferenceOption == null)
            {
                throw new NullReferenceException("SwDMExternalReferenceOption");
            }
            Object fNames;
            Object fTypes;
            bool lResult = SwDMExternalReferenceOption.ReferencedFeatures(out fNames, out fTypes);

            // These direct casts throw InvalidCastException if the outputs are not string arrays.
            // Null outputs pass through as null.
            featureNames = (string[])fNames;
            featureTypes = (string[])fTypes;

            return lResult;
        }

        private void CheckAccess()
        {
            if (SwDMExternalReferenceOption == null)
            {
                throw new NullReferenceException("SwDMExternalReferenceOption");
            }
	    }

    }
}
