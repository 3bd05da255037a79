// Stand-in for the Inventor COM API's printing and sheet enumerations (Autodesk.Inventor.Interop),
// which the Inventor extension handler (039) sets on a drawing's print manager.
namespace Inventor
{
    /// <summary>
    /// Values here run implicitly from 0, unlike the interop's enumerations, which carry the host's
    /// own numbers.
    /// </summary>
    public enum PaperSizeEnum
    {
        kCustomPaperSize, kLetterPaperSize, kLegalPaperSize, kExecutivePaperSize, kLedgerPaperSize,
        kA2PaperSize, kA3PaperSize, kA4PaperSize, kA4SmallPaperSize, kA5PaperSize,
        kA6PaperSize, kB4PaperSize, kB5PaperSize, kCSheetPaperSize, kDSheetPaperSize,
        kESheetPaperSize, kFolioPaperSize, kQuartoPaperSize, kStandard10x14PaperSize,
        kStandard11x17PaperSize, kUserPaperSize
    }

    public enum PrintScaleModeEnum { kPrintBestFitScale, kPrintFullScale, kPrintScaleModeCustom, kPrintScaleModeFit }

    public enum PrintOrientationEnum { kPortraitOrientation, kLandscapeOrientation, kMirrorPortraitOrientation, kMirrorLandscapeOrientation }

    public enum PageOrientationTypeEnum { kPortraitPageOrientation, kLandscapePageOrientation, kRightPageOrientation }

    public enum PrintColorModeEnum { kPrintDefaultColorMode, kPrintFullColorMode, kPrintGrayScaleColorMode, kPrintAsMonochromeColorMode }

    public enum PrintRangeEnum { kPrintAllSheets, kPrintCurrentSheet, kPrintSheetRange }

    public enum StyleLocationEnum { kLocalStyleLocation, kLibraryStyleLocation, kBothStyleLocation, kDocumentStyleLocation }
}
