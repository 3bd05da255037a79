using Connectivity.Explorer.Document;
using Connectivity.Explorer.Foundation;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Base;

namespace Connectivity.Explorer.DocumentPS
{
    /// <summary>
    /// Revision selection drop down control - allows to choose required revisions from certain predefined files
    /// </summary>
    public class RevisionSelectionDropDownControl : GridDropDownControl<RevisionSelectionDropDownControl.IDataRow>
    {
        #region IDataRow interface

        //-------------------------------------------------------------------
        /// <summary>
        /// Defines basic properties of a revision selection control data row 
        /// </summary>
        public interface IDataRow
        {
            /// <summary>
            /// Bound to the "Revision" grid column by name; renaming this property breaks the
            /// caption lookup in OnPopupShown.
            /// </summary>
            string Revision { get; }
            /// <summary>
            /// Bound to the "LifeCycleState" grid column by name, with the same rename constraint
            /// as Revision.
            /// </summary>
            string LifeCycleState { get; }
        }

        #endregion

        #region Implementation

        private bool m_isFirstTimeShow = true;

        //-------------------------------------------------------------------
        /// <summary>
        /// Constructor
        /// </summary>
        public RevisionSelectionDropDownControl()
        {
        }

        //-------------------------------------------------------------------
        /// <summary>
        /// Lookup is popped up
        /// </summary>
        protected override void OnPopupShown()
        {
            // Captions only need setting once per control instance, so later popups skip the
            // lookups and keep whatever captions are already set.
            if (m_isFirstTimeShow)
            {
                // Columns title should be set here as this statement cannot be executed in the 
                // designer code. 
                Properties.View.Columns["Revision"].Caption = Resource.RevisionColumnName;
                Properties.View.Columns["LifeCycleState"].Caption = Resource.LifecycleStateColumnName;

                // reset the flag
                m_isFirstTimeShow = false;
            }

            // Captions are set before the base call so the popup shows the translated titles on
            // its first display.
            base.OnPopupShown();
        }

        //-------------------------------------------------------------------
        /// <summary>
        /// Defines file versions' required information as data row
        /// </summary>
        public class FileVersionsDataRow : IDataRow
        {
            //-------------------------------------------------------------------
            /// <summary>
            /// Constructor
            /// </summary>
            public FileVersionsDataRow(Connectivity.Services.Document.FileVersion fv)
            {
                // The version object is held rather than copied, and every property reads through
                // it on each call, so a null argument fails on first access rather than here.
                m_fv = fv;
            }

            #region Accessor

            /// <summary>
            /// Protected so derived rows can read fields beyond revision and state, such as the
            /// version number used by SpecialVersionFileVersionsDataRow.
            /// </summary>
            protected Connectivity.Services.Document.FileVersion m_fv;

            /// <summary>
            /// Converts to string
            /// </summary>
            /// <returns></returns>
            public override string ToString()
            {
                // The format pads an empty string to width 10, so ten spaces always separate
                // revision and state; "A" and "Released" give "A" + 10 spaces + "Released". Null
                // values format as empty text.
                return string.Format("{0}{1,10}{2}", Revision, string.Empty, LifeCycleState);
            }

            /// <summary>
            /// Gets FileVersion object
            /// </summary>
            public Connectivity.Services.Document.FileVersion FileVersion
            {
                get { return m_fv; }
            }

            /// <summary>
            /// Gets revision
            /// </summary>
            /// <returns></returns>
            public string Revision
            {
                get
                {
                    // A null revision has no usable label, so the resource text is shown instead;
                    // this keeps the Revision column from rendering blank for files never revised.
                    if (!m_fv.RevisionInfo.IsNullRevision)
                        return m_fv.RevisionInfo.RevisionLabel;
                    else
                        return Resource.NullRevisionLabel;
                }
            }

            /// <summary>
            /// Gets state name
            /// </summary>
            /// <returns></returns>
            public string LifeCycleState
            {
                // Reads through LifecycleInfo on each access, so the state shown follows the
                // current content of the held version object.
                get { return m_fv.LifecycleInfo.StateName; }
            }

            #endregion
        }

