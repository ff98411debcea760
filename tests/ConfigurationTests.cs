/*
 * Tests the settings store, how it saves and reads back, and the Configure dialog that fills it,
 * including the first-start path through ConfigDataStore.ReadSettings. The constructor and Dispose
 * both call StandIn.DeleteSettings, so every test begins and ends with no saved settings. With
 * nothing saved, a read takes the first-start path. Dialog tests pass StandIn.Answering a handler
 * that acts on each form shown while the action runs. The handler fills controls and clicks
 * buttons by name and records what message boxes say. Saved values are then checked through a
 * fresh ConfigDataStore.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;
using CydaNix.Common;
using CydaNix.Security;
using CydaNix.Security.Configuration;
using Xunit;

namespace CydaNix.Tests
{
    /// <summary>
    /// xUnit builds one instance of this class for each test and disposes it afterwards, so the
    /// constructor and Dispose bracket every single test.
    /// </summary>
    public class ConfigurationTests : IDisposable
    {
        public ConfigurationTests()
        {
            // Clearing before the test means a ReadSettings finds nothing saved unless the test
            // itself saved first.
            StandIn.DeleteSettings();
        }

        public void Dispose()
        {
            // Clearing again keeps settings this test saved from reaching the tests that run after
            // it.
            StandIn.DeleteSettings();
        }

        [Fact]
        public void BuildsTheConnectionForEitherLogin()
        {
            // Only server, database, user and password are set, so the first string shows the
            // store's mixed-mode default: SQL login fields present and integrated security off.
            ConfigStore store = new ConfigStore { DatabaseServer = "db1", DatabaseName = "Enrollment", DatabaseUser = "clerk", DatabasePassword = "pw" };
            SqlConnectionStringBuilder mixed = new SqlConnectionStringBuilder(store.DatabaseConnection);
            Assert.Equal("db1", mixed.DataSource);
            Assert.Equal("Enrollment", mixed.InitialCatalog);
            Assert.Equal("clerk", mixed.UserID);
            Assert.Equal("pw", mixed.Password);
            Assert.False(mixed.IntegratedSecurity);

            // With mixed mode off, the same store builds a Windows-login string; the builder
            // reports empty UserID and Password because neither key is in it.
            store.DatabaseMixedAuthenticationMode = false;
            SqlConnectionStringBuilder windows = new SqlConnectionStringBuilder(store.DatabaseConnection);
            Assert.True(windows.IntegratedSecurity);
            Assert.Equal("", windows.UserID);
            Assert.Equal("", windows.Password);
        }

        [Fact]
        public void SavesTheSettingsAndReadsThemBack()
        {
            // A save replaces a longer one before it whole.
            new ConfigDataStore().ConfigStorage = new ConfigStore { ApplicationName = new string('x', 5000) };
            // The second save is far shorter than the 5000-character one, so a read of the old
            // length would fail the ApplicationName check below.
            ConfigStore saved = new ConfigStore { ApplicationName = "Enrolment", DatabaseServer = "localhost", MaxInvalidPasswordAttempt = 4 };
            // Assigning ConfigStorage is what saves. A new ConfigDataStore serves each save and
            // the read, so nothing carries over in memory.
            new ConfigDataStore().ConfigStorage = saved;
            Assert.True(StandIn.SettingsSaved());

            ConfigDataStore store = new ConfigDataStore();
            bool loaded = false;
            // The handler has to be attached before ReadSettings, since the event is raised during
            // that call.
            store.ConfigurationLoaded += (sender, e) => loaded = true;
            store.ReadSettings();
            Assert.True(loaded);
            Assert.Equal("Enrolment", store.ConfigStorage.ApplicationName);
            Assert.Equal(4, store.ConfigStorage.MaxInvalidPasswordAttempt);
        }
    
        /// <summary>
        /// Gives a test its own new folder under the temp path, named with a GUID in N form (32 hex
        /// digits, no dashes), so runs never share files; the caller deletes it.
        /// </summary>
        static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "cydanix-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        [Fact]
        public void TheConfigureDialogListsTheServerChecksAndSaves()
        {
            string folder = NewFolder();
            // No PassPhrase or InitializationVector is set, so the first Save fails.
            // PasswordAttemptWindow 20 is what the numeric control must show.
            ConfigStore store = new ConfigStore
            {
                ApplicationName = "Enrolment", OriginatingCenterID = "OC1", LoadingCenterID = "LC1", SavePath = folder,
                TemplateQuality = "80", DatabaseServer = StandIn.Server, DatabaseName = StandIn.Database,
                DatabaseUser = StandIn.User, DatabasePassword = StandIn.Password, PasswordAttemptWindow = 20,
                ServiceUser = "upload", ServicePassword = "upload-1", PasswordFormatDefault = (int)MembershipPasswordFormat.Clear
            };
            // messages gathers every message box text in order. passPhrases records
            // store.PassPhrase each time the dialog comes back, to show nothing was written early.
            // step counts Save attempts.
            List<string> messages = new List<string>();
            List<string> passPhrases = new List<string>();
            int step = 0;

            using (Configure dialog = new Configure(store))
            {
                // Filled from the stand-in: the browser's answer, and its databases through a Windows login.
                Assert.Contains(StandIn.Server, StandIn.Control<ComboBox>(dialog, "cmbServers").Items.Cast<string>());
                Assert.Contains(StandIn.Database, StandIn.Control<ComboBox>(dialog, "cmbDatabases").Items.Cast<string>());
                Assert.Equal("20", StandIn.Control<NumericUpDown>(dialog, "nmPasswordWindow").Text);

                // Stays None unless ShowDialog returns, so a dialog that never closed fails the OK
                // check.
                DialogResult result = DialogResult.None;
                StandIn.Answering(form =>
                {
                    // A DialogBox is a message raised by Save. Its text is kept and OK closes it,
                    // handing the Configure form back for the next step.
                    if (form is DialogBox)
                    {
                        messages.Add(StandIn.Control<Label>(form, "lblMessage").Text);
                        StandIn.Click(form, "btnOK");
                        return;
                    }
                    passPhrases.Add(store.PassPhrase);
                    TextBox password = StandIn.Control<TextBox>(form, "txtPassword");
                    ComboBox databases = StandIn.Control<ComboBox>(form, "cmbDatabases");
                    // Each case sets up one failing Save, in the order of the asserted messages.
                    // Case 0 leaves pass phrase and IV empty (red fields). Case 1 generates both
                    // but clears the password (login). Case 2 restores the password but clears the
                    // database (server). Case 3 picks the database but sets a 9-character IV
                    // (16-character rule). Case 4 regenerates the IV and passes.
                    switch (step++)
                    {
                        case 0:   // no pass phrase or IV yet
                            break;
                        case 1:
                            StandIn.Click(form, "btnGeneratePP");
                            StandIn.Click(form, "btnGenerateIV");
                            password.Text = "";
                            break;
                        case 2:
                            password.Text = StandIn.Password;
                            databases.SelectedIndex = -1;
                            break;
                        case 3:
                            databases.SelectedItem = StandIn.Database;
                            StandIn.Control<TextBox>(form, "txtIV").Text = "too short";
                            break;
                        case 4:
                            StandIn.Click(form, "btnGenerateIV");
                            break;
                        // Reaching a sixth hand-back means the valid Save in case 4 did not close
                        // the dialog.
                        default:
                            throw new InvalidOperationException("The dialog stayed open after a valid Save.");
                    }
                    StandIn.Click(form, "btnSave");
                }, () => result = dialog.ShowDialog());

                Assert.Equal(DialogResult.OK, result);
                Assert.Equal(new[] { "Kindly provide the fields marked in RED.", "Kindly provide the login information for the SQL Server.",
                    "Kindly provide the server information for the database.", "Encryption Pass Phrase and IV must be 16 alphanumeric characters long." },
                    messages);
                // Nothing is written to the store until every check passes.
                Assert.All(passPhrases, p => Assert.Null(p));
                // Checked while the dialog is open: the stored pass phrase is the one in its text
                // box, generated in case 1.
                Assert.Equal(StandIn.Control<TextBox>(dialog, "txtPassphrase").Text, store.PassPhrase);
            }
            // Both generated values are 16 characters, the length Save insists on.
            Assert.Equal(16, store.PassPhrase.Length);
            Assert.Equal(16, store.InitializationVector.Length);
            Assert.Equal(StandIn.Database, store.DatabaseName);
            Assert.Equal(20, store.PasswordAttemptWindow);
            Assert.Equal((int)MembershipPasswordFormat.Clear, store.PasswordFormatDefault);
            // The test never set EncryptionKeySize, yet the store holds 128 after the save.
            Assert.Equal(128, store.EncryptionKeySize);
            // A successful Save also creates a My Data folder under SavePath.
            Assert.True(Directory.Exists(Path.Combine(folder, "My Data")));

            // Reopening on the saved store and cancelling the first form gives Cancel.
            using (Configure dialog = new Configure(store))
            {
                DialogResult result = DialogResult.None;
                StandIn.Answering(form => StandIn.Click(form, "btnCancel"), () => result = dialog.ShowDialog());
                Assert.Equal(DialogResult.Cancel, result);
            }
            // true removes the folder together with the My Data folder inside it.
            Directory.Delete(folder, true);
        }

        [Fact]
        public void AFirstStartAsksConfiguresAndSavesTheSettings()
        {
            // questions counts message boxes. saved makes the form be filled only once, so a later
            // hand-back of Configure does nothing.
            string folder = NewFolder();
            int questions = 0;
            bool saved = false;
            StandIn.Answering(form =>
            {
                if (form is DialogBox)
                {
                    questions++;
                    StandIn.Click(form, "btnOK");
                }
                else if (!saved)
                {
                    saved = true;
                    // A new name each run, so the read-back comparison cannot match an older save.
                    StandIn.Control<TextBox>(form, "txtApplicationName").Text = "app-" + Guid.NewGuid().ToString("N");
                    StandIn.Control<TextBox>(form, "txtOriginatingCenter").Text = "OC1";
                    StandIn.Control<TextBox>(form, "txtLoadingCenter").Text = "LC1";
                    StandIn.Control<TextBox>(form, "txtSavePath").Text = folder;
                    StandIn.Control<TextBox>(form, "txtTempQuality").Text = "80";
                    StandIn.Control<TextBox>(form, "txtServiceUser").Text = "upload";
                    StandIn.Control<TextBox>(form, "txtServicePassword").Text = "upload-1";
                    StandIn.Control<TextBox>(form, "txtUsername").Text = StandIn.User;
                    StandIn.Control<TextBox>(form, "txtPassword").Text = StandIn.Password;
                    StandIn.Click(form, "btnGeneratePP");
                    StandIn.Click(form, "btnGenerateIV");
                    // The server list is filled by the search, and the database list by the
                    // refresh against the chosen server. So each selection must follow its click
                    // in this order.
                    StandIn.Click(form, "btnSearchServers");
                    StandIn.Control<ComboBox>(form, "cmbServers").SelectedItem = StandIn.Server;
                    StandIn.Click(form, "btnDBRefresh");
                    StandIn.Control<ComboBox>(form, "cmbDatabases").SelectedItem = StandIn.Database;
                    StandIn.Click(form, "btnSave");
                }
            }, () => Instances.ConfigDataStore.ReadSettings());

            Assert.Equal(1, questions);
            Assert.True(StandIn.SettingsSaved());
            // A separate ConfigDataStore proves the settings were saved, not just held in the
            // shared instance.
            ConfigDataStore next = new ConfigDataStore();
            bool loaded = false;
            next.ConfigurationLoaded += (sender, e) => loaded = true;
            next.ReadSettings();
            Assert.True(loaded);
            Assert.Equal(Instances.ConfigDataStore.ConfigStorage.ApplicationName, next.ConfigStorage.ApplicationName);
            Assert.Equal(StandIn.Server, next.ConfigStorage.DatabaseServer);

            // The providers created now use the settings: their calls reach the stand-in.
            SqlRoleProvider roles = new SqlRoleProvider();
            roles.CreateRole("Clerk");
            Assert.Equal(new[] { "Clerk" }, roles.GetAllRoles());
            Directory.Delete(folder, true);
        }

        [Fact]
        public void CancellingAFirstStartSavesNothing()
        {
            // Cancelling the first form handed over, whatever it is, ends the start with nothing
            // saved.
            StandIn.Answering(form => StandIn.Click(form, "btnCancel"), () => new ConfigDataStore().ReadSettings());
            Assert.False(StandIn.SettingsSaved());

            // Here the question is accepted and Configure is then cancelled; answering alone saves
            // nothing.
            StandIn.Answering(form => StandIn.Click(form, form is DialogBox ? "btnOK" : "btnCancel"), () => new ConfigDataStore().ReadSettings());
            Assert.False(StandIn.SettingsSaved());
        }

        [Fact]
        public void TheProvidersLogInWithWindowsAuthentication()
        {
            // false gives settings with mixed mode off, as the test name says, so the provider
            // must reach the database with a Windows login.
            StandIn.Settings(false);
            SqlMembershipProvider provider = new SqlMembershipProvider();
            MembershipCreateStatus status;
            provider.CreateUser("ada", "Secret-1", "ada@example.com", "Favourite colour?", "blue", true, out status);

            Assert.Equal(MembershipCreateStatus.Success, status);
            // Creating and then validating shows both calls worked over that login.
            Assert.True(provider.ValidateUser("ada", "Secret-1"));
        }
    }
}
