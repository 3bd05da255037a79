/*
 * Code-behind for a view deriving from ViewBase, whose constructor only builds the layout declared
 * in the paired XAML.
 */
using System.Windows;
using JALVIREX.PresentationFramework;

namespace JALVIREX.Testing.TestPlugins.Composed.Views
{
   /////////////////////////////////////////////////////////////////////////////////////////////////
   // EditFileReferenceView - Edit file reference UI
   /////////////////////////////////////////////////////////////////////////////////////////////////
   public partial class EditFileReferenceView : ViewBase
   {
      public EditFileReferenceView()
      {
         // InitializeComponent creates the XAML-declared elements, so it must run before any of
         // them are used.
         InitializeComponent();
      }
   }
}
