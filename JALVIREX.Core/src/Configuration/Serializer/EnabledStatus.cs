/*
 * A three-state enabled flag, adding Never beside True and False.
 */
namespace JALVIREX.Core.Configuration.Serializer {
	public enum EnabledStatus {
		False,
		True,
		Never
	}
}
