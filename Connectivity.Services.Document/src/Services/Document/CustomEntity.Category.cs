namespace Connectivity.Services.Document
{
    public partial class CustomEntity
    {
        /// <summary> The object's category (none until set). </summary>
        public EntityCategoryInfo CategoryInfo { get; set; } = new EntityCategoryInfo(0, null);

        /// <summary> The object's lifecycle (none until set). </summary>
        public EntityLifecycleInfo LifecycleInfo { get; set; } = new EntityLifecycleInfo(0, 0, null, true);
    }
}
