using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System;
using Resource = global::DWFLibrary.Resource;

namespace DWFGenerator.DWFLibrary.Utils;

/// <summary>
/// Root of the PublishOptions.xml
/// </summary>
[GeneratedCode("xsd", "2.0.50727.42")]
[Serializable]
[DebuggerStepThrough]
[DesignerCategory("code")]
[XmlType(AnonymousType = true)]
[XmlRoot(Namespace = "http://schemas.autodesk.com/msd/plm/DWFPreferences/2004-08-09", IsNullable = false)]
public class PublishOptions
{
    public const string CateogryName = "Category";

    PublishOption[] m_ArryItems;
    /// <remarks/>
    [XmlElement(CateogryName, Form = XmlSchemaForm.Unqualified)]
    public PublishOption[] Items
    {
        get
        {
            return m_ArryItems;
        }
        set
        {
            m_ArryItems = value;
        }
    }

    public PublishOption ItemByID(string strItemID)
    {
        PublishOption structItemFind = null;
        for (int i = 0; i < m_ArryItems.Length; ++i)
        {
            if (m_ArryItems[i].ID == strItemID)
            {
                structItemFind = m_ArryItems[i];
                break;
            }
        }
        return structItemFind;
    }

    public void Merge(PublishOptions rhs)
    {
        if (rhs == null || rhs.Items == null)
            return;

        var nonReadOnlyOptions = new List<PublishOption>(rhs.Items);
        var newPlotDriverParam = new List<PublishOption>(Items ?? new PublishOption[0]);

        var merge = nonReadOnlyOptions.Union(newPlotDriverParam, new PublishOptionComparer());
        Items = new List<PublishOption>(merge).ToArray();
    }

    public void Sort(IComparer<PublishOption> sorter)
    {
        m_ArryItems = m_ArryItems.OrderBy(x => x, sorter).ToArray();
    }
}

/// <summary>
/// Class used for custom PublishOptionComparer
/// </summary>
public class PublishOptionComparer : IEqualityComparer<PublishOption>
{
    public bool Equals(PublishOption option1, PublishOption option2)
    {
        if (option1 == null || option2 == null)
            return false;
        if (string.Compare(option1.ID, option2.ID, true) == 0)
            return true;
        else
            return false;
    }

    public int GetHashCode(PublishOption option)
    {
        return option.ID.GetHashCode();
    }
}

/// <summary>
/// Complex type used for valid values/attributes/elements in DCLOptions.xml
/// </summary>
[GeneratedCode("xsd", "2.0.50727.42")]
[Serializable]
[DebuggerStepThrough]
[DesignerCategory("code")]
[XmlInclude(typeof(InvR2024Option_2D))]
[XmlInclude(typeof(InvR2024Option_3D))]
[XmlInclude(typeof(InvR2025Option_2D))]
[XmlInclude(typeof(InvR2025Option_3D))]
[XmlInclude(typeof(InvR2026Option_2D))]
[XmlInclude(typeof(InvR2026Option_3D))]
[XmlInclude(typeof(ACADCommonPublishOption))]
[XmlInclude(typeof(ACADPageSetupOption_Base))]
[XmlInclude(typeof(ACADPageSetupOption_Electrical))]
[XmlInclude(typeof(ACADPageSetupOption_MDT))]
[XmlInclude(typeof(ACADPageSetupOption_Mechanical))]
[XmlInclude(typeof(ACADPageSetupOption_Civil3D))]
[XmlInclude(typeof(Revit2012Option))]
[XmlInclude(typeof(NavisworksOption))]
[XmlType(AnonymousType = true)]
public class PublishOption
{
    protected PublishModel m_enumPublishMode;
    protected DWFTypeEnum m_enumInvDWFType;
    protected Facet_Quality m_enumFacetQuality;
    protected bool m_bAllSheets;
    protected bool m_bShowExcludedSheets;
    protected bool m_bInclude3DMode;
    protected bool m_bPasswordProtect;
    protected string m_strPassword;
    protected bool m_bComponentProperties;
    protected bool m_bMassProperties;
    protected bool m_bSheetMetalFlatPattern;
    protected bool m_bSheetMetalStyleInformation;
    protected bool m_bWeldmentPreparation;
    protected bool m_bWeldmentSymbols;
    protected bool m_bEnableMeasure;
    protected bool m_bEnablePrint;
    protected bool m_bIncludeBlankProperties;
    protected bool m_bBOMStructure;
    protected bool m_bBOMPartsOnly;
    protected bool m_bIncludeDesignViews;
    protected bool m_bIncludePositionalReps;
    protected bool m_bIncludeAnimations;
    protected bool m_bIncludeAllMembers;
    protected bool m_bEnableMarkUps;
    protected bool m_bEnableMarkUpEdit;
    protected bool m_bEnableLargeAssemblyMode;
    protected bool m_bIncludeLayerInfo;
    protected string m_strLogFilePath;
    protected bool m_bPlotStampOn;
    protected bool m_bInitializeLayouts;
    protected DWFTypeEnum m_enumDWFType;
    protected ACAD_Quality m_enumAcadQuality;
    protected WhatToPlotEnum m_enumWhatToPlot;
    protected bool m_bPlotObjectLineWeights;
    protected bool m_bHidePaperspaceObjects;
    protected bool m_bPlotwithPlotStyles;
    protected bool m_bFitTopaper;
    protected string m_strPaperSizeinmm;
    protected bool m_bPlotUpside_down;
    protected bool m_bPlotPaperspaceLast;
    protected string m_strPlotStyleTable;
    protected string m_strPaperSizeinInch;
    protected ShadePlotEnum m_enumShadePlot;
    protected bool m_bScaleLineWeights;
    protected DrawingOrientationEnum m_enumDrawingOrientation;
    protected bool m_bCentertheplot;
    protected bool m_bIncludeModelSpace;
    protected bool m_bIncludeLayouts;
    protected bool m_GroupByXrefHierarchy;
    protected bool m_bOverrideSheetColor;
    protected byte m_sheetColorRed;
    protected byte m_sheetColorGreen;
    protected byte m_sheetColorBlue;
    protected bool m_bUsePageSettingsFromUserDwg;
    protected bool m_bIncludeSheetTables;

