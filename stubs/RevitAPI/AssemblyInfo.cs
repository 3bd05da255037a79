// Plain stand-in for the Autodesk.Revit.* host API: the user-interface stand-in (RevitAPIUI) sets
// the active view in the stand-in model.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("RevitAPIUI")]
