/*
 * Holds one property's set id, numeric id, display name and id name, and whether an empty value is
 * allowed (false unless given); every property stays settable after construction.
 */
namespace Connectivity.Services.BOM.Inventor
{
    public class PropertyInfo
    {
        public PropertyInfo(PropertySetIdEnum setId, int id, string displayName, string idName, bool allowEmpty = false)
        {
            this.SetId = setId;
            this.Id = id;
            this.DisplayName = displayName;
            this.IdName = idName;
            this.AllowEmpty = allowEmpty;
        }
        public PropertySetIdEnum SetId { get; set; }
        public int Id { get; set; }
        public string DisplayName { get; set; }
        public string IdName { get; set; }
        public bool AllowEmpty { get; set; }
    }
}
