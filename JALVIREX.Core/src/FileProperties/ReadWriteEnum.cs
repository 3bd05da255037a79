/*
 * Access levels in three steps: none, read, or read and write.
 */
namespace JALVIREX.Core.FileProperties {
	public enum ReadWriteEnum {
		None,
		Read,
		ReadAndWrite
	}
}
