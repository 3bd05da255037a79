namespace JALVIREX.AddIns.FileOperationProviders.Inventor
{
    /// <summary>
    /// The resources of this provider: its icon, which no resource file ships, so the
    /// configuration reports none.
    /// </summary>
    internal class Resource
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("JALVIREX.AddIns.FileOperationProviders.Inventor.Resource", typeof(Resource).Assembly);
                }
                return resourceMan;
            }
        }

        internal static System.Drawing.Icon file
        {
            get { return (System.Drawing.Icon)ResourceManager.GetObject("file"); }
        }
    }
}
