using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Connectivity.Services.Document;

namespace Connectivity.Common.BatchPlot
{
    /// <summary> An explorer object that can be plotted: it names the files to plot through its settings. </summary>
    public interface IPlotable
    {
        /// <summary> The factory type that re-creates the object from its identity when a saved plot list is opened. </summary>
        Type FactoryType { get; }

        PlotableObjectIdentity PlotIdentity { get; }

        /// <summary> The file versions to plot for the object. </summary>
        List<FileVersion> GetTargetFileVersions(TargetObjectSettings settings);

        /// <summary> The object's revisions as shown in the data-source dialog. </summary>
        string GetRevisions(PlotableObjectSettings settings);

        PlotableObjectSettings GetPlotableObjectSettings(bool latest, bool releasedBiased);

        TargetObjectSettings GetTargetObjectSettings(PlotableObjectSettings settings, bool related);

        bool IsItemAssociation { get; }
    }

    /// <summary> Re-creates a plotable object from the identity saved in a plot list. </summary>
    public interface IPlotableObjectFactory
    {
        IPlotable Create(PlotableObjectIdentity identity, PlotableObjectSettings settings);
    }

    /// <summary> Which version of a plotable object is plotted. </summary>
    public class PlotableObjectSettings
    {
        [XmlAttribute] public bool Latest { get; set; }
        [XmlAttribute] public bool ReleasedBiased { get; set; }
    }

    /// <summary> Which files of a plotable object are plotted: its own, or also the related ones. </summary>
    public class TargetObjectSettings
    {
        public PlotableObjectSettings SourceSettings { get; set; }
        [XmlAttribute] public bool Related { get; set; }
    }

    /// <summary> The identity of a plotable object in a saved plot list. </summary>
    public class PlotableObjectIdentity
    {
        [XmlAttribute] public long PlotId { get; set; }
        [XmlAttribute] public string PlotName { get; set; }
        [XmlAttribute] public string RevisionLabel { get; set; }
        /// <summary> The object's URI (see GetObjectUri), by which it is found again. </summary>
        [XmlAttribute] public string PlotObjectUri { get; set; }
    }
}
