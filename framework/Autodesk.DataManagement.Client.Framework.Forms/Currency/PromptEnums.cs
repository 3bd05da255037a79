namespace Autodesk.DataManagement.Client.Framework.Forms.Currency
{
    /// <summary> Which answers a prompt offers. Multiple and Flat offer its default and secondary answer. </summary>
    public enum PromptStyle
    {
        Ok,
        YesNo,
        YesNoCancel,
        OkCancel,
        Multiple,
        Flat,
        Info,
        Question,
        Prompt,
        /// <summary> A question answered by one of the definition's two options. </summary>
        Prompt_Question
    }

    public enum PromptAnswer
    {
        None,
        Yes,
        No,
        YesToAll,
        NoToAll,
        Cancel,
        Ok,
        GetLatest,
        Continue,
        Option,
        Option_1,
        Option_2,
        OK = Ok,
        YES = Yes
    }

    /// <summary> Whether a prompt is shown or answered from its configuration. </summary>
    public enum PromptInstruction
    {
        AlwaysPrompt,
        UseDefaultAnswer,
        UseLastAnswer,
        NeverPrompt,
        None,
        ShowAlways,
        Mute,
        DefaultAnswerOnLogic,
        PromptForAnswer,
        PromptWithWarningButtons,
        VisualAndFlash
    }
}
