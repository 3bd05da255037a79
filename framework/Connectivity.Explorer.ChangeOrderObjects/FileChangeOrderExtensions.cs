using System.Linq;
using Connectivity.Services.ChangeOrder;

namespace Connectivity.Explorer.ChangeOrderObjects
{
    /// <summary> What the change orders say about a file. </summary>
    public static class FileChangeOrderExtensions
    {
        extension(Connectivity.Services.Document.File file)
        {
            /// <summary>
            /// Whether a change order that is neither closed nor cancelled changes the file (has
            /// it on its records, not as an attachment); asked of the server on each read.
            /// </summary>
            public bool ControlledByChangeOrder
            {
                get
                {
                    return COServices.Instance.GetChangeOrderFilesByFileMasterId(Connectivity.Application.VaultBase.ConnectionManager.Instance.Connection, file.MasterId)
                        .Any(f => !f.IsAttachment && f.ChangeOrder.StateName != "Closed" && f.ChangeOrder.StateName != "Cancelled");
                }
            }
        }
    }
}
