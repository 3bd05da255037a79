using Autodesk.DataManagement.Client.Framework.Forms.Currency;

namespace Autodesk.DataManagement.Client.Framework.Forms
{
    public static partial class Library
    {
        /// <summary> Answers a prompt whose message takes no arguments. </summary>
        public static PromptAnswer GetAnswer(PromptDefinition definition)
        {
            return GetAnswer(definition, null, null);
        }

        /// <summary> Answers a prompt whose message takes the arguments. </summary>
        public static PromptAnswer GetAnswer(PromptDefinition definition, params object[] arguments)
        {
            return GetAnswer(definition, arguments, null);
        }
    }
}
