/*
 * Wraps a Document Manager search option object, which is null until GetByDocumentManager or the
 * internal setter supplies one. The filters property and both path methods pass straight through
 * to it. Each of them throws NullReferenceException while no object is held, so
 * GetByDocumentManager must run first.
 */
using System;
using System.Reflection;

namespace CaldeLio.SWDMProvider
{
    public class SearchOption
    {
        static Logger myLogger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        SolidWorks.Interop.swdocumentmgr.SwDMSearchOption myOpt;
        internal SolidWorks.Interop.swdocumentmgr.SwDMSearchOption SWDMSearchOption
        {
            get { return myOpt; }
            set { myOpt = value; }
        }

        public int SearchFilters 
        {
            get
            {
                if (myOpt == null)
                {
                    throw new System.NullReferenceException("SearchOption.myOpt == null ");
                }
                return myOpt.SearchFilters;
            }
            set
            {
                if (myOpt == null)
                {
                    throw new System.NullReferenceException("SearchOption.myOpt == null ");
                }
                myOpt.SearchFilters = value;
            }
        }

        public void ClearAllSearchPaths()
        {
            if (myOpt == null)
            {
                throw new System.NullReferenceException("SearchOption.myOpt == null ");
            }
            myOpt.ClearAllSearchPaths();
        }

        public void AddSearchPath(string newPath)
        {
            if (myOpt == null)
            {
                throw new System.NullReferenceException("SearchOption.myOpt == null ");
            }
            myOpt.AddSearchPath(newPath);
        }

        /// <summary>
        /// Fetches a new option object from the shared DocumentManager instance and replaces any
        /// held one, so path changes made earlier through this wrapper stay on the old object.
        /// </summary>
        public void GetByDocumentManager()
        {
            myOpt = DocumentManager.SWInstance.GetSearchOptionObject();
        }
    }
}
