using System;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// This interface is used to control the ConfigureNotification Control
    /// </summary>
    public interface IConfigureNotificationController
    {
        /// <summary>
        /// This Method returns all transition names for the given scenario
        /// </summary>
        /// <returns>
        /// Returns string array with transition names.
        /// </returns>
        String[] getTransitions();

        /// <summary>
        /// This method returns all the roles configured against the given transition name.
        /// </summary>
        /// <param name="transition">
        /// Transition name for which notify roles to be retrieved
        /// </param>
        /// <returns>
        /// Returns an array with configured notify roles
        /// </returns>
        Object[] getRolesAndNotificationStatus(String transition);

        /// <summary>
        /// This Method updates role(s) configured for a specific transition in the vault.
        /// </summary>
        /// <param name="transitionName">
        /// Transition at which to be updated
        /// </param>
        /// <param name="rolesAndNotifyArray">
        /// Updated ChangeOrderProcessUserGroup (role) and notify combination list. 
        /// </param>
        void updateNotifyStatusForTransistion(String transitionName, Object[] rolesAndNotifyArray);
    }
}
