using System;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Windows.Forms;
using CydaNix.Security.Configuration;
using Xunit;

// The tests share one settings store (Instances.ConfigDataStore) and one isolated storage file.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CydaNix.Tests
{
    /// <summary>
    /// What the tests need of the SQL Server stand-in that stubs/run.sh starts: its database, its
    /// SQL login, the shared settings pointed at it, and the settings file ConfigDataStore writes.
    /// </summary>
    static class StandIn
    {
        public const string Server = "localhost", Database = "Enrollment", User = "cydanix", Password = "cydanix";
        public const string Connection = "Data Source=" + Server + ";Initial Catalog=" + Database + ";User ID=" + User + ";Password=" + Password;

        /// <summary>
        /// Points the shared store at the stand-in, for an application of its own, as the
        /// providers created next read it.
        /// </summary>
        public static ConfigStore Settings(bool mixedAuthentication = true)
        {
            ConfigStore store = Instances.ConfigDataStore.ConfigStorage;
            store.DatabaseServer = Server;
            store.DatabaseName = Database;
            store.DatabaseMixedAuthenticationMode = mixedAuthentication;
            store.DatabaseUser = User;
            store.DatabasePassword = Password;
            store.ApplicationName = "app-" + Guid.NewGuid().ToString("N");
            store.PassPhrase = CryptoString.Generate(16, 16);
            store.InitializationVector = CryptoString.Generate(16, 16);
            store.PasswordFormatDefault = 2;
            store.EncryptionKeySize = 128;
            store.MinPasswordLength = 6;
            store.MaxInvalidPasswordAttempt = 3;
            store.PasswordAttemptWindow = 10;
            store.RequiresUniqueEmail = true;
            store.PasswordRetrievalEnabled = store.PasswordResetEnabled = true;
            return store;
        }

        /// <summary>
        /// The isolated storage ConfigDataStore uses (its assembly's, for this domain and user).
        /// </summary>
        public static IsolatedStorageFile SettingsStorage()
        {
            return IsolatedStorageFile.GetStore(IsolatedStorageScope.User | IsolatedStorageScope.Domain | IsolatedStorageScope.Assembly,
                AppDomain.CurrentDomain.Evidence, null, typeof(ConfigDataStore).Assembly.Evidence, null);
        }

        public static bool SettingsSaved()
        {
            return SettingsStorage().GetFileNames("Config.dat").Length > 0;
        }

        public static void DeleteSettings()
        {
            if (SettingsSaved())
                SettingsStorage().DeleteFile("Config.dat");
        }

        /// <summary>
        /// Runs the modal code given, answering its forms: each timer tick hands the open form (the
        /// newest) to answer, until the code returns.
        /// </summary>
        public static void Answering(Action<Form> answer, Action modal)
        {
            Exception failure = null;
            using (Timer timer = new Timer { Interval = 200 })
            {
                timer.Tick += (sender, e) =>
                {
                    Form open = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                    if (open == null)
                        return;
                    // Answered from the form's own queue, not inside the tick, so that the timer
                    // goes on ticking in a modal form the answer opens. After a failure the forms
                    // are cancelled rather than left waiting.
                    open.BeginInvoke((Action)(() =>
                    {
                        try
                        {
                            if (failure == null)
                                answer(open);
                            else
                                Click(open, "btnCancel");
                        }
                        catch (Exception error)
                        {
                            failure = error;
                        }
                    }));
                };
                timer.Start();
                modal();
            }
            if (failure != null)
                throw new Exception("Answering a form failed.", failure);
        }

        public static T Control<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        public static void Click(Form form, string button)
        {
            Control<Button>(form, button).PerformClick();
        }
    }
}
