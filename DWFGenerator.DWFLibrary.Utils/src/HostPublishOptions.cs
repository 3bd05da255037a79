namespace DWFGenerator.DWFLibrary.Utils
{
    /// <summary>The 3D publish option of the Inventor host.</summary>
    public class InvOption_3D : PublishOption
    {
        public InvOption_3D()
        {
        }

        public InvOption_3D(InvOption_3D obj)
        {
            ID = obj.ID;
        }
    }

    // The other hosts' options, serialized in the same file; no member of theirs is read here.
    public class ACADCommonPublishOption : PublishOption
    {
    }

    public class ACADPageSetupOption_Base : PublishOption
    {
    }

    public class ACADPageSetupOption_Electrical : ACADPageSetupOption_Base
    {
    }

    public class ACADPageSetupOption_MDT : ACADPageSetupOption_Base
    {
    }

    public class ACADPageSetupOption_Mechanical : ACADPageSetupOption_Base
    {
    }

    public class ACADPageSetupOption_Civil3D : ACADPageSetupOption_Base
    {
    }

    public partial class Revit2012Option : PublishOption
    {
    }

    public class NavisworksOption : PublishOption
    {
    }
}
