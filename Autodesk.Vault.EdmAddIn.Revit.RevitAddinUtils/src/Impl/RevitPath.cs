/*
 * Converts between Revit ModelPath objects and user-visible path strings through Revit's
 * ModelPathUtils. Null inputs are turned into empty or null results without calling Revit.
 */
using Autodesk.Revit.DB;
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Impl
{
    #region Using Directives

    #endregion

    #region Implementation

    [ActiveClass(typeof(IRevitPath))]
    public class RevitPath : IRevitPath
    {
        #region Constructor

        public RevitPath(IFileSystem fileSystem)
        {
            _fileSystem = fileSystem;
        }

        #endregion Constructor

        #region Public methods

		/// <summary>
		/// Get visible revit path
		/// </summary>
		/// <param name="modelPath"></param>
		/// <returns></returns>
		public string GetVisiblePath(ModelPath modelPath)
        {
            // A null model path yields an empty string, never null.
            if (modelPath is null)
            {
                return string.Empty;

            }

            return ModelPathUtils.ConvertModelPathToUserVisiblePath(modelPath);

        }

		/// <summary>
		/// Convert the path to model path
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public ModelPath GetModelPath(string path)
        {

            // Only null is short-circuited, so an empty string still goes to ModelPathUtils.
            if (path is null)
            {
                return null;
            }

            else
            {
                return ModelPathUtils.ConvertUserVisiblePathToModelPath(path);
            }


        }
        #endregion Public methods

        private IFileSystem _fileSystem;
    }
    #endregion
}
