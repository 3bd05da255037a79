/*
 * A fallback load engine that claims a file only when no other engine type is registered for it,
 * attaches empty default dependency data and reports each scan as successful; its
 * destination-path, pre-scan, redirect and validation steps do nothing.
 */
using System;
using System.Collections.Generic;
using Connectivity.Application.VaultBase;

namespace BulkUpload.Model
{
    public class DefaultLoadEngine : LoadEngine
    {
        public static String ComputeDestinationPath(string srcPath)
        {
            return String.Empty;
        }

        public override void PreScan()
        {
        }


        public override void Scan(SourceFile file)
        {
            // The status is set only when the availability check passes; otherwise the file's scan
            // status is left as it was.
            if (LoadEngine.CheckFileAvailableBeforeScan(file))
                LoadEngine.SetFileScanStatus(file, CADDependencyData.ScanStatusType.enumSucessfullyScanned);
        }

        public override void Redirect(SourceFile file){}

        public override List<string> Validate(SourceFile file, ref List<ValidationIssue> issues)
        {
            // Returns null rather than an empty list, and the issues list is left unchanged.
            return null;
        }

        public override void CreateCADDependencyData(SourceFile file)
        {
            if (!LoadEngine.DataCenter.CADDependentFilesToDependencyData.ContainsKey(file))
            {
                CADDependencyData data = new DefaultDependencyData();
                LoadEngine.DataCenter.CADDependentFilesToDependencyData.Add(file, data);
            }
        }

        public override void AcceptFile(SourceFile file)
        {
            // The Add below relies on the second call returning the same stored list whose count
            // was just read, so the registration persists.
            if (0 == LoadEngine.DataCenter.GetLoadEngineTypes(file).Count)
            {
                LoadEngine.DataCenter.GetLoadEngineTypes(file).Add(this.GetType());
                CreateCADDependencyData(file);
            }
        }
        public override CADDependencyData.ScanStatusType UpdateFileScanStatus(SourceFile parentFile)
        {
            return CADDependencyData.ScanStatusType.enumSucessfullyScanned; 
        }
    }
}
