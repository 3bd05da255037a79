/*
 * Opens the modal Form1 window on the given runspace, passing an optional element name to
 * highlight; the form is disposed after ShowDialog returns.
 */
using System.Management.Automation.Runspaces;

namespace PSInspector
{
    public class Inspector
    {
        #region Fields

        private readonly Runspace _ps;

        #endregion

        public Inspector(Runspace ps)
        {
            _ps = ps;
        }

        #region Method

        public void Inspect(string elementToHighlight = "")
        {
            using (Form1 frm = new Form1(elementToHighlight))
            {
                frm.Target = _ps;
                frm.ShowDialog();
            }
        }

        #endregion
    }
}
