/*
 * Gives the program typed, static access to its localized strings. Each property reads one key
 * from the ReportTemplateAuthoringUtility.Resource resources embedded in this assembly, through
 * one shared ResourceManager, and passes Culture as the lookup culture.
 */
namespace ReportTemplateAuthoringUtility
{
	using System.Globalization;
	using System.Resources;

	/// <summary>
	/// The strings of Resource.resx.
	/// </summary>
	internal class Resource
	{
		/// <summary>
		/// Once created it is kept for the life of the process, so every property shares one
		/// manager and its cache.
		/// </summary>
		private static ResourceManager resourceMan;

		internal static ResourceManager ResourceManager
		{
			get
			{
				// The manager is built on first access rather than when the type loads.
				if (resourceMan == null)
					resourceMan = new ResourceManager("ReportTemplateAuthoringUtility.Resource", typeof(Resource).Assembly);
				return resourceMan;
			}
		}

		/// <summary>
		/// This stays null unless it is set. With null, every lookup uses the calling thread's
		/// current UI culture, while a set value forces one language for all strings.
		/// </summary>
		internal static CultureInfo Culture { get; set; }

		/// <summary>
		/// Each property looks up its key again on every read, so a change to Culture applies from
		/// the next read. A key absent from the resources yields null.
		/// </summary>
		internal static string ReportMenuEntry => ResourceManager.GetString("ReportMenuEntry", Culture);

		internal static string LoginFailed => ResourceManager.GetString("LoginFailed", Culture);

		internal static string Error => ResourceManager.GetString("Error", Culture);

		internal static string QuantityPropDefName => ResourceManager.GetString("QuantityPropDefName", Culture);

		internal static string DetailIdPropDefName => ResourceManager.GetString("DetailIdPropDefName", Culture);

		internal static string LatestObsoletePropDefName => ResourceManager.GetString("LatestObsoletePropDefName", Culture);

		internal static string ItemIncludedPropDefName => ResourceManager.GetString("ItemIncludedPropDefName", Culture);

		internal static string RowOrderPropDefName => ResourceManager.GetString("RowOrderPropDefName", Culture);

		internal static string PositionNumberPropDefName => ResourceManager.GetString("PositionNumberPropDefName", Culture);

		internal static string PrimaryFileNamePropDefName => ResourceManager.GetString("PrimaryFileNamePropDefName", Culture);

		internal static string PrimaryFileVersionPropDefName => ResourceManager.GetString("PrimaryFileVersionPropDefName", Culture);

		internal static string GroupTypePropDefName => ResourceManager.GetString("GroupTypePropDefName", Culture);

		internal static string RowTypePropDefName => ResourceManager.GetString("RowTypePropDefName", Culture);

		internal static string UnitQtyPropDefName => ResourceManager.GetString("UnitQtyPropDefName", Culture);

		internal static string ItemQtyPropDefName => ResourceManager.GetString("ItemQtyPropDefName", Culture);

		internal static string ReportTemplateFiles => ResourceManager.GetString("ReportTemplateFiles", Culture);

		internal static string SaveTemplate => ResourceManager.GetString("SaveTemplate", Culture);

		internal static string SelectTemplateFile => ResourceManager.GetString("SelectTemplateFile", Culture);

		internal static string UndeterminedReportTypeError => ResourceManager.GetString("UndeterminedReportTypeError", Culture);

		internal static string ErrorReadingTemplateFile => ResourceManager.GetString("ErrorReadingTemplateFile", Culture);

		internal static string SelectReportType => ResourceManager.GetString("SelectReportType", Culture);

		internal static string OK => ResourceManager.GetString("OK", Culture);

		internal static string Cancel => ResourceManager.GetString("Cancel", Culture);
	}
}
