
/*
 * Subclasses CADDependencyData without adding members; its constructor only calls the base one.
 */
namespace BulkUpload.Model
{
  class AcadDependencyData :CADDependencyData
  {
    public AcadDependencyData()
      : base()
    {
    }
  }
}
