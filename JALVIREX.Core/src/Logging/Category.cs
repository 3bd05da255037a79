/*
 * Three logging categories, where Core is the default zero value.
 */
namespace JALVIREX.Core.Logging {
	public enum Category {
		Core,
		CallFileOperationProvider,
		FileOperationProvider
	}
}
