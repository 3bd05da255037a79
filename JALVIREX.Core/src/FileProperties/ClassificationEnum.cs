/*
 * Three classifications, where None is the default zero value.
 */
namespace JALVIREX.Core.FileProperties {
	public enum ClassificationEnum {
		None,
		Standard,
		Custom
	}
}
