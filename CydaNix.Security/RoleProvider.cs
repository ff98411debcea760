/*
 * Declares the role operations each concrete provider must implement, all abstract. The only
 * shared piece is the configuration store field.
 */
using CydaNix.Security.Configuration;

namespace CydaNix.Security
{
    /// <summary>
    /// Contract for mapping users to roles, parallel to the page provider and sharing the same
    /// configuration store.
    /// </summary>
    public abstract class RoleProvider
    {
        /// <summary>
        /// Each instance reads Configuration.Instances.ConfigDataStore while it is being
        /// constructed, before any derived constructor body runs. The field is public, so it can be
        /// replaced afterwards.
        /// </summary>
        public ConfigDataStore configDataStore = Configuration.Instances.ConfigDataStore;

        protected RoleProvider()
        {
        }

        public abstract string ApplicationName { get; set; }

        public abstract void AddUsersToRoles(string[] UsersToAdd, string[] Roles);

        public abstract void CreateRole(string RoleName);

        public abstract bool DeleteRole(string RoleName, bool throwOnPopulatedRole);

        public abstract string[] FindUsersInRole(string RoleName);

        public abstract string[] GetAllRoles();

        public abstract string[] GetRolesForUser(string UserName);

        public abstract string[] GetUsersInRole(string RoleName);

        public abstract bool IsUserInRole(string UserName, string RoleName);

        public abstract void RemoveUsersFromRoles(string[] UsersToRemove, string[] Roles);

        public abstract bool RoleExists(string RoleName);
    }
}
