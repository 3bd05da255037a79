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
        Prompt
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