    private string m_strID;

    /// <summary>
    /// Default constructor for a publish option
    /// </summary>
    public PublishOption()
    {
    }

    /// <summary>
    /// Consturctor for a category specific publish option
    /// </summary>
    /// <param name="strCategoryID">ID of the category corresponding to category in DCLOptions.xml</param>
    public PublishOption(string strCategoryID)
    {
        m_strID = strCategoryID;
    }

    /// <remarks/>
    [XmlAnyElement]
    public XmlElement[] m_newMembers;

    [XmlAttribute]
    public string ID
    {
        get
        {
            return m_strID;
        }
        set
        {
            m_strID = value;
        }
    }
}

/// <summary>
/// Describes a property found in the DCLOptions.xml class
/// </summary>
public class PublishOptionProperty
{
    /// <summary>
    /// Constructs a new option with the supplied values
    /// </summary>
    /// <param name="name">Name of the property</param>
    /// <param name="dataType">Type of the property</param>
    /// <param name="value">Current value of the property</param>
    /// <param name="propertyName">Setter method for the property</param>
    public PublishOptionProperty(string name, Type dataType, object value, string propertyName)
    {
        m_name = name;
        m_dataType = dataType;
        m_value = value;
        m_propertyName = propertyName;
    }

    #region Properties

    /// <summary>
    /// Gets the category name.
    /// </summary>
    public string Name
    {
        get { return m_name; }
    }

    public string PropertyName
    {
        get { return m_propertyName; }
    }

    /// <summary>
    /// Gets the category data type. Which type the category value expects.
    /// </summary>
    public Type DataType
    {
        get { return m_dataType; }
    }

    /// <summary>
    /// Gets the category value on the publish option.
    /// </summary>
    public object Value
    {
        get { return m_value; }
    }
    /// <summary>
    /// Gets the mapped string value on the publish option.
    /// </summary>
    public Dictionary<string, object> NameToValueMap
    {
        get
        {
            return m_mapNameToValue;
        }
    }


    #endregion // Properties

    #region Members

    private System.Type m_dataType;
    private string m_name;
    private string m_propertyName;
    private object m_value;
    private Dictionary<string, object> m_mapNameToValue = new Dictionary<string, object>();

    #endregion // Members
}

/// <summary>
/// The implementation of option for 2D Drawings
/// </summary>
public class InvOption_2D : PublishOption, IPublishOptionGuiPopulator
{
    /// <summary>
    /// Default constructor for an option for 2D drawings
    /// </summary>
    public InvOption_2D()
    {
        PublishMode = PublishModel.CustomDWFPublish;
        AllSheets = true;
        ShowExcludedSheets = false;
        Include3DModel = false;
        PasswordProtect = false;
        Password = "";
        EnableMeasure = true;
        EnablePrint = true;
        IncludeBlankProperties = false;
        EnableMarkUps = true;
        EnableMarkUpEdit = true;
        DWFType = DWFTypeEnum.DWF;

        OverrideSheetColor = false;
        SheetColorRed = 255;
        SheetColorGreen = 255;
        SheetColorBlue = 255;
        m_bIncludeSheetTables = false;
    }

