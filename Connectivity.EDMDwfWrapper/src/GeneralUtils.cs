/*
 * Static helpers that drive an embedded DWF viewer through its named command collection.
 * GetCommandObject walks the composite viewer's Commands collection to find a command by name. The
 * SetupCommand helpers then change that command's toggled, visible or enabled state, while
 * ExecuteCommand and ExecuteCommandEx run commands directly. RemovePalettes uses the toggle helper
 * to close side bands and pick toolbars, and it chooses the animation toolbar from the open
 * document's name. SetDefaultViewer moves the camera to a fixed standard view. Many helpers
 * swallow exceptions, so a missing command or a failed COM call leaves the viewer unchanged
 * instead of throwing.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Interop.AdCommon;
using Interop.DwfComApi;
using Interop.EModelViewer;
namespace Connectivity.EDMDwfWrapper
{
    public static class GeneralUtils
    {
        //Remove Palletes/Toolbars
        [System.CLSCompliant(false)]
        public static void RemovePalettes(IAdDwfViewer viewer)
        {
            if (viewer == null)
            {
                return;
            }

            // Disable Palettes and Side panels
            SetupCommandToggle(viewer, "PROPERTIESBAND", false);
            SetupCommandToggle(viewer, "CONTENTSBAND", false);
            SetupCommandToggle(viewer, "SEARCHBAND", false);
            SetupCommandToggle(viewer, "MARKUPSBAND", false);
            SetupCommandToggle(viewer, "THUMBNAILSBAND", false);
            SetupCommandToggle(viewer, "LISTVIEWBAND", false);
            SetupCommandToggle(viewer, "CROSSSECTIONSBAND", false);
            SetupCommandToggle(viewer, "MODELBAND", false);
            SetupCommandToggle(viewer, "VIEWSBAND", false);
            SetupCommandToggle(viewer, "LAYERSBAND", false);
            SetupCommandToggle(viewer, "OBJECTPROPERTIESBAND", false);
            SetupCommandToggle(viewer, "SECTIONPROPERTIESBAND", false);
            SetupCommandToggle(viewer, "MARKUPPROPERTIESBAND", false);
            SetupCommandToggle(viewer, "DATABAND", false);
            SetupCommandToggle(viewer, "TEXTBAND", false);
            SetupCommandToggle(viewer, "ANIMATIONBAND", false);

            // Show or hide Toolbars
            SetupCommandToggle(viewer, "LAYOUTTOOLBAR", true);
            SetupCommandToggle(viewer, "PALETTESTOOLBAR", false);
            SetupCommandToggle(viewer, "REVIEWTOOLBAR", true);
            SetupCommandToggle(viewer, "SEARCHTOOLBAR", false);
            SetupCommandToggle(viewer, "STANDARDTOOLBAR", false);
            SetupCommandToggle(viewer, "VIEWTOOLBAR", true);

            // Show animation toolbar only for .ipn.dwf / .ipn.dwfx files
            IAdECompositeViewer compositeViewer = viewer.ECompositeViewer as IAdECompositeViewer;

            // Both strings are upper-cased and compared ordinally, which makes the suffix test
            // ignore case. For example, "Gear.ipn.dwfx" becomes "GEAR.IPN.DWFX". That fails the
            // ".IPN.DWF" test because it ends in X, but it matches ".IPN.DWFX", so the animation
            // toolbar is turned on.
            string file = compositeViewer.DocumentName.ToUpper();
            string ext1 = ".ipn.dwf".ToUpper();
            string ext2 = ".ipn.dwfx".ToUpper();

            if (file.EndsWith(ext1, StringComparison.Ordinal) ||
                file.EndsWith(ext2, StringComparison.Ordinal))

            {
                SetupCommandToggle(viewer, "ANIMATIONTOOLBAR", true);
            }
            else
            {
                SetupCommandToggle(viewer, "ANIMATIONTOOLBAR", false);
            }
        }

        /// <summary>
        /// Switch the control to default Isometric view with perspective projection off.
        /// This is done to have a consistent default view.
        /// </summary>
        [System.CLSCompliant(false)]
        public static void SetDefaultViewer(IAdDwfViewer viewer)
        {
            if (viewer == null)
            {
                return;
            }

            // Any exception from the COM calls below ends the method quietly and skips the
            // remaining steps.
            try
            {
                // Each step casts with as and returns early on null. A viewer with no current
                // section, or whose section is not an eModel section type, is left as it is.
                IAdECompositeViewer compositeViewer = viewer.ECompositeViewer as IAdECompositeViewer;
                if (compositeViewer == null)
                {
                    return;
                }

                IAdSection section = compositeViewer.Section as IAdSection;
                if (section == null)
                {
                    return;
                }

                CAdEModelSectionType emodelSection = section.SectionType as CAdEModelSectionType;
                if (emodelSection == null)
                {
                    return;
                }

                IAdEModelSectionType2 emodelSection2 = emodelSection as IAdEModelSectionType2;

                // The current smooth-transition setting is remembered and switched off only around
                // the view change. This lets the jump to the standard view happen without an
                // animated camera move, and the setting is then put back to its earlier value.
                bool prevSmoothTransition = emodelSection2.SmoothCameraTransitionsEnabled;

                if (prevSmoothTransition)
                {
                    emodelSection2.SmoothCameraTransitionsEnabled = false;
                }

                viewer.ExecuteCommand("STANDARD_VIEW_FRONTTOPRIGHT");

                if (prevSmoothTransition)
                {
                    emodelSection2.SmoothCameraTransitionsEnabled = true;
                }

                // The integer argument goes to the viewer unchanged, after the smooth-transition
                // setting has been restored.
                viewer.ExecuteCommandEx("PERSPECTIVE", 0x10000);
            }
            catch (Exception)
            {
                // Dont handle anything now.
            }
        }

        /// <summary>
        /// Sets the named command's Visible flag from the bool. An unknown name or a COM failure
        /// leaves the viewer unchanged.
        /// </summary>
        private static void SetupCommandVisible(IAdDwfViewer viewer, string commandStr, bool allowEdit)
        {
            try
            {
                //Hides the command all together
                IAdCommand command = GetCommandObject(viewer.ECompositeViewer as IAdECompositeViewer, commandStr);
                if (command != null)
                {
                    command.Visible = allowEdit;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sets Toggled on the named command, which is how RemovePalettes opens or closes bands and
        /// toolbars. An unknown name or any exception is ignored.
        /// </summary>
        private static void SetupCommandToggle(IAdDwfViewer viewer, string commandStr, bool allowEdit)
        {
            try
            {
                IAdCommand command = GetCommandObject(viewer.ECompositeViewer as IAdECompositeViewer, commandStr);
                if (command != null)
                {
                    command.Toggled = allowEdit;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sets Enabled on the named command. When the lookup finds nothing, the name is written to
        /// the console, and exceptions are discarded.
        /// </summary>
        private static void SetupCommandEnable(IAdDwfViewer viewer, string commandStr, bool enable)
        {
            try
            {
                IAdCommand command = GetCommandObject(viewer.ECompositeViewer as IAdECompositeViewer, commandStr);
                if (command != null)
                {
                    command.Enabled = enable;
                }
                else
                {
                    Console.WriteLine(commandStr);
                }
            }
            catch
            {
            }
        }

        //Get and Execute commands
        [System.CLSCompliant(false)]
        public static IAdCommand GetCommandObject(IAdECompositeViewer compositeViewer, String commandToSearchFor)
        {
            // Null is returned for a null viewer, a null or empty name, no match, or any exception
            // during the walk.
            IAdCommand command = null;
            int i = 0;

            if (compositeViewer == null || commandToSearchFor == null || commandToSearchFor.Equals(string.Empty)) return null;

            try
            {
                IAdCollection commands = compositeViewer.Commands as IAdCollection;
                
                foreach (IAdCommand com in commands)
                {
                    // The counter is increased before the lookup, so items are addressed by
                    // position starting at 1. For example, the third command enumerated is
                    // compared using get_ItemName(3). Both names are lower-cased, so
                    // "propertiesband" matches "PROPERTIESBAND".
                    i++;
                    if (commands.get_ItemName(i).ToLower() == commandToSearchFor.ToLower())
                    {
                        command = com;
                        // The first match wins, so later commands with the same name are never
                        // checked.
                        break;
                    }
                }
            }
            catch
            {
                command = null;
            }
            return command;
        }

        //Check for 3D model file
        [System.CLSCompliant(false)]
        public static bool CheckFor3DFile(IAdECompositeViewer compositeViewer)
        {
            if (!Path.HasExtension(".dwf") && !Path.HasExtension(".dwfx")) return false;

            IAdSection section = (IAdSection)compositeViewer.Section;
            if (section == null)
            {
                return false;
            }

            // The section type's Name is compared with the eModel type name ignoring case, and
            // only an exact match yields true.
            return string.Compare(((IAdSectionType)section.SectionType).Name, "com.autodesk.dwf.eModel", true) == 0;
        }

        public static MakupType GetMarkupType(string markupType)
        {
            // Matching is exact and case-sensitive against fixed labels, and several labels share
            // one category. For example, "Ellipse" and "Rectangle" both give FreehandRectangle.
            // Null or any unlisted label falls through to None.
            switch (markupType)
            {
                case "Circle Callout":
                case "Rectangle Callout":
                case "Triangle Callout":
                case "Rectangle Callout Cloud":
                case "Circle Callout Cloud":
                case "Triangle Callout Cloud":
                case "Rectangle Callout Polycloud":
                case "Circle Callout Polycloud":
                case "Triangle Callout Polycloud":
                case "Cloud":
                    return MakupType.CloudRectangle;

                case "Freehand":
                case "Line":
                case "Polyline":
                case "FreehandHighlighter":
                    return MakupType.Line;

                case "Rectangle":
                case "Ellipse":
                    return MakupType.FreehandRectangle;

                case "RectangleHighlighter":
                    return MakupType.RectangleHighter;

                case "PolyLine Measurement":
                case "Length Measurement":
                case "Angle Measurement":
                case "Radius Measurement":
                case "Point Location":
                case "Relative Distance Measurement":
                case "Dimension":
                    return MakupType.Dimension;

                case "Area Measurement":
                    return MakupType.Area;

                case "Text":
                    return MakupType.Text;

                case "Stamp":
                    return MakupType.Stamps;

                default:
                    return MakupType.None;
            }
        }

        #region Command Helpers

        /// <summary>
        /// Helper funcion to execute command safely.
        /// </summary>
        [System.CLSCompliant(false)]
        public static void ExecuteCommand(IAdDwfViewer3 viewer, string command)
        {
            // Null or empty commands are skipped. The name is upper-cased before it is sent, so
            // "perspective" runs as "PERSPECTIVE", and any failure inside the viewer is discarded.
            if (command == null || command == string.Empty) return;

            try
            {
                viewer.ExecuteCommand(command.ToUpper());
            }
            catch
            {
            }
        }

        /// <summary>
        /// Helper funcion to execute command safely.
        /// </summary>
        [System.CLSCompliant(false)]
        public static void ExecuteCommandEx(IAdDwfViewer3 viewer, string command, int intval)
        {
            // Follows the same rules as ExecuteCommand, and the integer is forwarded to the viewer
            // unchanged.
            if (command == null || command == string.Empty) return;

            try
            {
                viewer.ExecuteCommandEx(command.ToUpper(), intval);
            }
            catch
            {
            }
        }

        #endregion

        [System.CLSCompliant(false)]
        public static IAdCollection GetSelectionContent(IAdECompositeViewer viewer)
        {
            try
            {
                // The argument 3 is passed to get_Objects as is. A null viewer, a missing section
                // or a failed cast makes this return null, and so does a result that is not an
                // IAdCollection.
                return ((IAdContent3)((IAdSection)viewer.Section).Content).get_Objects(3) as IAdCollection;
            }
            catch
            {
                return null;
            }
        }
    }
}
