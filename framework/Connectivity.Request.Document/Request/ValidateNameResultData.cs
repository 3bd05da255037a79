using Connectivity.Common.Enum;

namespace Connectivity.Request.Document.Request
{
    /// <summary> The result of checking a new entity name: why it is refused, and the name as it would be used. </summary>
    public class ValidateNameResultData
    {
        public ValidateNameResultData(ValidateNameErrorCode errorCode, string finalName)
        {
            this.errorCode = errorCode;
            this.finalName = finalName;
        }

        public ValidateNameErrorCode errorCode;

        public string finalName;
    }
}
