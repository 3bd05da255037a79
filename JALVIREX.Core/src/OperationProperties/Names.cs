/*
 * String constants naming operations. Because they are const, their values are copied into calling
 * assemblies at compile time, so changing one means rebuilding those callers.
 */
namespace JALVIREX.Core.OperationProperties {
	public static class Names {
		public const string OperationFileEditedCheck = "Operation.FileEdited.Check";
		public const string OperationFileEditedResult = "Operation.FileEdited.Result";
		public const string OperationExitProviderProcess = "Operation.ExitProviderProcess";
		public const string OperationPrepareFilesForRead = "Operation.PrepareFilesForRead";
		public const string OperationPrepareFilesForWrite = "Operation.PrepareFilesForWrite";
		public const string OperationUpdateReferencesRoot = "Operation.UpdateReferencesRoot";
	}

}
