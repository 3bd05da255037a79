namespace Connectivity.Services.BOM.Inventor
{
	/// <summary>
	/// Copy of <see cref="Inventor.BOMViewEnum" />.
	/// </summary>
	public enum BOMViewEnum
	{
		/// <summary>
		/// The model view.
		/// </summary>
		MODEL_VIEW = 1,

		/// <summary>
		/// The structured view.
		/// </summary>
		STRUCTURED_VIEW = 2,

		/// <summary>
		/// The parts only view.
		/// </summary>
		PARTSONLY_VIEW = 3,
	}
}
