namespace Connectivity.Services.Document
{
	/// <summary> Whether this version's file is cloaked (hidden from the user by its access rights), by the name later callers give it. </summary>
	public partial class FileVersion
	{
		public bool IsCloaked
		{
			get { return File.Cloaked; }
		}
	}
}
