/*
 * Supplies shared helpers for Explorer commands that run change order activities. A command finds
 * its change order through SelectedCO, either from an open detail form or from a single selected
 * explorer object. EnableActivity and ActivityId check that the order offers an activity of a
 * given name. CheckAuthentication reads an app setting before it shows an approval dialog. After
 * the server call, UpdateCO pushes the new order back into an open detail form,
 * CancelBegunActivity rolls back a begun activity on failure, and OnExecute closes an open detail
 * form.
 */
using System;
using System.Windows.Forms;
using Connectivity.Services.ChangeOrder;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.ChangeOrderObjects;
using System.Configuration;

namespace Connectivity.Explorer.ChangeOrderFW
{
    public class COActivityCommandBase : ExplorerCommand
    {
        private ChangeOrder m_changeOrder;
        /// <summary>
        /// Set only by the context constructor; the parameterless constructor leaves it null.
        /// </summary>
        private ExplorerCommandContext m_context;
        #region properties

        public COActivityCommandBase()
        {
        }

        public COActivityCommandBase(ExplorerCommandContext context)
        {
            m_context = context;
        }
        public ChangeOrder CO
        {
            set
            {
                m_changeOrder = value;
            }
            get
            {
                return m_changeOrder;
            }
        }



        public string UserName
        {
            get
            {
                return Connectivity.Application.VaultBase.ConnectionManager.Instance.Connection.UserName;
            }
        }


        /// <summary>
        /// Returns -1 when the connection reports it is not connected, so a missing user can be
        /// told from a real id; UserName above makes no such check.
        /// </summary>
        public long UserID
        {
            get
            {
                if (!Connectivity.Application.VaultBase.ConnectionManager.Instance.Connection.IsConnected)
                    return -1;
                return Connectivity.Application.VaultBase.ConnectionManager.Instance.Connection.UserID;
            }
        }
        #endregion

        #region protected methods

        /// <summary>
        /// This function is for EXPLORER Change Order Form,
        /// do not use for API.
        /// CODetailForms depends on this 
        /// </summary>
        protected bool EnableActivity(ChangeOrder co, string actName, Control activeControl)
        {
            bool canEnable = false;
            // An open detail form in add-comment or markup mode disables every activity; otherwise
            // the result is true only if the order offers an activity whose name matches actName
            // exactly, compared case-sensitively.
            if (activeControl != null)
            {
                if (activeControl is CODetailForm)
                {
                    CODetailForm form = activeControl as CODetailForm;
                    if (form.Mode == ComponentMode.ADD_COMMENT_MODE || form.Mode == ComponentMode.MARKUP_MODE)
                        return false;
                }

            }
            foreach (Activity act in co.Activities)
            {
                if (act.Name.Equals(actName))
                {
                    canEnable = true;
                    break;
                }
            }
            return canEnable;
        }

        /// <summary>
        /// This function is for EXPLORER Change Order Form,
        /// do not use for API.
        /// </summary>
        protected long ActivityId (ChangeOrder co, string actName)
        {
            // -1 means the order offers no activity with this name; if names repeat, the first
            // match wins.
            long actId = -1;
            foreach (Activity act in co.Activities)
            {
                if (act.Name.Equals(actName))
                {
                    actId = act.Id;
                    break;
                }
            }
            return actId;
        }

        /// <summary>
        /// Cancels an activity begun on the change order and not completed, so a failure after
        /// Begin does not leave the order locked. A failing cancel is ignored, so the caller
        /// reports the first error; the given order is then returned.
        /// </summary>
        protected static ChangeOrder CancelBegunActivity(ChangeOrder co, long actId)
        {
            try
            {
                // On success the order returned by the manager replaces the one passed in, so the
                // caller should keep the return value.
                return ChangeOrderMgr.Instance.CancelChangeOrderActivity(co.Id, actId);
            }
            catch (Exception)
            {
                return co;
            }
        }

