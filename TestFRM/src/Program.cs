/*
 * Runs a console tool around an FRMHelper: after a keypress it prints the helper's software
 * version and current project file, then acts on the first command-line argument, which may be
 * "project", "reference" or "redirection". Each subcommand checks its further arguments. The two
 * document subcommands open the document through the helper before they read or replace its
 * references. The helper lives in a using block, so it is disposed on every way out of that block,
 * including the early returns. An exception thrown inside the try is caught and its message
 * printed.
 */
using System;
using System.IO;
using System.Linq;

namespace TestFRM
{
    class Program
    {
        static void Main(string[] args)
        {
            // This first pause happens before any FRMHelper is created, so nothing is read from
            // FRM until a key is pressed.
            System.Console.WriteLine("Press any key to continue ...");
            System.Console.ReadKey();

            try
            {
                using (FRMHelper helper = new FRMHelper())
                {
                    // FRM software version
                    InventorFileReferenceManager.SoftwareVersion swVer = helper.SoftwareVersion;
                    // A null version ends the run before the project or any subcommand is touched;
                    // like every early return here, it also leaves Main without the closing "Press
                    // any key to exit" prompt.
                    if(swVer == null)
                    {
                        System.Console.WriteLine("!ERROR: Failed to get the software version of FRM.");
                        return;
                    }
                    System.Console.WriteLine("\nFRM Software Version:");
                    printSoftwareVersion(swVer);

                    // get current project file
                    string projFile = helper.ProjectFile;
                    System.Console.WriteLine("\nCurrent Project:");
                    System.Console.WriteLine("     " + projFile);

                    // With no arguments the tool only reports the version and project, and Main
                    // returns at once.
                    int argc = args.Count();
                    if(argc == 0)
                    {
                        return;
                    }
                    string subCmd = args[0];
                    // Subcommands are matched by exact, case-sensitive comparison; an unrecognised
                    // first argument matches no branch and the run ends silently at the exit
                    // prompt.
                    if(subCmd == "project")
                    {
                        // switch to another project
                        // <full file path of project file> false/true
                        if(argc <= 1)
                        {
                            System.Console.WriteLine("\nError: please sepecify the new project full path.");
                            return;
                        }
                        string newProjFile = args[1];
                        bool asDefault = false;
                        if(argc > 2)
                        {
                            // asDefault is true only when the third argument is exactly "default";
                            // a third argument of "true" therefore yields false.
                            asDefault = (args[2] == "default") ? true : false;
                        }
                        // The path printed afterwards is the argument as given; helper.ProjectFile
                        // is not read again to confirm the switch.
                        helper.SetProjectFile(newProjFile, asDefault);
                        System.Console.WriteLine("\nNew Project:");
                        System.Console.WriteLine("     " + newProjFile);
                        System.Console.WriteLine("     AsDefault " + asDefault.ToString());
                    }
                    else if(subCmd == "reference")
                    {
                        // get document reference infos
                        // <full file path of document>
                        if (argc <= 1)
                        {
                            System.Console.WriteLine("\nError: please sepecify the document full path.");
                            return;
                        }
                        string docPath = args[1];
                        if (docPath == null)
                        {
                            return;
                        }
                        // Only paths ending in ".dwg" in any letter case get the IsInventorDWG
                        // check, since ToLower turns "Part.DWG" into ".dwg" for the comparison;
                        // other extensions go straight to OpenDoc. A path shorter than four
                        // characters makes Substring throw, and the outer catch reports it.
                        if(docPath.Substring(docPath.Length - 4).ToLower() == ".dwg")
                        {
                            if(!helper.IsInventorDWG(docPath))
                            {
                                System.Console.WriteLine("\nError: not an Inventor dwg file.");
                                return;
                            }
                        }
                        // Each of the three checked failure results prints a message and returns;
                        // any other result goes on to list the references.
                        FRMHelper.FileOpenResult openResult = helper.OpenDoc(docPath);
                        if (openResult == FRMHelper.FileOpenResult.Failure)
                        {
                            System.Console.WriteLine("\nERROR: Failed to open document " + docPath);
                            return;
                        }
                        else if (openResult == FRMHelper.FileOpenResult.NewerVersionFile)
                        {
                            System.Console.WriteLine("\nERROR: the document was generated with newer version of Inventor " + docPath);
                            return;
                        }
                        else if(openResult == FRMHelper.FileOpenResult.InvalidFile)
                        {
                            System.Console.WriteLine("\nERROR: invalid inventor document "+ docPath);
                            return;
                        }
                        System.Console.WriteLine("\nDocument references:");
                        // printReferences reads the helper's reference cache for the document that
                        // was just opened.
                        printReferences(helper);
                    }
                    else if(subCmd == "redirection")
                    {
                        // update or get redirection information
                        // <full file path of document> get/set <full file path for redirection stream>
                        if (argc <= 1)
                        {
                            System.Console.WriteLine("\nError: please sepecify the document full path.");
                            return;
                        }
                        string docPath = args[1];
                        if (docPath == null)
                        {
                            return;
                        }
                        if (docPath.Substring(docPath.Length - 4).ToLower() == ".dwg")
                        {
                            if (!helper.IsInventorDWG(docPath))
                            {
                                System.Console.WriteLine("\nError: not an Inventor dwg file.");
                                return;
                            }
                        }
                        FRMHelper.FileOpenResult openResult = helper.OpenDoc(docPath);
                        if (openResult == FRMHelper.FileOpenResult.Failure)
                        {
                            System.Console.WriteLine("\nERROR: Failed to open document " + docPath);
                            return;
                        }
                        else if (openResult == FRMHelper.FileOpenResult.NewerVersionFile)
                        {
                            System.Console.WriteLine("\nERROR: the document was generated with newer version of Inventor " + docPath);
                            return;
                        }
                        else if (openResult == FRMHelper.FileOpenResult.InvalidFile)
                        {
                            System.Console.WriteLine("\nERROR: invalid inventor document " + docPath);
                            return;
                        }
                        // The flag is true only when the third argument is exactly "get". Any
                        // other third argument, such as "set", takes the branch that writes a new
                        // stream. With no third argument, argc is 2, so redirectPath below is null
                        // and the command stops there.
                        bool isGetRedirectionStream = (((argc > 2) ? args[2] : null) == "get") ? true : false;
                        string redirectPath = ((argc > 3) ? args[3] : null);
                        // The fourth argument is required by both modes: it is the output file for
                        // get and the input file for set.
                        if(redirectPath == null)
                        {
                            System.Console.WriteLine("\nERROR: please sepecify the full path for redirection stream.");
                            return;
                        }
                        if(isGetRedirectionStream)
                        {
                            string redirectionStream = helper.RedirectionInfo;
                            // A null or empty stored stream is replaced by one from
                            // helper.GenerateRedirectionInfo before anything is written.
                            if(string.IsNullOrEmpty(redirectionStream))
                            {
                                System.Console.WriteLine("\nNothing in the redirection stream. Will generate a new one");
                                redirectionStream = helper.GenerateRedirectionInfo();
                            }
                            // WriteAllText replaces any existing file at redirectPath.
                            System.IO.File.WriteAllText(redirectPath, redirectionStream);
                            System.Console.WriteLine("\nThe redirection steam has been saved into " + redirectPath);
                        }
                        else
                        {
                            // read from predefined xml file and set it as new redirection stream
                            string redirectionStream = System.IO.File.ReadAllText(redirectPath);
                            // File.ReadAllText throws if redirectPath does not exist, and the
                            // outer catch reports it before the stream is assigned.
                            helper.RedirectionInfo = redirectionStream;
                            //update could change the library name, file path, index id. So reopen the document to get new info
                            helper.CloseDoc();
                            openResult = helper.OpenDoc(docPath);
                            if(openResult != FRMHelper.FileOpenResult.Success)
                            {
                                System.Console.WriteLine("\nError: Can't open the updated document.");
                            }
                            System.Console.WriteLine("\nUpdated document references as:");
                            printReferences(helper);
                        }
                    }
                }
            }
            catch(Exception e)
            {
                // Only the message is printed, not the stack trace; after a caught exception Main
                // still reaches the exit prompt.
                System.Console.WriteLine("\nError: " + e.Message);
            }

            System.Console.WriteLine("\nPress any key to exit ...");
            System.Console.ReadKey();
        }

