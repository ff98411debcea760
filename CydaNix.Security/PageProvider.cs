/*
 * Defines the abstract contract for storing page-to-role assignments. It covers creating and
 * deleting pages, adding pages to roles and removing them, and lookups in both directions: pages
 * for a role and roles for a page.
 */
using CydaNix.Security.Configuration;

namespace CydaNix.Security
{
    public abstract class PageProvider
    {
        /// <summary>
        /// The field initializer runs before the base and constructor bodies, so the store is set
        /// before any derived constructor code runs.
        /// </summary>
        public ConfigDataStore configDataStore = Configuration.Instances.ConfigDataStore;

        protected PageProvider()
        {
        }

        public abstract string ApplicationName { get; set; }

        public abstract void AddPagesToRoles(string[] PagesToAdd, string[] Roles);

        public abstract void CreatePage(string PageName);

        public abstract bool DeletePage(string PageName, bool DeleteOnlyIfPageIsEmpty);

        public abstract string[] FindPagesInRole(string RoleName);

        public abstract string[] GetAllPages();

        public abstract string[] GetPagesInRole(string RoleName);

        public abstract bool IsPageInRole(string PageName, string RoleName);

        public abstract void RemovePagesFromRoles(string[] PagesToRemove, string[] Roles);

        public abstract bool PageExists(string PageName);

        public abstract string[] GetRolesForPage(string PageName);
    }
}
