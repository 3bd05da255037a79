/*
 * Hands out a PdfPrintHandler for the "document.batchplot" command and null for any other command,
 * while default handlers come from a new DefaultExtHandler.
 */
using Connectivity.Explorer.BatchPlot;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.ExtensionHandler.Pdf
{
	public class PdfExtHandler : IExtHandler
	{
		public object GetCommandHandler(string command, string filename, string fileClass)
		{
			if (command == "document.batchplot")
			{
				return new PdfPrintHandler();
			}
			return null;
		}

		public object GetDefaultCommandHandler(string command)
		{
			DefaultExtHandler eh = new DefaultExtHandler();
			return eh.GetDefaultCommandHandler(command);
		}
	}
}