        /// <summary>
        /// return change order selected by user
        /// </summary>
        protected ChangeOrder SelectedCO(ExplorerCommandContext context)
        {
            ChangeOrder changeOrder = null;
            // Two sources are tried: the order shown in an active detail form, or, in the explorer
            // panel, a selection of exactly one object. Any other control, or a selection of zero
            // or several objects, yields null.
            if (context.ActiveControl is CODetailForm.CODetailFormControlObject)
            {
                CODetailForm.CODetailFormControlObject CODetailControlObj = context.ActiveControl as CODetailForm.CODetailFormControlObject;
                CODetailForm CODetailForm = CODetailControlObj.Control as CODetailForm;
                if (CODetailForm != null)
                {
                    changeOrder = CODetailForm.ChangeOrder;
                }
            }
            else if (context.ActiveControl is ExplorerPanel)
            {
                ExplorerSelectionSet set = context.CurrentSelectionSet;
                if (set != null && set.Objects.Count == 1)
                {
                    // The type test is exact, so a subclass of ChangeOrderExplorerObject is not
                    // accepted.
                    if (set.Objects[0].GetType() == typeof(ChangeOrderExplorerObject))
                    {
                        changeOrder = ((ChangeOrderExplorerObject)set.Objects[0]).ChangeOrder;

                    }
                }
            }
            return changeOrder;
        }


        protected void UpdateCO(ExplorerCommandContext context, ChangeOrder co)
        {
            // Only an open detail form is refreshed; in the explorer panel this does nothing.
            if (context.ActiveControl is CODetailForm.CODetailFormControlObject)
            {
                CODetailForm.CODetailFormControlObject CODetailControlObj = context.ActiveControl as CODetailForm.CODetailFormControlObject;
                CODetailForm CODetailForm = CODetailControlObj.Control as CODetailForm;
                if (CODetailForm != null)
                {
                    CODetailForm.SetChangeOrder(co);
                }
            }
        }

        /// <summary>
        /// check verification for approval
        /// </summary>
        protected AuthenticationState CheckAuthentication(string activtiyName)
        {
            // Only the three approval activities can require authentication; every other name
            // returns None without reading the configuration or showing a dialog.
            if (string.Compare(activtiyName, "Approve") != 0 && string.Compare(activtiyName, "Fast Track Approve") != 0 && string.Compare(activtiyName, "Force Approve") != 0)
                return AuthenticationState.None;

            bool showAuthenticationUI = true;

            showAuthenticationUI = ReadAuthenticationConfiguration();

            if (!showAuthenticationUI)
            {
                return AuthenticationState.None;
            }
            // OK maps to Succeed and Cancel maps to Cancel; any other dialog result maps to Fail.
            AuthenticationDialog dlg = new AuthenticationDialog();
            DialogResult dlgResult = dlg.ShowDialog();
            if (dlgResult == DialogResult.OK)
            {
                return AuthenticationState.Succeed;
            }
            else if (dlgResult == DialogResult.Cancel)
            {
                return AuthenticationState.Cancel;
            }
            return AuthenticationState.Fail;
        }

        protected ChangeOrderMgr GetCODataMgr()
        {
            return ChangeOrderMgr.Instance;
        }

        private bool ReadAuthenticationConfiguration()
        {
            string showAuthentication = "0";
            bool showAuthenticationUI = false;
            // Only the exact value "1" turns the dialog on; a missing key, "0" or any other text,
            // such as "true" or " 1", leaves it off.
            showAuthentication = ConfigurationManager.AppSettings["enableApprovalAuthentication"];
            if (showAuthentication == null)
            {
                showAuthenticationUI = false;
            }
            else if (showAuthentication == "0")
            {
                showAuthenticationUI = false;
            }
            else if (showAuthentication == "1")
            {
                showAuthenticationUI = true;
            }
            else 
            {
                showAuthenticationUI = false;
            }
            return showAuthenticationUI;
        }
        #endregion

        #region override methods
        public override void OnExecute(ExplorerCommandContext context)
        {
            if (context != null && context.ActiveControl != null)
            {
                // When the command runs from a detail form, that form is closed; from any other
                // control this base does nothing.
                CODetailForm form = context.ActiveControl.Control as CODetailForm;
                if (form != null)
                {
                    form.CloseFormDueToActivity();
                }
            }
        }
        #endregion
    }
}
