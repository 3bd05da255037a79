using System;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// Asks for the new quantity of a BOM row: the current one is shown; OK takes a number of zero
    /// or more and refuses anything else.
    /// </summary>
    public class BOMChangeQtyForm : XtraForm
    {
        private readonly TextEdit m_qtyEdit = new TextEdit();
        private readonly Label m_qtyLabel = new Label();
        private readonly Button m_okButton = new Button();
        private readonly Button m_cancelButton = new Button();
        private double m_newQty;

        public BOMChangeQtyForm(double oldQty)
        {
            Text = Resource.IDS_QUANTITY;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(260, 90);

            m_qtyLabel.Text = Resource.IDS_ITEM_QTY_NAME;
            m_qtyLabel.SetBounds(10, 14, 90, 20);
            m_qtyEdit.SetBounds(105, 10, 145, 20);
            m_qtyEdit.Text = oldQty.ToString(CultureInfo.CurrentCulture);
            m_okButton.Text = "OK";
            m_okButton.SetBounds(94, 55, 75, 25);
            m_okButton.Click += m_okButton_Click;
            m_cancelButton.Text = "Cancel";
            m_cancelButton.DialogResult = DialogResult.Cancel;
            m_cancelButton.SetBounds(175, 55, 75, 25);
            Controls.AddRange(new Control[] { m_qtyLabel, m_qtyEdit, m_okButton, m_cancelButton });
            AcceptButton = m_okButton;
            CancelButton = m_cancelButton;
            m_newQty = oldQty;
        }

        /// <summary> The quantity entered (valid once the dialog closed with OK). </summary>
        public double GetNewQty()
        {
            return m_newQty;
        }

        /// <summary> Takes the text as the new quantity if it is a number of zero or more. </summary>
        public bool TrySetQuantity(string text)
        {
            double qty;
            if (!double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out qty) || qty < 0)
                return false;
            m_newQty = qty;
            return true;
        }

        private void m_okButton_Click(object sender, EventArgs e)
        {
            if (!TrySetQuantity(m_qtyEdit.Text))
            {
                MessageBox.Show(this, Resource.IDS_INVALID_BOM_QTY_MSG, Resource.IDS_INVALID_BOM_QTY_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
