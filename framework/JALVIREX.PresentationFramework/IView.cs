namespace JALVIREX.PresentationFramework
{
    /// <summary>A view that is shown for a view model.</summary>
    public interface IView
    {
        object DataContext { get; set; }

        void SetDataContext(object dataContext);
    }
}
