using System;

namespace JALVIREX.SDK.UnitTest.ProviderTests
{
    /// <summary>
    /// This class provides event arguments for updated references family file event
    /// </summary>
    public class UpdateReferenceEventArgs: EventArgs
    {
        public String FileName { get; private set; }

        public UpdateReferenceEventArgs(String filename)
        {
            this.FileName = filename;
        }
    }
}
