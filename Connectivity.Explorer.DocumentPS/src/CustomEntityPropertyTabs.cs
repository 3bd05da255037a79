using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.DocumentPS
{
    /// <summary>
    /// The "General" page of a custom object's properties window (registered for
    /// ICustomEntityProperty); the properties window that would fill it is in no part.
    /// </summary>
    public class CustomEntityGeneralTabControl : TabPageControl
    {
        public CustomEntityGeneralTabControl()
        {
            Text = "General";
        }
    }

    /// <summary>
    /// The "Security" page of a custom object's properties window (registered for
    /// ICustomEntityProperty); the properties window that would fill it is in no part.
    /// </summary>
    public class CustomEntitySecurityControl : TabPageControl
    {
        public CustomEntitySecurityControl()
        {
            Text = "Security";
        }
    }
}
