// The electrical project's AEPX patcher, which the .wdp patcher (002) calls and the tree does not
// hold: it keeps the drawing entries of the .aepx file beside a .wdp in step with the .wdp.
using System;
using System.IO;
using System.Text;

namespace Autodesk.Electrical.AceAepxPatcher
{
    public class AepxPatcher
    {
        private const string AEPX_EXT = ".aepx";
        private const string EMX_EXT = ".emx";
        private readonly string _aepxFullPath;

        /// <summary> Works on the .aepx with the .wdp's name in the .wdp's folder. </summary>
        public AepxPatcher(string wdpFullPath)
        {
            _aepxFullPath = Path.ChangeExtension(wdpFullPath, AEPX_EXT);
        }

        /// <summary>
        /// Replaces the old drawing entry text with the new one in the .aepx; all occurrences when
        /// bAllOccurrences is set, else the first. A project without an .aepx has nothing to patch.
        /// </summary>
        public void PatchAepxFile(string sOldText, string sNewText, bool bAllOccurrences)
        {
            if (!File.Exists(_aepxFullPath) || string.IsNullOrEmpty(sOldText))
                return;

            string sText = File.ReadAllText(_aepxFullPath, Encoding.UTF8);
            var sb = new StringBuilder();
            int nStart = 0;
            int nIndex;
            while ((nIndex = sText.IndexOf(sOldText, nStart, StringComparison.OrdinalIgnoreCase)) >= 0)
            {
                sb.Append(sText, nStart, nIndex - nStart).Append(sNewText);
                nStart = nIndex + sOldText.Length;
                if (!bAllOccurrences)
                    break;
            }
            if (nStart == 0)
                return;
            sb.Append(sText, nStart, sText.Length - nStart);
            File.WriteAllText(_aepxFullPath, sb.ToString(), new UTF8Encoding(false));
        }

        /// <summary> An advanced project is one whose .aepx names an .emx model. </summary>
        public bool CheckIsEMXProj()
        {
            return File.Exists(_aepxFullPath)
                && File.ReadAllText(_aepxFullPath).IndexOf(EMX_EXT, StringComparison.OrdinalIgnoreCase) >= 0;
        }
    }
}
