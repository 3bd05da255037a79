namespace Autodesk.DataManagement.Client.Framework.Forms.Services
{
    /// <summary> Per-user preferences by category and name, written on Save. </summary>
    public interface IApplicationPreferencesService
    {
        T Get<T>(string categoryName, string prefName, T defaultValue);
        void Set(string categoryName, string prefName, object prefValue);
        void Save();
    }
}
