using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;


namespace CydaNix.Security
{
    /// <summary>
    /// Accesses a SQL Server database to Add/Remove/Check Users to Roles, and performs other role-related queries.
    /// </summary>
    public class SqlRoleProvider : RoleProvider
    {
        /// <summary>
        /// Set from shared configuration on construction. The ApplicationName property can override
        /// it, and each call sends the current value.
        /// </summary>
        private string _applicationName;
        private String connectionString;

        /// <summary>
        /// Initializes the connection string.
        /// </summary>
        public void Initialize()
        {
            // Reloads both settings from shared configuration. Any application name assigned in
            // the meantime is overwritten.
            connectionString = configDataStore.ConfigStorage.DatabaseConnection;
            _applicationName = configDataStore.ConfigStorage.ApplicationName;
        }

        /// <summary>
        /// Initializes the connection string.
        /// </summary>
        public SqlRoleProvider()
            : base()
        {
            // Called from the constructor so the connection string is ready before any method
            // runs.
            Initialize();
        }

        /// <summary>
        /// Adds the specified users to the specified roles.
        /// </summary>
        /// <param name="UsersToAdd">The users to add to the role.</param>
        /// <param name="Roles">The roles to be added to.</param>
        public override void AddUsersToRoles(string[] UsersToAdd, string[] Roles)
        {
            // A new connection per call, disposed on exit. Calls share no connection or
            // transaction, so a multi-step sequence is not atomic.
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                using (SqlCommand cmd = new SqlCommand("AddUsersToRoles", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    // Users and roles are sent as comma-separated lists, e.g. {"ann","bob"}
                    // becomes "ann,bob", for the procedure to split. Commas inside a name break it
                    // into two names, and a null array throws ArgumentNullException.
                    string UserNames = string.Join(",", UsersToAdd);
                    string RoleNames = string.Join(",", Roles);
                    cmd.Parameters.Add(new SqlParameter("@UserNames", UserNames));
                    cmd.Parameters.Add(new SqlParameter("@RoleNames", RoleNames));
                    cmd.Parameters.Add(new SqlParameter("@ApplicationName", this.ApplicationName));
                    // The UTC time, taken from the clock of the machine running this code.
                    cmd.Parameters.Add(new SqlParameter("@CurrentTimeUtc", DateTime.UtcNow));
                    conn.Open();
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Creates a new role.
        /// </summary>
        /// <param name="RoleName">The name of the role.</param>
        public override void CreateRole(string RoleName)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                using (SqlCommand cmd = new SqlCommand("CreateRole", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("@RoleName", RoleName));
                    cmd.Parameters.Add(new SqlParameter("@ApplicationName", this.ApplicationName));
                    conn.Open();
                    // Errors raised by the procedure, such as a duplicate role if the procedure
                    // rejects one, surface as SqlException.
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Removes an existing role.
        /// </summary>
        /// <param name="RoleName">The name of the role.</param>
        /// <param name="throwOnPopulatedRole">Indicates whether to delete a role with users or not.</param>
        /// <returns>Bool - if the role was successfully deleted.</returns>
        public override bool DeleteRole(String RoleName, bool throwOnPopulatedRole)
        {
            if (throwOnPopulatedRole && GetUsersInRole(RoleName).Length > 0)
                throw new InvalidOperationException("The role still has users.");
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                using (SqlCommand cmd = new SqlCommand("DeleteRole", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("@RoleName", RoleName));
                    cmd.Parameters.Add(new SqlParameter("@ApplicationName", this.ApplicationName));
                    conn.Open();
                    // The delete and the check below run on separate connections, so the result
                    // reflects the role's state at the moment of the check.
                    cmd.ExecuteNonQuery();
                    // Success is judged by asking RoleExists afterwards. The method returns true
                    // only when the role no longer exists for this application.
                    return !RoleExists(RoleName);
                }
            }
        }

        /// <summary>
        /// Finds the users belonging to specified role in the database.
        /// </summary>
        /// <param name="RoleName">The name of the role.</param>
        /// <returns>String - The users belonging to the role.</returns>
        public override String[] FindUsersInRole(String RoleName)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                using (SqlCommand cmd = new SqlCommand("FindUsersInRole", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("@RoleName", RoleName));
                    // The LIKE pattern that matches every name, so all the users of the role come back.
                    cmd.Parameters.Add(new SqlParameter("@UserNameToMatch", "%"));
                    cmd.Parameters.Add(new SqlParameter("@ApplicationName", this.ApplicationName));
                    conn.Open();
                    // UserName values are gathered in the order returned. An empty result gives an
                    // empty array, not null.
                    ArrayList Users = new ArrayList();
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        // A DBNull column becomes "" through ToString rather than throwing.
                        while (reader.Read())
                            Users.Add(reader["UserName"].ToString());
                    }
                    // ToArray with typeof(string) returns a string[], so the as-cast succeeds.
                    return Users.ToArray(typeof(string)) as String[];
                }
            }
        }

