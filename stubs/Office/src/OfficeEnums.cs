// Stand-in for the Office core interop assembly's enumerations and language settings that the
// Office print handlers (036) pass to the Office hosts.
namespace Microsoft.Office.Core
{
    public enum MsoTriState { msoTrue, msoFalse, msoCTrue, msoTriStateToggle, msoTriStateMixed }

    public enum MsoOrientation { msoOrientationMixed, msoOrientationHorizontal, msoOrientationVertical }

    public enum MsoTextOrientation { msoTextOrientationMixed, msoTextOrientationHorizontal, msoTextOrientationUpward, msoTextOrientationDownward }

    public enum MsoZOrderCmd { msoBringToFront, msoSendToBack, msoBringForward, msoSendBackward, msoBringInFrontOfText, msoSendBehindText }

    public enum MsoPresetTextEffect { msoTextEffectMixed, msoTextEffect1, msoTextEffect2, msoTextEffect3 }

    public enum MsoAppLanguageID { msoLanguageIDInstall, msoLanguageIDUI, msoLanguageIDHelp }

    /// <summary> The host's language settings: the stand-in hosts run in US English (1033). </summary>
    public class LanguageSettings
    {
        public int get_LanguageID(MsoAppLanguageID id)
        {
            return 1033;
        }
    }
}
