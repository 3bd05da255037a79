// Stand-in for Microsoft.Reporting.WinForms.RenderingCompleteEventArgs, the arguments of the report
// viewer's rendering-complete event.
using System;

namespace Microsoft.Reporting.WinForms
{
    public class RenderingCompleteEventArgs : EventArgs
    {
    }
}