        /// <summary>
        /// Gets the applications roles.
        /// </summary>
        /// <returns>String - The roles of the application.</returns>
        public override String[] GetAllRoles()
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                using (SqlCommand cmd = new SqlCommand("GetAllRoles", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("@ApplicationName", this.ApplicationName));
                    conn.Open();
                    // One RoleName per row. An application with no roles yields an empty array.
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
        /// Gets the roles a user belongs to.
        /// </summary>
        /// <param name="UserName">The name of the user.</param>
        /// <returns>String - The roles the user belongs to.</returns>
        public override String[] GetRolesForUser(String UserName)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                using (SqlCommand cmd = new SqlCommand("GetRolesForUser", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("@ApplicationName", this.ApplicationName));
                    cmd.Parameters.Add(new SqlParameter("@UserName", UserName));
                    conn.Open();
                    // Roles for the user within this application only. An unknown user gives an
                    // empty array.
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
        /// Gets the users belonging to the specified role.
        /// </summary>
        /// <param name="RoleName">The role to get the users for.</param>
        /// <returns>String[] - The users of the specified role.</returns>
        public override String[] GetUsersInRole(string RoleName)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                using (SqlCommand cmd = new SqlCommand("GetUsersInRole", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("@RoleName", RoleName));
                    cmd.Parameters.Add(new SqlParameter("@ApplicationName", this.ApplicationName));
                    conn.Open();
                    // Users of the role in the order returned. An unknown role gives an empty
                    // array.
                    ArrayList Users = new ArrayList();
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            Users.Add(reader["UserName"].ToString());
                        }
                    }
                    return Users.ToArray(typeof(string)) as String[];
                }
            }
        }

        /// <summary>
        /// Determines whether or not the specified user is in the specified role.
        /// </summary>
        /// <param name="UserName">The user to search for.</param>
        /// <param name="RoleName">The role to search in.</param>
        /// <returns>Boolean - Determines whether or not the user is in the role.</returns>
        public override bool IsUserInRole(string UserName, string RoleName)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                using (SqlCommand cmd = new SqlCommand("IsUserInRole", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("@UserName", UserName));
                    cmd.Parameters.Add(new SqlParameter("@RoleName", RoleName));
                    cmd.Parameters.Add(new SqlParameter("@ApplicationName", this.ApplicationName));
                    // The procedure's RETURN code is read through a ReturnValue parameter. Only 1
                    // means true; every other code means false.
                    SqlParameter retVal = new SqlParameter();
                    retVal.ParameterName = "@ReturnValue";
                    retVal.Direction = ParameterDirection.ReturnValue;
                    cmd.Parameters.Add(retVal);
                    conn.Open();
                    // ExecuteScalar is used only to run the procedure. Its result is ignored, and
                    // the return parameter is read after completion.
                    cmd.ExecuteScalar();
                    // A DBNull return value would reach Int32.Parse as "" and throw
                    // FormatException.
                    int returnValue = Int32.Parse(cmd.Parameters["@ReturnValue"].Value.ToString());
                    return returnValue == 1;
                }
            }
        }

        /// <summary>
        /// Removes the specified users from the specified roles.
        /// </summary>
        /// <param name="UsersToRemove">The users to remove from the role.</param>
        /// <param name="Roles">The roles the users are to be removed from.</param>
        public override void RemoveUsersFromRoles(string[] UsersToRemove, string[] Roles)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                using (SqlCommand cmd = new SqlCommand("RemoveUsersFromRoles", conn))
                {
                    // Same comma-joined lists as AddUsersToRoles, split again by the procedure.
                    string UserNames = string.Join(",", UsersToRemove);
                    string RoleNames = string.Join(",", Roles);
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("@UserNames", UserNames));
                    cmd.Parameters.Add(new SqlParameter("@RoleNames", RoleNames));
                    cmd.Parameters.Add(new SqlParameter("@ApplicationName", this.ApplicationName));
                    conn.Open();
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Determines whether or not the specified role exists.
        /// </summary>
        /// <param name="RoleName">The name of the role.</param>
        /// <returns>Boolean - Determines whether or not the role exists.</returns>
        public override bool RoleExists(String RoleName)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                using (SqlCommand cmd = new SqlCommand("RoleExists", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("@RoleName", RoleName));
                    cmd.Parameters.Add(new SqlParameter("@ApplicationName", this.ApplicationName));
                    // Same return-code pattern: exactly 1 means the role exists. DeleteRole relies
                    // on this to report success.
                    SqlParameter retVal = new SqlParameter();
                    retVal.ParameterName = "@ReturnValue";
                    retVal.Direction = ParameterDirection.ReturnValue;
                    cmd.Parameters.Add(retVal);
                    conn.Open();
                    cmd.ExecuteScalar();
                    // Parsing the return code throws if the procedure returned no value.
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
            // Every procedure call is scoped by this value, so changing it redirects later calls
            // to another application's roles.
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