    public InvOption_2D(InvOption_2D obj)
    {
        ID = obj.ID;
        PublishMode = obj.PublishMode;
        AllSheets = obj.AllSheets;
        ShowExcludedSheets = obj.ShowExcludedSheets;
        Include3DModel = obj.Include3DModel;
        PasswordProtect = obj.PasswordProtect;
        Password = obj.Password;
        EnableMeasure = obj.EnableMeasure;
        EnablePrint = obj.EnablePrint;
        IncludeBlankProperties = obj.IncludeBlankProperties;
        EnableMarkUps = obj.EnableMarkUps;
        EnableMarkUpEdit = obj.EnableMarkUpEdit;
        DWFType = obj.DWFType;

        OverrideSheetColor = obj.OverrideSheetColor;
        SheetColorRed = obj.SheetColorRed;
        SheetColorGreen = obj.SheetColorGreen;
        SheetColorBlue = obj.SheetColorBlue;
        IncludeSheetTables = obj.IncludeSheetTables;
    }

    /// <remarks/>
    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public PublishModel PublishMode
    {
        get
        {
            return m_enumPublishMode;
        }
        set
        {
            m_enumPublishMode = value;
        }
    }

    /// <remarks/>
    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public bool AllSheets
    {
        get
        {
            return m_bAllSheets;
        }
        set
        {
            m_bAllSheets = value;
        }
    }

    /// <remarks/>
    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public bool ShowExcludedSheets
    {
        get
        {
            return m_bShowExcludedSheets;
        }
        set
        {
            m_bShowExcludedSheets = value;
        }
    }

    /// <remarks/>
    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public bool Include3DModel
    {
        get
        {
            return m_bInclude3DMode;
        }
        set
        {
            m_bInclude3DMode = value;
        }
    }

    /// <remarks/>
    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public bool PasswordProtect
    {
        get
        {
            return m_bPasswordProtect;
        }
        set
        {
            m_bPasswordProtect = value;
        }
    }

    /// <remarks/>
    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public string Password
    {
        get
        {
            return m_strPassword;
        }
        set
        {
            m_strPassword = value;
        }
    }

    /// <remarks/>
    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public bool EnableMeasure
    {
        get
        {
            return m_bEnableMeasure;
        }
        set
        {
            m_bEnableMeasure = value;
        }
    }

    /// <remarks/>
    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public bool EnablePrint
    {
        get
        {
            return m_bEnablePrint;
        }
        set
        {
            m_bEnablePrint = value;
        }
    }

    /// <remarks/>
    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public bool IncludeBlankProperties
    {
        get
        {
            return m_bIncludeBlankProperties;
        }
        set
        {
            m_bIncludeBlankProperties = value;
        }
    }

    /// <remarks/>
    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public bool EnableMarkUps
    {
        get
        {
            return m_bEnableMarkUps;
        }
        set
        {
            m_bEnableMarkUps = value;
        }
    }

    /// <remarks/>
    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public bool EnableMarkUpEdit
    {
        get
        {
            return m_bEnableMarkUpEdit;
        }
        set
        {
            m_bEnableMarkUpEdit = value;
        }
    }

    /// <remarks/>
    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public bool OverrideSheetColor
    {
        get
        {
            return m_bOverrideSheetColor;
        }
        set
        {
            m_bOverrideSheetColor = value;
        }
    }

    /// <remarks/>
    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public byte SheetColorRed
    {
        get
        {
            return m_sheetColorRed;
        }
        set
        {
            m_sheetColorRed = value;
        }
    }

    /// <remarks/>
    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public byte SheetColorGreen
    {
        get
        {
            return m_sheetColorGreen;
        }
        set
        {
            m_sheetColorGreen = value;
        }
    }

    /// <remarks/>
    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public byte SheetColorBlue
    {
        get
        {
            return m_sheetColorBlue;
        }
        set
        {
            m_sheetColorBlue = value;
        }
    }

    /// <remarks/>
    [XmlIgnore]
    public System.Drawing.Color SheetColor
    {
        get
        {
            return System.Drawing.Color.FromArgb(SheetColorRed, SheetColorGreen, SheetColorBlue);
        }
        set
        {
            SheetColorRed = value.R;
            SheetColorGreen = value.G;
            SheetColorBlue = value.B;
        }
    }

