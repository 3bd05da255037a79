/*
 * Supplies fixed notification settings through the controller interface: three transition names,
 * and a table of role names paired with notification flags. The data model passed to the
 * constructor is stored, and the two getters return literal values.
 */
using System;
using System.Windows.Forms;

namespace Connectivity.Explorer.ChangeOrderFW
{
    public class ConfigureNotificationController : IConfigureNotificationController
    {
        private Object m_dataModel;
        public ConfigureNotificationController(Object dataModel)
        {
            m_dataModel = dataModel;
        }
    
        public string[] getTransitions()
        {
            return new string[] { "Open to Work", "Work to Open", "Work to Review" };
        }

        /// <summary>
        /// The transition argument is not read, so every transition gets the same six entries. Each
        /// entry is a two-element object array holding a role name and a boolean flag, for example
        /// {"Approver", true}.
        /// </summary>
        public Object[] getRolesAndNotificationStatus(string transition)
        {
            return new Object[] { new Object[] { "Change Administrator", true }, new Object[] { "Responsible Engineer", false }, new Object[] { "Approver", true }, new Object[] { "Checker", false }, new Object[] { "Reviewer", true }, new Object[] { "Notification User", false } };
        }

        public void updateNotifyStatusForTransistion(string transitionName, Object[] rolesAndNotifyArray)
        {
            //do nothing
        }
    }
}