        /// <summary>
        /// Prints one block per cached entry, using only the dictionary values and ignoring the
        /// keys. "Index" shows the string RedirectionId, not RedirectionIndex. "Full File Name"
        /// uses FullFileName, which prefers a new name over the original. "Lib Name" shows
        /// OriginalLibraryPath.
        /// </summary>
        private static void printReferences(FRMHelper helper)
        {
            var dict = helper.GetCacheReferencedFiles();
            foreach(var kvp in dict)
            {
                ReferenceFileCacheEntry refFileInfo = kvp.Value;
                System.Console.WriteLine("-----------------------------------------");
                System.Console.WriteLine("     Index: " + refFileInfo.RedirectionId);
                System.Console.WriteLine("     Full File Name: " + refFileInfo.FullFileName);
                System.Console.WriteLine("     Lib Name: " + refFileInfo.OriginalLibraryPath);
                System.Console.WriteLine("     Resolved File Name: " + refFileInfo.ResolvedPath);
                System.Console.WriteLine("     Last Saved Location: " + refFileInfo.LastLocation);
                // A true IsDatabaseRedirection is printed as Native and a false one as Foreign.
                System.Console.WriteLine("     Native or Foreign: " + (refFileInfo.IsDatabaseRedirection ? "Native" : "Foreign"));
                System.Console.WriteLine("     Is Cloud File?: " + (refFileInfo.IsCloudFile ? "Yes" : "No"));
                System.Console.WriteLine("     Drive Token: " + refFileInfo.PermanentDriveId);
            }
        }
        /// <summary>
        /// The caller has already returned on a null version, so the member accesses here run on a
        /// non-null object.
        /// </summary>
        private static void printSoftwareVersion(InventorFileReferenceManager.SoftwareVersion version)
        {
            System.Console.WriteLine("     Major: " + version.Major.ToString());
            System.Console.WriteLine("     Minor: " + version.Minor.ToString());
            System.Console.WriteLine("     Service Pack: " + version.ServicePack.ToString());
            System.Console.WriteLine("     Display Version: " + version.DisplayVersion);
        }
    }
}