        //-------------------------------------------------------------------
        /// <summary>
        /// Defines file versions' required information (short version: rev, lifecycle details only) as data row
        /// </summary>
        public class ShortFileVersionsDataRow : FileVersionsDataRow
        {
            //-------------------------------------------------------------------
            /// <summary>
            /// Constructor
            /// </summary>
            public ShortFileVersionsDataRow(Connectivity.Services.Document.FileVersion fv)
                : base(fv)
            {
            }

            #region Accessor

            //-------------------------------------------------------------------
            /// <summary>
            /// Converts to string
            /// </summary>
            /// <returns></returns>
            public override string ToString()
            {
                // Produces the same text as the base class; the override keeps this row type's
                // display independent of later changes to FileVersionsDataRow.
                return string.Format("{0}{1,10}{2}", Revision, string.Empty, LifeCycleState);
            }

            #endregion
        }

        //-------------------------------------------------------------------
        /// <summary>
        /// Defines files verison's required information as data row (special version: add version number after revision label)
        /// </summary>
        public class SpecialVersionFileVersionsDataRow : FileVersionsDataRow
        {
            //-------------------------------------------------------------------
            /// <summary>
            /// Constructor
            /// </summary>
            public SpecialVersionFileVersionsDataRow(Connectivity.Services.Document.FileVersion fv)
                : base(fv)
            {
            }

            #region Accessor

            //-------------------------------------------------------------------
            /// <summary>
            /// Converts to string
            /// </summary>
            /// <returns></returns>
            public override string ToString()
            {
                // The version number goes in parentheses right after the revision label, before
                // the ten-space gap; revision "B", version 7, state "Work in Progress" gives "B
                // (7)" + 10 spaces + "Work in Progress".
                return string.Format("{0} ({1}){2,10}{3}", Revision, m_fv.VersionNumber, string.Empty, LifeCycleState);
            }

            #endregion
        }

        //-------------------------------------------------------------------
        /// <summary>
        /// Defines file versions' minimum required information as data row
        /// </summary>
        public class GenericDataRow : IDataRow
        {
            //-------------------------------------------------------------------
            /// <summary>
            /// Constructor (client specified version)
            /// </summary>
            /// <param name="revision">File revision</param>
            /// <param name="lifeCycleState">File lifecycle state</param>
            public GenericDataRow(string revision, string lifeCycleState)
            {
                // Values are stored as given, including null or empty, and are shown unchanged in
                // both the grid and ToString.
                m_revision = revision;
                m_lifeCycleState = lifeCycleState;
            }

            #region Accessor

            private string m_revision;
            private string m_lifeCycleState;

            /// <summary>
            /// Converts to string
            /// </summary>
            /// <returns></returns>
            public override string ToString()
            {
                return string.Format("{0}{1,10}{2}", Revision, string.Empty, LifeCycleState);
            }

            /// <summary>
            /// Gets revision
            /// </summary>
            /// <returns></returns>
            public string Revision
            {
                get { return m_revision; }
            }

            /// <summary>
            /// Gets state name
            /// </summary>
            /// <returns></returns>
            public string LifeCycleState
            {
                get { return m_lifeCycleState; }
            }

            #endregion
        }

        //-------------------------------------------------------------------
        /// <summary>
        /// Defines file versions' minimum required information as data row (short version: rev, lifecycle details only)
        /// </summary>
        public class ShortGenericDataRow : GenericDataRow
        {
            //-------------------------------------------------------------------
            /// <summary>
            /// Constructor (client specified version)
            /// </summary>
            /// <param name="revision">File revision</param>
            /// <param name="lifeCycleState">File lifecycle state</param>
            public ShortGenericDataRow(string revision, string lifeCycleState)
                : base(revision, lifeCycleState)
            {
            }

            #region Accessor

            //-------------------------------------------------------------------
            /// <summary>
            /// Converts to string
            /// </summary>
            /// <returns></returns>
            public override string ToString()
            {
                // Same layout as GenericDataRow: revision, ten spaces, then lifecycle state.
                return string.Format("{0}{1,10}{2}", Revision, string.Empty, LifeCycleState);
            }

            #endregion
        }

        #endregion
    }
}
