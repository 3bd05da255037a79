namespace Autodesk.DataManagement.Client.Framework.Forms.Currency
{
    /// <summary> An answer that a prompt may not keep under the given instruction. </summary>
    public class PromptRestriction
    {
        public PromptRestriction(PromptAnswer answer, PromptInstruction instruction)
        {
            Answer = answer;
            Instruction = instruction;
        }

        public PromptAnswer Answer { get; private set; }
        public PromptInstruction Instruction { get; private set; }
    }
}
