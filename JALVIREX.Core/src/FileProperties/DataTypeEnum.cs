/*
 * Five data types, passed when looking up or creating property definitions.
 */
namespace JALVIREX.Core.FileProperties {
	public enum DataTypeEnum {
		Bool,
		Numeric,
		String,
		DateTime,
		Image
	}
}
