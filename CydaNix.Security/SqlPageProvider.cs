using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;


namespace CydaNix.Security
{
    /// <summary>
    /// Accesses a SQL Server database to Add/Remove/Check Pages to Roles, and performs other page-related queries.
    /// </summary>
    public class SqlPageProvider : PageProvider
    {
        /// <summary>
        /// Set from shared configuration when the object is built. The ApplicationName property can
        /// replace it later, and every call sends whatever value it holds at that moment.
        /// </summary>
        private string _applicationName;
        private String connectionString;

        /// <summary>
        /// Initializes the connection string.
        /// </summary>
        public void Initialize()
        {
            // Reads both settings from the shared configuration store. Calling Initialize again
            // restores both values and discards any name set through ApplicationName.
            connectionString = configDataStore.ConfigStorage.DatabaseConnection;
            _applicationName = configDataStore.ConfigStorage.ApplicationName;
        }

        /// <summary>
        /// Initializes the connection string.
        /// </summary>
        public SqlPageProvider()
            : base()
        {
            // Called from the constructor so every instance has a connection string and
            // application name before its first query.
            Initialize();
        }

        /// <summary>
        /// Adds the specified Pages to the specified roles.
        /// </summary>
        /// <param name="PagesToAdd">The Pages to add to the role.</param>
        /// <param name="Roles">The roles to be added to.</param>
        public override void AddPagesToRoles(string[] PagesToAdd, string[] Roles)
        {
            // Each call opens its own connection and disposes it on exit. No connection is kept
            // between calls, so the provider holds no open database state.
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                using (SqlCommand cmd = new SqlCommand("AddPagesToRoles", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    // Both arrays are flattened into single comma-separated strings, e.g.
                    // {"Home","Admin"} becomes "Home,Admin", and the stored procedure splits them
                    // again. A name that itself contains a comma would therefore arrive as two
                    // names. A null element becomes an empty entry, while a null array makes
                    // string.Join throw ArgumentNullException.
                    string PageNames = string.Join(",", PagesToAdd);
                    string RoleNames = string.Join(",", Roles);
                    cmd.Parameters.Add(new SqlParameter("@PagesNames", PageNames));
                    cmd.Parameters.Add(new SqlParameter("@RoleNames", RoleNames));
                    cmd.Parameters.Add(new SqlParameter("@ApplicationName", this.ApplicationName));
                    // The UTC time comes from the clock of the machine running this code, not from the
                    // database server.
                    cmd.Parameters.Add(new SqlParameter("@CurrentTimeUtc", DateTime.UtcNow));
                    // The connection is opened only after all parameters are built, so it stays
                    // open just for the execute.
                    conn.Open();
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Creates a new page.
        /// </summary>
        /// <param name="PageName">The name of the page.</param>
        public override void CreatePage(string PageName)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                using (SqlCommand cmd = new SqlCommand("CreatePage", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("@PageName", PageName));
                    cmd.Parameters.Add(new SqlParameter("@ApplicationName", this.ApplicationName));
                    conn.Open();
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Removes an existing page.
        /// </summary>
        /// <param name="PageName">The name of the page.</param>
        /// <param name="throwOnPopulatedPage">Indicates whether to delete a page with Pages or Roles assigned.</param>
        /// <returns>Bool - if the page was successfully deleted.</returns>
        public override bool DeletePage(String PageName, bool throwOnPopulatedPage)
        {
            if (throwOnPopulatedPage && GetRolesForPage(PageName).Length > 0)
                throw new InvalidOperationException("The page is still in roles.");
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                using (SqlCommand cmd = new SqlCommand("DeletePage", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("@PageName", PageName));
                    cmd.Parameters.Add(new SqlParameter("@ApplicationName", this.ApplicationName));
                    conn.Open();
                    // Any error raised by the procedure surfaces as a SqlException before this
                    // point, so reaching the return means the call completed without an error.
                    cmd.ExecuteNonQuery();
                    return true;
                }
            }
        }

        /// <summary>
        /// Finds the Pages belonging to specified role in the database.
        /// </summary>
        /// <param name="RoleName">The name of the role.</param>
        /// <returns>String - The Pages belonging to the role.</returns>
        public override String[] FindPagesInRole(String RoleName)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                using (SqlCommand cmd = new SqlCommand("FindPagesInRole", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("@PageName", RoleName));
                    // The LIKE pattern that matches every name, so all the pages of the role come back.
                    cmd.Parameters.Add(new SqlParameter("@PageNameToMatch", "%"));
                    cmd.Parameters.Add(new SqlParameter("@ApplicationName", this.ApplicationName));
                    conn.Open();
                    // Names are collected in the order the procedure returns them. An empty result
                    // gives an empty array, never null.
                    ArrayList Pages = new ArrayList();
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        // ToString on a DBNull column yields an empty string rather than throwing,
                        // so a null name shows up as "".
                        while (reader.Read())
                            Pages.Add(reader["PageName"].ToString());
                    }
                    // ToArray with typeof(string) produces a real string[], so the as-cast does
                    // not yield null.
                    return Pages.ToArray(typeof(string)) as String[];
                }
            }
        }

