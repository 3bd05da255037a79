/*
 * Wraps a raw pointer to a native verification handler so that it can be passed where the managed
 * ITaskDialogVerificationHandler is expected, and returns the same pointer unchanged; the shown
 * members neither copy nor free it.
 */
using Autodesk.Internal.Windows;

internal partial class AdImpTaskDialogVerificationHandler : ITaskDialogVerificationHandler
{
	private unsafe AdTaskDialogVerificationHandler* mpVerificationHandler;

	public unsafe AdImpTaskDialogVerificationHandler(AdTaskDialogVerificationHandler* pVerification)
	{
		mpVerificationHandler = pVerification;
	}

	public unsafe AdTaskDialogVerificationHandler* GetVerificationHandler()
	{
		return mpVerificationHandler;
	}
}
