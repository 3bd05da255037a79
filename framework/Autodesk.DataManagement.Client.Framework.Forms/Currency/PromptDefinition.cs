namespace Autodesk.DataManagement.Client.Framework.Forms.Currency
{
    /// <summary>
    /// A prompt the client may show: its id, message (a format string for the arguments given to
    /// Library.GetAnswer), context, style, answers, title and the instruction it starts with.
    /// </summary>
    public class PromptDefinition
    {
        public PromptDefinition(string promptId, string message, string context, PromptStyle style,
            PromptAnswer defaultAnswer, string title, PromptAnswer secondaryAnswer, PromptInstruction defaultInstruction)
        {
            PromptId = promptId;
            Message = message;
            Context = context;
            Style = style;
            DefaultAnswer = defaultAnswer;
            Title = title;
            SecondaryAnswer = secondaryAnswer;
            DefaultInstruction = defaultInstruction;
        }

        public string PromptId { get; private set; }
        public string Message { get; private set; }
        public string Context { get; private set; }
        public PromptStyle Style { get; private set; }
        public PromptAnswer DefaultAnswer { get; private set; }
        public string Title { get; private set; }
        public PromptAnswer SecondaryAnswer { get; private set; }
        public PromptInstruction DefaultInstruction { get; private set; }

        /// <summary> The answer and instruction pairs the prompt's configuration may not take. </summary>
        public System.Collections.Generic.List<PromptRestriction> Restrictions { get; } = new System.Collections.Generic.List<PromptRestriction>();

        public void AddRestriction(PromptRestriction restriction)
        {
            Restrictions.Add(restriction);
        }
    }

    /// <summary> How a registered prompt is handled now, and the answer last given to it. </summary>
    public class PromptConfiguration
    {
        public PromptInstruction PromptInstruction { get; set; }
        public PromptAnswer LastAnswer { get; set; }
    }

    /// <summary> The thread context a prompt is shown on; null shows it on the calling thread. </summary>
    public class PromptSyncContext
    {
    }
}
