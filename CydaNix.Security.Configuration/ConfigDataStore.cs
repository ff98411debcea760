/*
 * Keeps one ConfigStore object saved in the user's isolated storage as a single file. Saving
 * serializes the object with BinaryFormatter, passes the bytes through DataProtector and writes
 * them; reading reverses those steps. ReadSettings is the entry point: when the file is absent it
 * asks the user whether to configure, shows a Configure dialog and saves the result, or exits the
 * application on cancel. Assigning ConfigStorage saves at once, and a successful read raises
 * ConfigurationLoaded.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

using CydaNix.Common;
using CydaNix.Security.Configuration.Exceptions;

namespace CydaNix.Security.Configuration
{
    public class ConfigDataStore : IDisposable
    {
        public ConfigDataStore()
        {
            configStore = new ConfigStore();
        }

        public void ReadSettings()
        {
            this.ReadDataFromIsolatedStorage();
        }

        /// <summary>
        /// DATA_STORE_NAME is passed to GetFileNames as the search pattern, and each returned name
        /// is then compared exactly; with an empty array bExists stays false and the configure
        /// prompt runs.
        /// </summary>
        private void ReadDataFromIsolatedStorage()
        {
            IsolatedStorageFile isoFile = IsolatedStorageFile.GetStore(IsolatedStorageScope.User |
                                            IsolatedStorageScope.Domain | IsolatedStorageScope.Assembly, null, null);

            bool bExists = false;
            string[] arrFiles = isoFile.GetFileNames(DATA_STORE_NAME);

            foreach (string file in arrFiles)
            {
                if (file == DATA_STORE_NAME)
                {
                    bExists = true;
                }
            }

            if (!bExists)
            {
                DialogBox db = new DialogBox("Application hasn't been configured. Do you wish to do so now?");

                // After Application.Exit this method does not return early, so control falls out
                // of it normally.
                if (db.ShowDialog() == DialogResult.Cancel)
                {
                        Application.Exit();
                }
                else
                {
                            Configure runWin = new Configure();
                            if (runWin.ShowDialog() == DialogResult.Cancel)
                            {
                                runWin.Close();
                                Application.Exit();
                            }
                            else
                            {
                                // Only a confirmed dialog gives a Configuration that is kept and
                                // saved, so the file exists on the next call.
                                this.configStore = runWin.Configuration;
                                this.WriteDataToIsolatedStorage();
                            }
                }
            }
            else
            {
                // Any exception from read, including ConfigStoreReadException, is caught with no
                // handling, so configStore keeps the empty instance from the constructor and
                // ConfigurationLoaded is not raised.
                try
                {
                    read();
                }

                catch (Exception)
                {
                }
            }

        }

        /// <summary>
        /// Opens the file, decrypts it, deserializes a ConfigStore into configStore, then raises
        /// ConfigurationLoaded; an open failure and a read failure each become a
        /// ConfigStoreReadException.
        /// </summary>
        private void read()
        {
            IsolatedStorageFile isoFile = IsolatedStorageFile.GetUserStoreForDomain();
            DataProtector dp = new DataProtector(DataProtector.Store.USE_USER_STORE);

            try
            {
                this.isfs = new IsolatedStorageFileStream(DATA_STORE_NAME, FileMode.Open, FileAccess.Read, isoFile);
            }

            catch (Exception)
            {
                throw new ConfigStoreReadException("The inner exception was thrown while opening the islated storage file stream.");
            }

            try
            {

                // The buffer is sized to the stream length, and each ReadByte moves Position on by
                // one, so Position works as the index: a 3-byte file fills buf[0] to buf[2] and
                // the loop ends when Position reaches 3.
                byte[] buf = new byte[isfs.Length];

                while (this.isfs.Position < this.isfs.Length)
                {
                    buf[this.isfs.Position] = (byte)this.isfs.ReadByte();
                }

                this.isfs.Close();

                // The null second argument matches the Encrypt call in WriteDataToIsolatedStorage,
                // which this step reverses.
                buf = dp.Decrypt(buf, null);

                MemoryStream m = new MemoryStream(buf);
                BinaryFormatter bf = new BinaryFormatter();
                this.configStore = (ConfigStore)bf.Deserialize(m);

                // Raised only after configStore has been replaced, so handlers see the loaded
                // data.
                this.OnConfigurationLoaded(new EventArgs());
            }

            catch (Exception)
            {
                throw new ConfigStoreReadException("The inner exception was thrown while reading data from the isolated storage datastore.");
            }

            finally
            {
                // Runs on both paths, so the stream is closed even when decryption or
                // deserialization throws; on success it was already closed above.
                this.isfs.Close();
            }

        }

        public ConfigStore ConfigStorage
        {
            get { return this.configStore; }

            // The field changes before the write, so a ConfigStoreWriteException thrown from this
            // setter leaves the new value in memory.
            set
            {
                this.configStore = value;
                this.WriteDataToIsolatedStorage();
            }
        }

        /// <summary>
        /// FileMode.Create replaces any existing file, and every failure along the way becomes a
        /// ConfigStoreWriteException.
        /// </summary>
        public void WriteDataToIsolatedStorage()
        {
            try
            {
                MemoryStream m = new MemoryStream();

                BinaryFormatter bf = new BinaryFormatter();
                bf.Serialize(m, this.configStore);

                DataProtector dp = new DataProtector(DataProtector.Store.USE_USER_STORE);

                byte[] buf = m.GetBuffer();
                buf = dp.Encrypt(buf, null);

                IsolatedStorageFile isoFile = IsolatedStorageFile.GetUserStoreForDomain();

                using (IsolatedStorageFileStream isfs = new IsolatedStorageFileStream(DATA_STORE_NAME, FileMode.Create, FileAccess.Write, isoFile))
                {
                    isfs.Write(buf, 0, buf.Length);
                }
            }

            catch (Exception)
            {
                throw new ConfigStoreWriteException("The inner exception was thrown while writing data to isolated storage.");
            }

        }
        #region Constants
        private const string DATA_STORE_NAME = "Config.dat";
        #endregion

        #region Declarations

        private ConfigStore configStore;
        /// <summary>
        /// Holds the stream opened by read; WriteDataToIsolatedStorage opens its own local stream
        /// instead.
        /// </summary>
        private IsolatedStorageFileStream isfs;

        #endregion

        #region IDisposable implementation

        public void Dispose()
        {
            this.Dispose(true);

            // This object will be cleaned up by the Dispose method.
            // Therefore, you should call GC.SupressFinalize to
            // take this object off the finalization queue
            // and prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Nothing is released yet; Dispose and the finalizer both route through here.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // If disposing equals true, dispose all managed
            // and unmanaged resources.
            if (disposing)
            {
                // Dispose managed resources.
            }
        }
        #endregion

        #region Destructor
        ~ConfigDataStore()
        {
            this.Dispose(false);
        }
        #endregion

        #region Events

        public event EventHandler<EventArgs> ConfigurationLoaded;
               
        /// <summary>
        /// The handler is copied to a local first, so an unsubscribe between the null check and the
        /// call cannot cause a null call.
        /// </summary>
        protected virtual void OnConfigurationLoaded(EventArgs e)
        {
            EventHandler<EventArgs> h = this.ConfigurationLoaded;
            
            if (h != null)
                h(this, e);
        }
        #endregion

    }
}
