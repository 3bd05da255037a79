/*
 * A modal Windows Forms box for one prompt: the message, a "Do not ask again" check box and a row
 * of answer buttons. The buttons come from Answers, which maps the definition's style to the
 * answers it offers. A click stores that button's answer and closes the box with DialogResult.OK.
 * The caller then reads Answer and DoNotAskAgain.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;

namespace Autodesk.DataManagement.Client.Framework.Forms.Dialogs
{
    /// <summary> Shows a prompt's message with one button per answer its style offers. </summary>
    public class PromptDialog : Form
    {
        private readonly CheckBox m_doNotAskAgain = new CheckBox();

        public PromptDialog(PromptDefinition definition, string message)
        {
            Text = definition.Title ?? string.Empty;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new System.Drawing.Size(420, 150);
            // This is what Answer stays at when the box is closed without a button, such as by Esc
            // or the close box.
            Answer = PromptAnswer.Cancel;

            Label label = new Label { Text = message, Left = 12, Top = 12, Width = 396, Height = 60, Name = "m_message" };
            m_doNotAskAgain.Text = "Do not ask again";
            m_doNotAskAgain.SetBounds(12, 80, 300, 20);
            Controls.Add(label);
            Controls.Add(m_doNotAskAgain);

            int left = 12;
            // Buttons are laid out left to right, 96 apart: 90 wide plus a 6 gap. Three answers
            // sit at 12, 108 and 204.
            foreach (PromptAnswer answer in Answers(definition))
            {
                // A question's two options answer it yes and no; the other answers show their names.
                string text = answer == PromptAnswer.Option_1 ? "Yes" : answer == PromptAnswer.Option_2 ? "No" : answer.ToString();
                // Tag carries the answer, so the one shared click handler needs no captured loop
                // variable.
                Button button = new Button { Text = text, Left = left, Top = 112, Width = 90, Tag = answer };
                // Setting DialogResult on a modal form closes it.
                button.Click += (s, e) => { Answer = (PromptAnswer)((Button)s).Tag; DialogResult = DialogResult.OK; };
                Controls.Add(button);
                left += 96;
            }
        }

        public PromptAnswer Answer { get; private set; }

        /// <summary>
        /// The box only shows the check box. Acting on it is up to the caller.
        /// </summary>
        public bool DoNotAskAgain
        {
            get { return m_doNotAskAgain.Checked; }
            set { m_doNotAskAgain.Checked = value; }
        }

        /// <summary>
        /// The answers a style offers, in button order.
        /// </summary>
        public static IList<PromptAnswer> Answers(PromptDefinition definition)
        {
            switch (definition.Style)
            {
                case PromptStyle.YesNo: return new[] { PromptAnswer.Yes, PromptAnswer.No };
                case PromptStyle.YesNoCancel: return new[] { PromptAnswer.Yes, PromptAnswer.No, PromptAnswer.Cancel };
                case PromptStyle.OkCancel: return new[] { PromptAnswer.Ok, PromptAnswer.Cancel };
                // These styles take their answers from the definition: the default first, then the
                // secondary. A Prompt_Question with Option_1 and Option_2 therefore shows "Yes"
                // then "No".
                case PromptStyle.Multiple:
                case PromptStyle.Prompt_Question:
                case PromptStyle.Flat: return new[] { definition.DefaultAnswer, definition.SecondaryAnswer };
                // Ok, Info, Question and Prompt all fall here and offer only OK.
                default: return new[] { PromptAnswer.Ok };
            }
        }
    }
}
