/*
 * Builds, for a batch plot, a map from each selected file version to the list of file versions
 * that stand for it. GetRelatedFiles maps each file either to itself or, when useRelatedDwf is set
 * and a matching DWF exists, to that DWF. GetReferencedFiles instead maps files to their
 * server-side references, fetched through FileVersionUtil.GetReferencedRevisionsFromServer and
 * filtered by RemoveManualAddedFiles. With useRelatedDwf set, both first call
 * FileVersionUtil.GetAssociatedDwfFiles to split the input into files with and without a DWF
 * viewable.
 */
using System.Collections.Generic;

using Connectivity.Common.BatchPlot;

using Cons = Autodesk.Connectivity.WebServices;
namespace Connectivity.Explorer.BatchPlot 
{
    public static class DefaultRelatedFileVersionHandler
    {
        public static Dictionary<Services.Document.FileVersion, List<Services.Document.FileVersion>> GetRelatedFiles(List<Services.Document.FileVersion> files, bool useRelatedDwf)
        {
            Dictionary<Services.Document.FileVersion, List<Services.Document.FileVersion>> relatedFilesDic = new Dictionary<Services.Document.FileVersion, List<Services.Document.FileVersion>>();
            List<Services.Document.FileVersion> tmpList = new List<Services.Document.FileVersion>();
            //DWF on DWG
            if (useRelatedDwf)
            {
                List<Services.Document.FileVersion> wFiles = new List<Services.Document.FileVersion>();
                // wFiles receives each input file that has no matching DWF, and those are mapped
                // to themselves; files with one are mapped to their DWF. For example, with A.dwg
                // having A.dwg.dwf and B.dwg having none, the result is {A.dwg: [A.dwg.dwf],
                // B.dwg: [B.dwg]}.
                Dictionary<Services.Document.FileVersion, Services.Document.FileVersion> dwfs = FileVersionUtil.GetAssociatedDwfFiles(files, ref wFiles);

                if (wFiles.Count > 0)
                {
                    foreach (Services.Document.FileVersion wFile in wFiles)
                    {
                        tmpList = new List<Services.Document.FileVersion>();
                        tmpList.Add(wFile);
                        // The indexer is used rather than Add, so a repeated key overwrites its
                        // earlier entry instead of throwing.
                        relatedFilesDic[wFile] = tmpList;
                    }
                }

                foreach (Services.Document.FileVersion s_fv in dwfs.Keys)
                {
                    tmpList = new List<Services.Document.FileVersion>();
                    tmpList.Add(dwfs[s_fv]);
                    relatedFilesDic[s_fv] = tmpList;
                }
            }
            else
            {
                foreach (Services.Document.FileVersion fv in files)
                {
                    tmpList = new List<Services.Document.FileVersion>();
                    tmpList.Add(fv);
                    relatedFilesDic[fv] = tmpList;
                }
            }
           
            return relatedFilesDic;
        }


        public static Dictionary<Services.Document.FileVersion, List<Services.Document.FileVersion>> GetReferencedFiles(List<Services.Document.FileVersion> files, bool useRelatedDwf, PlotableObjectSettings settings)
        {
            List<Services.Document.FileVersion> allFiles = new List<Services.Document.FileVersion>();
            List<Services.Document.FileVersion> cloakedFiles = new List<Services.Document.FileVersion>();
            foreach (Services.Document.FileVersion file in files)
            {
                // Cloaked files are kept out of the server queries below and are added back at the
                // end with a null list.
                if (!file.File.Cloaked)
                {
                    allFiles.Add(file);
                }
                else
                {
                    cloakedFiles.Add(file);
                }
            }

            Dictionary<Services.Document.FileVersion, List<Services.Document.FileVersion>> depFilesDict = new Dictionary<Services.Document.FileVersion, List<Services.Document.FileVersion>>();
            Dictionary<Services.Document.FileVersion, List<Services.Document.FileVersion>> allDepFiles = new Dictionary<Services.Document.FileVersion, List<Services.Document.FileVersion>>();
            //DWF on DWG
            if (useRelatedDwf)
            {
                List<Services.Document.FileVersion> noDwfFiles = new List<Services.Document.FileVersion>();
                Dictionary<Services.Document.FileVersion, Services.Document.FileVersion> dwfFiles = FileVersionUtil.GetAssociatedDwfFiles(allFiles, ref noDwfFiles);

                //get dependencies.
                depFilesDict = FileVersionUtil.GetReferencedRevisionsFromServer(noDwfFiles, settings, null, new FileVersionUtil.FilterFilesHandler (FileVersionUtil.RemoveManualAddedFiles));
                // Only files without an associated DWF are expanded into their references, and
                // manually added child references are stripped by RemoveManualAddedFiles before
                // the lists are copied in.
                foreach (Services.Document.FileVersion fv in depFilesDict.Keys)
                {
                    allDepFiles[fv] = depFilesDict[fv];
                }

                //Each associated dwf file is added as its own entry.
                foreach (Services.Document.FileVersion wFv in dwfFiles.Keys)
                {
                    List<Services.Document.FileVersion> tmp = new List<Services.Document.FileVersion>();
                    tmp.Add(dwfFiles[wFv]);
                    // Unlike GetRelatedFiles, the key here is the DWF itself rather than the
                    // source file, so a source file with a DWF does not appear as a key in the
                    // result.
                    allDepFiles[dwfFiles[wFv]] = tmp;
                }
            }
            else
            {
                allDepFiles = FileVersionUtil.GetReferencedRevisionsFromServer(allFiles, settings, null, new FileVersionUtil.FilterFilesHandler(FileVersionUtil.RemoveManualAddedFiles));
            }

            //because those cloaked files are not in allDepFiles. add them to allDepFiles with value null.
            foreach (Services.Document.FileVersion fv in cloakedFiles)
            {
                // The indexer overwrites, so a cloaked file always ends up with a null value even
                // if an earlier step gave it a list; null, not an empty list, marks it.
                allDepFiles[fv] = null;
            }
            return allDepFiles;
        }

    }
}
