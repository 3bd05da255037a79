namespace Connectivity.Explorer.Framework
{
    public partial class GridDriver
    {
        /// <summary> Takes the object out of the grid's objects (shown from the next Apply). </summary>
        public void DeleteObject(IExplorerObject obj)
        {
            m_objects.Remove(obj);
        }
    }
}