        /// <summary>
        /// Gets the applications Pages.
        /// </summary>
        /// <returns>String - The Pages of the application.</returns>
        public override String[] GetAllPages()
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                using (SqlCommand cmd = new SqlCommand("GetAllPages", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("@ApplicationName", this.ApplicationName));
                    conn.Open();
                    // Same collection pattern: one PageName per row, and an empty array when the
                    // application has no pages.
                    ArrayList Pages = new ArrayList();
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                            Pages.Add(reader["PageName"].ToString());
                    }
                    return Pages.ToArray(typeof(string)) as String[];
                }
            }
        }

        /// <summary>
        /// Gets the roles a page belongs to.
        /// </summary>
        /// <param name="PageName">The name of the page.</param>
        /// <returns>String - The roles the page belongs to.</returns>
        public override String[] GetRolesForPage(String PageName)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                using (SqlCommand cmd = new SqlCommand("GetRolesForPage", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("@ApplicationName", this.ApplicationName));
                    cmd.Parameters.Add(new SqlParameter("@PageName", PageName));
                    conn.Open();
                    // Collects the RoleName column. A page in no role gives an empty array.
                    ArrayList Roles = new ArrayList();
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                            Roles.Add(reader["RoleName"].ToString());
                    }
                    return Roles.ToArray(typeof(string)) as String[];
                }
            }
        }

        /// <summary>
        /// Gets the Pages belonging to the specified role.
        /// </summary>
        /// <param name="RoleName">The role to get the Pages for.</param>
        /// <returns>String[] - The Pages of the specified role.</returns>
        public override String[] GetPagesInRole(string RoleName)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                using (SqlCommand cmd = new SqlCommand("GetPagesInRole", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("@RoleName", RoleName));
                    cmd.Parameters.Add(new SqlParameter("@ApplicationName", this.ApplicationName));
                    conn.Open();
                    // One PageName per row in the order the procedure returns them. An unknown
                    // role simply gives an empty array.
                    ArrayList Pages = new ArrayList();
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            Pages.Add(reader["PageName"].ToString());
                        }
                    }
                    return Pages.ToArray(typeof(string)) as String[];
                }
            }
        }

        /// <summary>
        /// Determines whether or not the specified Page is in the specified role.
        /// </summary>
        /// <param name="PageName">The Page to search for.</param>
        /// <param name="RoleName">The role to search in.</param>
        /// <returns>Boolean - Determines whether or not the Page is in the role.</returns>
        public override bool IsPageInRole(string PageName, string RoleName)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                using (SqlCommand cmd = new SqlCommand("IsPageInRole", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("@PageName", PageName));
                    cmd.Parameters.Add(new SqlParameter("@RoleName", RoleName));
                    cmd.Parameters.Add(new SqlParameter("@ApplicationName", this.ApplicationName));
                    // The procedure's RETURN code is read through a ReturnValue parameter, not
                    // from a result set. Only 1 maps to true; 0 or any other code maps to false.
                    SqlParameter retVal = new SqlParameter();
                    retVal.ParameterName = "@ReturnValue";
                    retVal.Direction = ParameterDirection.ReturnValue;
                    cmd.Parameters.Add(retVal);
                    conn.Open();
                    // ExecuteScalar only runs the procedure here and its result is discarded. The
                    // return parameter is filled once the call has finished.
                    cmd.ExecuteScalar();
                    // If the value came back as DBNull, ToString would give "" and Int32.Parse
                    // would throw FormatException instead of returning false.
                    int returnValue = Int32.Parse(cmd.Parameters["@ReturnValue"].Value.ToString());
                    return returnValue == 1;
                }
            }
        }

        /// <summary>
        /// Removes the specified Pages from the specified roles.
        /// </summary>
        /// <param name="PagesToRemove">The Pages to remove from the role.</param>
        /// <param name="Roles">The roles the Pages are to be removed from.</param>
        public override void RemovePagesFromRoles(string[] PagesToRemove, string[] Roles)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                using (SqlCommand cmd = new SqlCommand("RemovePagesFromRoles", conn))
                {
                    // Same comma-joined form as AddPagesToRoles, so names containing commas are
                    // split by the procedure, and a null array throws.
                    string PageNames = string.Join(",", PagesToRemove);
                    string RoleNames = string.Join(",", Roles);
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("@PageNames", PageNames));
                    cmd.Parameters.Add(new SqlParameter("@RoleNames", RoleNames));
                    cmd.Parameters.Add(new SqlParameter("@ApplicationName", this.ApplicationName));
                    conn.Open();
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Determines whether or not the specified page exists.
        /// </summary>
        /// <param name="PageName">The name of the page.</param>
        /// <returns>Boolean - Determines whether or not the page exists.</returns>
        public override bool PageExists(String PageName)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                using (SqlCommand cmd = new SqlCommand("PageExists", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("@PageName", PageName));
                    cmd.Parameters.Add(new SqlParameter("@ApplicationName", this.ApplicationName));
                    // Same return-code pattern as IsPageInRole: exactly 1 means the page exists
                    // for this application.
                    SqlParameter retVal = new SqlParameter();
                    retVal.ParameterName = "@ReturnValue";
                    retVal.Direction = ParameterDirection.ReturnValue;
                    cmd.Parameters.Add(retVal);
                    conn.Open();
                    cmd.ExecuteScalar();
                    // A DBNull return value would make this parse throw rather than report false.
                    int returnValue = Int32.Parse(cmd.Parameters["@ReturnValue"].Value.ToString());
                    return returnValue == 1;
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the application to store and retrieve role and membership information.
        /// </summary>
        /// <returns>The name of the application to store and retrieve role and membership information.</returns>
        public override string ApplicationName
        {
            // Every procedure call scopes its work to this value, so changing it redirects all
            // later calls to another application's pages.
            get
            {
                return _applicationName;
            }
            set
            {
                _applicationName = value;
            }
        }
    }
}
