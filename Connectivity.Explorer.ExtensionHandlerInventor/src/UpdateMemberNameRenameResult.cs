using Connectivity.Explorer.Document;

namespace Connectivity.Explorer.ExtensionHandlerInventor
{
    /// <summary> A member of a factory whose name could not be changed in the factory's table; the message is the error. </summary>
    class UpdateMemberNameRenameResult : RenameResult
    {
        private readonly string m_error;

        public UpdateMemberNameRenameResult(string oldMemberName, string newMemberName, string error)
            : base(oldMemberName, newMemberName, false)
        {
            m_error = error;
        }

        public override string Message
        {
            get { return m_error + "\r\n"; }
        }
    }
}
