using System;
namespace CaldeLio.SWDMProvider
{
    /// <summary>
    /// Properties read through the wrapped view on each call rather than caching values.
    /// </summary>
    public class View
    {
        /// <summary>
        /// View name
        /// </summary>
        public string Name { get { return myView.Name; } }
        /// <summary>
        /// Name of document to which view is related
        /// </summary>
        public string ReferencedDocument { get { return myView.ReferencedDocument; } }
        /// <summary>
        /// Name of configuration to which view is related
        /// </summary>
        public string ReferencedConfiguration { get { return myView.ReferencedConfiguration; } }


        private SolidWorks.Interop.swdocumentmgr.ISwDMView myView;

        /// <summary>
        /// Internal, so only this assembly can wrap a Document Manager view.
        /// </summary>
        internal View(SolidWorks.Interop.swdocumentmgr.ISwDMView view)
        {
            Init(view);
        }


        #region Initialization
        /// <summary>
        /// Initialize view base on SolidWorks view
        /// </summary>
        private void Init(SolidWorks.Interop.swdocumentmgr.ISwDMView view)
        {
            // Refusing null here means myView is never null after construction, so the property
            // getters can dereference it without checks.
            if (view == null)
            {
                throw new ArgumentNullException("view", "Incorrect constructor call.");
            }
            myView = view;
        }
        #endregion
        

        private static Logger myLogger = LogManager.GetLogger((System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType));
    }
}