    /// <remarks/>
    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public DWFTypeEnum DWFType
    {
        get
        {
            return m_enumInvDWFType;
        }
        set
        {
            m_enumInvDWFType = value;
        }
    }

    /// <remarks/>
    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public bool IncludeSheetTables
    {
        get
        {
            return m_bIncludeSheetTables;
        }
        set
        {
            m_bIncludeSheetTables = value;
        }
    }

    /// <summary>
    /// An array of supported publish options by the option
    /// </summary>
    [XmlIgnore]
    public List<PublishOptionProperty> OptionList
    {
        get
        {

            List<PublishOptionProperty> publishOptions = new List<PublishOptionProperty>();
            //Publish Mode - Combobox
            var publishModeOptions = new PublishOptionProperty(Resource.publishOptionPublishMode, typeof(PublishModel), PublishMode, "set_PublishMode");
            publishModeOptions.NameToValueMap.Add(Resource.publishOptionBasic, PublishModel.BasicDWFPublish);
            publishModeOptions.NameToValueMap.Add(Resource.publishOptionComplete, PublishModel.CompleteDWFPublish);
            publishModeOptions.NameToValueMap.Add(Resource.publishOptionCustom, PublishModel.CustomDWFPublish);
            publishOptions.Add(publishModeOptions);
            //All Sheets - Checkbox
            publishOptions.Add(new PublishOptionProperty(Resource.publishOptionAllSheets, typeof(bool), AllSheets, "set_AllSheets"));
            //Show Excluded Sheets- Checkbox
            publishOptions.Add(new PublishOptionProperty(Resource.publishOptionShowExcludedSheets, typeof(bool), ShowExcludedSheets, "set_ShowExcludedSheets"));
            //Include3DModel - Checkbox
            publishOptions.Add(new PublishOptionProperty(Resource.publishOptionInclude3DModel, typeof(bool), Include3DModel, "set_Include3DModel"));
            //Enable Measure - Checkbox
            publishOptions.Add(new PublishOptionProperty(Resource.publishOptionEnableMeasure, typeof(bool), EnableMeasure, "set_EnableMeasure"));
            //Enable Print - Checkbox
            publishOptions.Add(new PublishOptionProperty(Resource.publishOptionEnablePrint, typeof(bool), EnablePrint, "set_EnablePrint"));
            //Include Blank Properties - Checkbox
            publishOptions.Add(new PublishOptionProperty(Resource.publishOptionIncludeBlankProperties, typeof(bool), IncludeBlankProperties, "set_IncludeBlankProperties"));
            //Enable Mark Ups - Checkbox
            publishOptions.Add(new PublishOptionProperty(Resource.publishOptionEnableMarkUps, typeof(bool), EnableMarkUps, "set_EnableMarkUps"));
            //Enable Markup Edit - Checkbox
            publishOptions.Add(new PublishOptionProperty(Resource.publishOptionEnableMarkUpEdit, typeof(bool), EnableMarkUpEdit, "set_EnableMarkUpEdit"));
            //Override Sheet Color - Checkbox
            publishOptions.Add(new PublishOptionProperty(Resource.publishOptionOverrideSheetColor, typeof(bool), OverrideSheetColor, "set_OverrideSheetColor"));
            //Sheet Color - Color
            publishOptions.Add(new PublishOptionProperty(Resource.publishOptionSheetColor, typeof(System.Drawing.Color), SheetColor, "set_SheetColor"));
            //Inventor DWF Type - Combobox
            var dwfType = new PublishOptionProperty(Resource.publishOptionDWFType, typeof(DWFTypeEnum), DWFType, "set_DWFType");
            dwfType.NameToValueMap.Add(Resource.publishOptionDWF, DWFTypeEnum.DWF);
            dwfType.NameToValueMap.Add(Resource.publishOptionDWFx, DWFTypeEnum.DWFx);
            publishOptions.Add(dwfType);
            //IncludeSheetTables - Checkbox
            publishOptions.Add(new PublishOptionProperty(Resource.publishOptionIncludeSheetTables, typeof(bool), IncludeSheetTables, "set_IncludeSheetTables"));

            return publishOptions;
        }
    }

    [XmlIgnore]
    /// <summary>
    /// Gets the PublishOptionClass of this particular structure
    /// </summary>
    public object PublishOptionClass { get { return this; } }

    /// <summary>
    /// Indicates whether this category, which is part of DCLOptions.xml, is visible in the GUI
    /// </summary>
    public bool VisibleInGUI { get { return true; } }
}
