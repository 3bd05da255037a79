// The application, document, layout and plot members of the previous release's automation library
// that the explorer's drawing print handler (038) calls. That release of the host is not installed
// here: creating its application object fails as COM does for a class that is not registered.
using System.Collections;
using System.Runtime.InteropServices;

namespace ACADPrev
{
    public enum AcPlotType
    {
        /// <summary>
        /// As the sole member it takes the value 0, so default(AcPlotType) already equals
        /// acExtents.
        /// </summary>
        acExtents
    }

    /// <summary>
    /// Values follow declaration order from 0: ac0degrees is 0 and ac270degrees is 3, so casting
    /// ac90degrees to int gives 1, not 90.
    /// </summary>
    public enum AcPlotRotation
    {
        ac0degrees,
        ac90degrees,
        ac180degrees,
        ac270degrees
    }

    /// <summary>
    /// Has seventeen members numbered 0 to 16: acScaleToFit is 0 and ac1_100 is 11, so inserting a
    /// member would renumber every member after it.
    /// </summary>
    public enum AcPlotScale
    {
        acScaleToFit,
        ac1_1,
        ac1_2,
        ac1_4,
        ac1_8,
        ac1_10,
        ac1_16,
        ac1_20,
        ac1_30,
        ac1_40,
        ac1_50,
        ac1_100,
        ac2_1,
        ac4_1,
        ac8_1,
        ac10_1,
        ac100_1
    }

    public class AcadApplicationClass
    {
        /// <summary>
        /// The hex literal exceeds int.MaxValue, so unchecked keeps its bit pattern: 2147746132
        /// minus 2^32 gives -2147221164, the value COMException.ErrorCode then returns.
        /// </summary>
        private const int ClassNotRegistered = unchecked((int)0x80040154);

        /// <summary>
        /// Throws on every construction and passes the class-not-registered HRESULT, so a catch
        /// block that tests ErrorCode sees the same code a failed COM activation reports.
        /// </summary>
        public AcadApplicationClass()
        {
            throw new COMException("The previous release's application class is not registered.", ClassNotRegistered);
        }

        public IAcadApplication Application { get; }
    }

    public interface IAcadApplication
    {
        bool Visible { get; set; }
        AcadPreferences Preferences { get; }
        AcadDocument ActiveDocument { get; }
        AcadDocuments Documents { get; }
        void Quit();
    }

    public interface AcadPreferences
    {
        AcadPreferencesSystem System { get; }
        AcadPreferencesDisplay Display { get; }
        AcadPreferencesOpenSave OpenSave { get; }
        AcadPreferencesFiles Files { get; }
    }

    public interface AcadPreferencesSystem
    {
        bool ShowWarningMessages { get; set; }
        bool EnableStartupDialog { get; set; }
    }

    public interface AcadPreferencesDisplay
    {
        bool LayoutShowPlotSetup { get; set; }
        bool LayoutCreateViewport { get; set; }
    }

    public interface AcadPreferencesOpenSave
    {
        bool ShowProxyDialogBox { get; set; }
        bool FullCRCValidation { get; set; }
    }

    public interface AcadPreferencesFiles
    {
        string AltFontFile { get; set; }
    }

    public interface AcadDocuments
    {
        AcadDocument Add(object template);
        /// <summary>
        /// Only name is typed as a string; readOnly and password are object, so any boxed value
        /// compiles there, a bool for readOnly included.
        /// </summary>
        AcadDocument Open(string name, object readOnly, object password);
        void Close();
    }

    public interface AcadDocument
    {
        AcadLayouts Layouts { get; }
        AcadLayout ActiveLayout { get; }
        AcadPlot Plot { get; }
        object GetVariable(string name);
        void SetVariable(string name, object value);
        void Close(object saveChanges, object fileName);
    }

    public partial interface AcadLayouts : IEnumerable
    {
    }

    public partial interface AcadLayout
    {
        string Name { get; }
        string ConfigName { get; set; }
        string CanonicalMediaName { get; set; }
        /// <summary>
        /// PlotRotation, and StandardScale below, take the enums above, so the numbers they carry
        /// are the declaration positions.
        /// </summary>
        AcPlotRotation PlotRotation { get; set; }
        bool CenterPlot { get; set; }
        bool UseStandardScale { get; set; }
        AcPlotScale StandardScale { get; set; }
        string StyleSheet { get; set; }
        bool PlotWithPlotStyles { get; set; }
        AcPlotType PlotType { get; set; }
        void RefreshPlotDeviceInfo();
        /// <summary>
        /// GetPlotDeviceNames, GetPlotStyleTableNames and GetCanonicalMediaNames return object, so
        /// each result has to be cast before its entries are read.
        /// </summary>
        object GetPlotDeviceNames();
        object GetPlotStyleTableNames();
        object GetCanonicalMediaNames();
        string GetLocaleMediaName(string name);
    }

    public partial interface AcadPlot
    {
        int NumberOfCopies { get; set; }
        void SetLayoutsToPlot(object layoutList);
        /// <summary>
        /// The layouts go in as object through SetLayoutsToPlot, the configuration goes in as
        /// object here, and the outcome comes back as a bool.
        /// </summary>
        bool PlotToDevice(object plotConfig);
    }
}
