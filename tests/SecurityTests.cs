/*
 * Tests the membership, role and page providers against settings prepared by StandIn.Settings,
 * along with CryptoString, FormsIdentity and FormsSecurity. A test that changes a setting through
 * Instances.ConfigDataStore.ConfigStorage then builds a new provider to check the effect. This
 * shows a provider keeps the settings that were in force when it was made. WithUser gives most
 * tests their start: fresh settings and one account with password Secret-1 and answer blue.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using CydaNix.Security;
using CydaNix.Security.Configuration;
using Xunit;

namespace CydaNix.Tests
{
    public class SecurityTests
    {
        /// <summary>
        /// Every account gets the same password, question and answer and is approved, so only name
        /// and email vary, which is all the uniqueness checks need.
        /// </summary>
        static MembershipUser Create(SqlMembershipProvider provider, string name, string email, out MembershipCreateStatus status)
        {
            return provider.CreateUser(name, "Secret-1", email, "Favourite colour?", "blue", true, out status);
        }

        /// <summary>
        /// Settings come first so the provider below is made with them. The Success assert stops a
        /// test at once if setup failed.
        /// </summary>
        static SqlMembershipProvider WithUser(string name)
        {
            StandIn.Settings();
            SqlMembershipProvider provider = new SqlMembershipProvider();
            MembershipCreateStatus status;
            Create(provider, name, name + "@example.com", out status);
            Assert.Equal(MembershipCreateStatus.Success, status);
            return provider;
        }

        [Fact]
        public void EncryptsPasswordsForEveryStoredFormat()
        {
            // Both stored formats are tried to show EncryptPassword and DecryptPassword work
            // whatever PasswordFormatDefault is.
            foreach (MembershipPasswordFormat format in new[] { MembershipPasswordFormat.Clear, MembershipPasswordFormat.Encrypted })
            {
                // The provider is built only after the format is set, so it takes this format.
                StandIn.Settings().PasswordFormatDefault = (int)format;
                SqlMembershipProvider provider = new SqlMembershipProvider();

                string encrypted = provider.EncryptPassword("Secret-1", "salt-one");
                Assert.NotEqual("Secret-1", encrypted);
                // The same password under a different salt encrypts to a different string.
                Assert.NotEqual(encrypted, provider.EncryptPassword("Secret-1", "salt-two"));
                Assert.Equal("Secret-1", provider.DecryptPassword(encrypted, "salt-one"));
                // A non-ASCII character survives the string round trip.
                Assert.Equal("Sécret-1", provider.DecryptPassword(provider.EncryptPassword("Sécret-1", "salt-one"), "salt-one"));

                // The byte overloads take and return raw bytes; UTF-8 is only how the test turns
                // text into bytes.
                byte[] bytes = provider.EncryptPassword(Encoding.UTF8.GetBytes("Sécret-2"));
                Assert.Equal("Sécret-2", Encoding.UTF8.GetString(provider.DecryptPassword(bytes)));
            }
        }

        [Fact]
        public void GeneratesRandomLettersAndDigits()
        {
            // Fifty strings, each from 6 to 8 characters long, both ends included.
            string[] generated = Enumerable.Range(0, 50).Select(i => CryptoString.Generate(6, 8)).ToArray();
            Assert.All(generated, s => Assert.InRange(s.Length, 6, 8));
            Assert.All(generated, s => Assert.True(s.All(char.IsLetterOrDigit)));
            // Across fifty draws, every length from 6 to 8 appears.
            Assert.Equal(new[] { 6, 7, 8 }, generated.Select(s => s.Length).Distinct().OrderBy(n => n));
            // No two of the fifty strings are equal.
            Assert.Equal(50, generated.Distinct().Count());
            // Equal bounds give exactly that length.
            Assert.Equal(16, CryptoString.Generate(16, 16).Length);
        }

        [Fact]
        public void AnIdentityIsAuthenticatedUntilItsTicketExpires()
        {
            // A ticket made with 60 is live. One made with -1 has already expired, so its identity
            // is not authenticated.
            FormsIdentity live = new FormsIdentity(new FormAuthenticationTicket("ada", true, 60));
            Assert.True(live.IsAuthenticated);
            Assert.Equal("ada", live.Name);
            Assert.False(new FormsIdentity(new FormAuthenticationTicket("ada", true, -1)).IsAuthenticated);
        }

        [Fact]
        public void CreatesAccountsWithUniqueNamesAndEmails()
        {
            // The approval and lock-out defaults are set before the provider is made, so it uses
            // them.
            ConfigStore settings = StandIn.Settings();
            settings.ApprovalStatusDefault = true;
            settings.LockOutStatusDefault = false;
            SqlMembershipProvider provider = new SqlMembershipProvider();
            MembershipCreateStatus status;

            MembershipUser created = Create(provider, "ada", "ada@example.com", out status);
            Assert.Equal(MembershipCreateStatus.Success, status);
            MembershipUser user = provider.GetUser("ada", false);
            Assert.True(created.IsApproved);
            Assert.False(created.IsLockedOut);
            // The account read back agrees with the one CreateUser returned.
            Assert.Equal(user.IsApproved, created.IsApproved);
            Assert.Equal(user.IsLockedOut, created.IsLockedOut);
            Assert.Equal("ada@example.com", user.Email);
            Assert.Equal("Favourite colour?", user.PasswordQuestion);
            // The caller's approval stands over the default.
            Assert.False(provider.CreateUser("cleo", "Secret-1", "cleo@example.com", "", "", false, out status).IsApproved);
            Assert.False(provider.GetUser("cleo", false).IsApproved);
            // While unique emails are required, a taken name and a taken email both give null with
            // UserRejected.
            Assert.Null(Create(provider, "ada", "other@example.com", out status));
            Assert.Equal(MembershipCreateStatus.UserRejected, status);
            Assert.Null(Create(provider, "bola", "ada@example.com", out status));
            Assert.Equal(MembershipCreateStatus.UserRejected, status);

            // Dropping the unique-email rule affects only a provider built afterwards, and that
            // new one accepts the taken email.
            Instances.ConfigDataStore.ConfigStorage.RequiresUniqueEmail = false;
            Assert.NotNull(Create(new SqlMembershipProvider(), "bola", "ada@example.com", out status));
            Assert.Null(provider.GetUser("nobody", false));
        }

        [Fact]
        public void SignsInAndLocksOutAfterTheAllowedFailures()
        {
            SqlMembershipProvider provider = WithUser("ada");

            // Clearing the ticket first shows that a failed sign-in sets none.
            FormsSecurity.FormAuthenticationTicket = null;
            Assert.False(provider.ValidateUser("ada", "wrong"));
            Assert.Null(FormsSecurity.FormAuthenticationTicket);
            // An unknown user fails like a wrong password.
            Assert.False(provider.ValidateUser("nobody", "Secret-1"));
            // A successful sign-in sets a ticket named for the account, and its identity is
            // authenticated.
            Assert.True(provider.ValidateUser("ada", "Secret-1"));
            Assert.Equal("ada", FormsSecurity.FormAuthenticationTicket.Name);
            Assert.True(FormsSecurity.FormIdentity.IsAuthenticated);

            // A right password clears the count; three wrong ones in a row lock the account.
            for (int i = 0; i < 3; i++)
                Assert.False(provider.ValidateUser("ada", "wrong"));
            Assert.True(provider.GetUser("ada", false).IsLockedOut);
            // Once locked, the right password fails too.
            Assert.False(provider.ValidateUser("ada", "Secret-1"));

            Assert.True(provider.UnlockUser("ada"));
            Assert.True(provider.ValidateUser("ada", "Secret-1"));
            // UnlockUser returns false for a name that has no account.
            Assert.False(provider.UnlockUser("nobody"));

            // A password kept in clear format is never matched by an empty one.
            Instances.ConfigDataStore.ConfigStorage.PasswordFormatDefault = (int)MembershipPasswordFormat.Clear;
            SqlMembershipProvider clear = new SqlMembershipProvider();
            // The provider made for clear format changes the password to Secret-2.
            Assert.True(clear.ChangePassword("ada", "Secret-1", "Secret-2"));
            Assert.False(clear.ValidateUser("ada", ""));
        }

        [Fact]
        public void ChangesThePasswordAndTheQuestion()
        {
            SqlMembershipProvider provider = WithUser("ada");

            Assert.False(provider.ChangePassword("ada", "wrong", "Secret-2"));
            Assert.True(provider.ChangePassword("ada", "Secret-1", "Secret-2"));
            Assert.False(provider.ValidateUser("ada", "Secret-1"));
            Assert.True(provider.ValidateUser("ada", "Secret-2"));

            // Changing the question also needs the current password, and the old one is refused.
            Assert.False(provider.ChangePasswordQuestionAndAnswer("ada", "Secret-1", "Pet?", "rex"));
            Assert.True(provider.ChangePasswordQuestionAndAnswer("ada", "Secret-2", "Pet?", "rex"));
            Assert.Equal("Pet?", provider.GetUser("ada", false).PasswordQuestion);
            // The new answer now retrieves the current password.
            Assert.Equal("Secret-2", provider.GetPassword("ada", "rex"));
        }

        [Fact]
        public void GetsAndResetsThePasswordWithTheAnswer()
        {
            SqlMembershipProvider provider = WithUser("ada");

            Assert.Equal("Secret-1", provider.GetPassword("ada", "blue"));
            // A wrong answer gives null from both GetPassword and ResetPassword.
            Assert.Null(provider.GetPassword("ada", "red"));
            Assert.Null(provider.ResetPassword("ada", "red"));

            string reset = provider.ResetPassword("ada", "blue");
            // A reset password is 6 to 12 characters, and it signs in at once.
            Assert.InRange(reset.Length, 6, 12);
            Assert.True(provider.ValidateUser("ada", reset));

            // Wrong answers count toward lock-out like wrong passwords.
            provider.GetPassword("ada", "red");
            provider.ResetPassword("ada", "red");
            provider.GetPassword("ada", "red");
            Assert.True(provider.GetUser("ada", false).IsLockedOut);
            // Once locked, even the right answer gives null.
            Assert.Null(provider.GetPassword("ada", "blue"));

            // Neither works where the settings turn it off.
            ConfigStore settings = Instances.ConfigDataStore.ConfigStorage;
            // Both switches go off, and a new provider takes them.
            settings.PasswordRetrievalEnabled = settings.PasswordResetEnabled = false;
            provider = new SqlMembershipProvider();
            // Unlocking first means the later sign-in is not blocked by the lock-out above.
            Assert.True(provider.UnlockUser("ada"));
            // With retrieval or reset turned off, the calls throw NotSupportedException instead of
            // returning null.
            Assert.Throws<NotSupportedException>(() => provider.GetPassword("ada", "blue"));
            Assert.Throws<NotSupportedException>(() => provider.ResetPassword("ada", "blue"));
            // The password set by the reset still signs in.
            Assert.True(provider.ValidateUser("ada", reset));
        }

        [Fact]
        public void FindsAndPagesUsers()
        {
            SqlMembershipProvider provider = WithUser("user3");
            MembershipCreateStatus status;
            // Together with user3 this makes six accounts, created out of name order.
            foreach (string name in new[] { "user1", "user5", "user2", "user4", "other" })
                Create(provider, name, name + "@example.com", out status);
            int total;

            // Sorted by name, the six are other, user1, user2, user3, user4, user5. Page index 1
            // of size 2 holds user2 and user3, so pages count from zero, and total counts all six.
            MembershipUserCollection page = provider.GetAllUsers(1, 2, out total);
            Assert.Equal(6, total);
            Assert.Equal(new[] { "user2", "user3" }, page.Cast<MembershipUser>().Select(u => u.UserName));
            // 'user%' is a SQL LIKE pattern that matches five names. Index 2 of size 2 starts at
            // the fifth, user5, the only one left.
            page = provider.FindUsersByName("user%", 2, 2, out total);
            Assert.Equal(5, total);
            Assert.Equal("user5", page.Cast<MembershipUser>().Single().UserName);
            // The email pattern matches only the account named other.
            page = provider.FindUsersByEmail("other@%", 0, 10, out total);
            Assert.Equal("other", page[0].UserName);
            Assert.Equal(1, total);

            Assert.Equal("user4", provider.GetUserNameByEmail("user4@example.com"));
            // An email with no account gives null.
            Assert.Null(provider.GetUserNameByEmail("nobody@example.com"));
            provider.GetUser("user3", true);
            // All six accounts count as online.
            Assert.Equal(6, provider.GetNumberOfUsersOnline());
        }

        [Fact]
        public void UpdatesAndDeletesAUser()
        {
            SqlMembershipProvider provider = WithUser("ada");
            MembershipCreateStatus status;
            Create(provider, "bola", "bola@example.com", out status);

            MembershipUser user = provider.GetUser("ada", false);
            user.Email = "ada@example.org";
            user.Comment = "moved";
            user.IsApproved = false;
            // UpdateUser writes back the email, comment and approval changed on the object.
            provider.UpdateUser(user);
            user = provider.GetUser("ada", false);
            Assert.Equal("ada@example.org", user.Email);
            Assert.Equal("moved", user.Comment);
            Assert.False(user.IsApproved);

            user.Email = "bola@example.com";
            // Taking another account's email makes the database refuse the update with a
            // SqlException.
            Assert.Throws<SqlException>(() => provider.UpdateUser(user));

            Assert.True(provider.DeleteUser("ada", true));
            Assert.Null(provider.GetUser("ada", false));
            // Deleting one account leaves the other in place.
            Assert.NotNull(provider.GetUser("bola", false));
        }

        [Fact]
        public void KeepsUsersInRoles()
        {
            SqlMembershipProvider users = WithUser("ada");
            MembershipCreateStatus status;
            Create(users, "bola", "bola@example.com", out status);
            SqlRoleProvider roles = new SqlRoleProvider();

            roles.CreateRole("Clerk");
            roles.CreateRole("Admin");
            // The database, not the provider, refuses a repeated role name with a SqlException.
            Assert.Throws<SqlException>(() => roles.CreateRole("Clerk"));
            Assert.True(roles.RoleExists("Clerk"));
            Assert.False(roles.RoleExists("Pastor"));
            // Role names come back in alphabetical order.
            Assert.Equal(new[] { "Admin", "Clerk" }, roles.GetAllRoles());

            // Every user goes into every role: four memberships in all.
            roles.AddUsersToRoles(new[] { "ada", "bola" }, new[] { "Clerk", "Admin" });
            // An unknown user or an unknown role makes the database throw.
            Assert.Throws<SqlException>(() => roles.AddUsersToRoles(new[] { "nobody" }, new[] { "Clerk" }));
            Assert.Throws<SqlException>(() => roles.AddUsersToRoles(new[] { "ada" }, new[] { "Pastor" }));
            Assert.Equal(new[] { "ada", "bola" }, roles.GetUsersInRole("Clerk"));
            Assert.Equal(new[] { "ada", "bola" }, roles.FindUsersInRole("Clerk"));
            Assert.True(roles.IsUserInRole("ada", "Admin"));

            roles.RemoveUsersFromRoles(new[] { "ada" }, new[] { "Admin" });
            Assert.False(roles.IsUserInRole("ada", "Admin"));
            // Removing the Admin membership leaves only Clerk for this user.
            Assert.Equal(new[] { "Clerk" }, roles.GetRolesForUser("ada"));

            // With true, deleting a role that still has members throws and keeps the role. With
            // false, the role goes along with its memberships.
            Assert.Throws<InvalidOperationException>(() => roles.DeleteRole("Clerk", true));
            Assert.True(roles.RoleExists("Clerk"));
            Assert.True(roles.DeleteRole("Clerk", false));
            Assert.Empty(roles.GetRolesForUser("ada"));
            Assert.Equal(new[] { "Admin" }, roles.GetAllRoles());
        }

        [Fact]
        public void KeepsPagesInRoles()
        {
            // Settings alone are needed, with no user, since pages attach only to roles.
            StandIn.Settings();
            SqlRoleProvider roles = new SqlRoleProvider();
            SqlPageProvider pages = new SqlPageProvider();
            roles.CreateRole("Clerk");
            roles.CreateRole("Admin");

            pages.CreatePage("Enrol");
            pages.CreatePage("Reports");
            // A repeated page name is refused by the database.
            Assert.Throws<SqlException>(() => pages.CreatePage("Enrol"));
            Assert.True(pages.PageExists("Enrol"));
            Assert.Equal(new[] { "Enrol", "Reports" }, pages.GetAllPages());

            // Admin gets both pages and Clerk gets only Enrol.
            pages.AddPagesToRoles(new[] { "Enrol", "Reports" }, new[] { "Admin" });
            pages.AddPagesToRoles(new[] { "Enrol" }, new[] { "Clerk" });
            // Linking a page that does not exist throws.
            Assert.Throws<SqlException>(() => pages.AddPagesToRoles(new[] { "Payroll" }, new[] { "Clerk" }));
            Assert.Equal(new[] { "Enrol", "Reports" }, pages.GetPagesInRole("Admin"));
            Assert.Equal(new[] { "Enrol", "Reports" }, pages.FindPagesInRole("Admin"));
            // Roles for a page come back sorted.
            Assert.Equal(new[] { "Admin", "Clerk" }, pages.GetRolesForPage("Enrol"));
            Assert.True(pages.IsPageInRole("Enrol", "Clerk"));

            pages.RemovePagesFromRoles(new[] { "Enrol" }, new[] { "Clerk" });
            Assert.False(pages.IsPageInRole("Enrol", "Clerk"));
            // Reports still belongs to Admin, but with false it is deleted along with that link.
            Assert.True(pages.DeletePage("Reports", false));
            Assert.False(pages.PageExists("Reports"));
            Assert.Equal(new[] { "Enrol" }, pages.GetPagesInRole("Admin"));
            // Enrol still belongs to Admin, so deleting it with true throws and keeps the page.
            Assert.Throws<InvalidOperationException>(() => pages.DeletePage("Enrol", true));
            Assert.True(pages.PageExists("Enrol"));
        }
    }
}
