/*
 * Explicit values fix Single at 0 and PerInstance at 1.
 */
namespace JALVIREX.Core.Configuration.Serializer {
	public enum ProcessesType {
		Single = 0,
		PerInstance = 1
	}
}
