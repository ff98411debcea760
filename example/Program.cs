using System;
using CydaNix.Security;
using CydaNix.Security.Configuration;

namespace CydaNix.Example
{
    /// <summary>
    /// Does the host's part: reads the settings through the shared store (on a first run it asks
    /// and opens the Configure dialog), then signs in the user named on the command line, creating
    /// the account first when there is none, and prints the outcome and the user's roles.
    /// </summary>
    class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.WriteLine("usage: Example.exe USER PASSWORD");
                return 2;
            }
            string user = args[0], password = args[1];

            Instances.ConfigDataStore.ReadSettings();
            if (Instances.ConfigDataStore.ConfigStorage.DatabaseServer == null)
            {
                Console.WriteLine("The application is not configured.");
                return 1;
            }

            SqlMembershipProvider membership = new SqlMembershipProvider();
            if (membership.GetUser(user, false) == null)
            {
                MembershipCreateStatus status;
                membership.CreateUser(user, password, user + "@localhost", "", "", true, out status);
                Console.WriteLine("Created the account " + user + ": " + status);
            }

            bool signedIn = membership.ValidateUser(user, password);
            Console.WriteLine(signedIn ? "Signed in as " + FormsSecurity.FormIdentity.Name : "Sign-in refused for " + user);
            Console.WriteLine("Roles: " + string.Join(", ", new SqlRoleProvider().GetRolesForUser(user)));
            return signedIn ? 0 : 1;
        }
    }
}
