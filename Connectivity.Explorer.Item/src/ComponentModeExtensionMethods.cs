namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// The class to put Item-level extension methods
    /// </summary>
    public static class ComponentModeExtensionMethods
    {
        /// <summary>
        /// Check if the component mode is NEW_MODE or EDIT_MODE
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public static bool IsEditOrNewMode(this ComponentMode mode)
        {
            // Every other mode, including view mode, returns false.
            if (mode == ComponentMode.EDIT_MODE
                || mode == ComponentMode.NEW_MODE)
            {
                return true;
            }
            return false;
        }
    }
}
