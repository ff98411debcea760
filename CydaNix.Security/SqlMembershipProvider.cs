/*
 * Keeps user accounts in a SQL Server database through stored procedures, encrypts each password
 * with its own random salt, checks logins, and on a successful login sets a forms authentication
 * ticket and identity. The constructor reads every setting once from ConfigDataStore.ConfigStorage
 * into private fields, and all later calls read those fields. Each operation opens its own
 * connection and command, always sends ApplicationName, and reads the procedure's return value,
 * where 0 is treated as success in most methods. To write a password, the code generates a salt,
 * passes the password through EncryptPassword, and stores the Base64 result with that salt. To
 * read one back, it fetches the salt and sends it with the text to DecryptPassword, so the two
 * methods must stay inverse. ChangePassword and ChangePasswordQuestionAndAnswer both call
 * ValidateUser first, which brings its database updates and ticket side effects with it.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.Data.SqlClient;
using System.Data;
using CydaNix.Security.Configuration;

namespace CydaNix.Security
{
    // custom membership provider for sql server database
    public class SqlMembershipProvider : MembershipProvider
    {
        // connection string
        private string connectionString;

        // member variables to house config data
        private string _initializationVector;
        private int _encryptionKeySize;
        private string _applicationName;
        private bool _enablePasswordReset;
        private bool _enablePasswordRetrieval;
        private int _maxInvalidPasswordAttempt;
        private int _minRequiredNonAlphanumericCharacters;
        private int _minRequiredPasswordLength;
        private int _passwordAttemptWindow;

        int _passwordFormat;

        private string _passwordStrengthRegularExpression;
        private bool _requiresQuestionAndAnswer;
        private bool _requiresUniqueEmail;
        private string _hashAlgorithm;
        /// <summary>
        /// The pass phrase, initialization vector and key size are read once and passed unchanged
        /// to every Cryosis call. The salt is the only argument that differs between users.
        /// </summary>
        private string _passPhrase;

        // private method to initialize config settings
        private void Initialize ( )
        {
            // retrieve config settings
            connectionString = ConfigDataStore.ConfigStorage.DatabaseConnection;
            // Nothing in this class calls Initialize again after construction, so a configuration
            // change made later is not seen by an instance that already exists.
            _initializationVector = ConfigDataStore.ConfigStorage.InitializationVector;
            _encryptionKeySize = ConfigDataStore.ConfigStorage.EncryptionKeySize;
            _applicationName = ConfigDataStore.ConfigStorage.ApplicationName;
            _maxInvalidPasswordAttempt =
                    ConfigDataStore.ConfigStorage.MaxInvalidPasswordAttempt;
            _minRequiredNonAlphanumericCharacters =
                    ConfigDataStore.ConfigStorage.MinRequiredNonAlphanumericXters;
            _minRequiredPasswordLength = ConfigDataStore.ConfigStorage.MinPasswordLength;
            _enablePasswordReset = ConfigDataStore.ConfigStorage.PasswordResetEnabled;
            _enablePasswordRetrieval = ConfigDataStore.ConfigStorage.PasswordRetrievalEnabled;
            _requiresQuestionAndAnswer =
                    ConfigDataStore.ConfigStorage.RequiresQuestionAndAnswer;
            _requiresUniqueEmail = ConfigDataStore.ConfigStorage.RequiresUniqueEmail;
            _passwordAttemptWindow = ConfigDataStore.ConfigStorage.PasswordAttemptWindow;
            _passwordStrengthRegularExpression =
                    ConfigDataStore.ConfigStorage.PasswordStrengthExpression;
            // The configured default is stored as a number and cast straight to the enum, so the
            // number must match a MembershipPasswordFormat member for the comparisons below to
            // mean anything.
            MembershipPasswordFormat format = 
                    (MembershipPasswordFormat) ConfigDataStore.ConfigStorage.PasswordFormatDefault;
            // The algorithm name is assigned only when the format is Encrypted. That same field is
            // passed to every Cryosis call and is also what the PasswordFormat property returns.
            if (format == MembershipPasswordFormat.Encrypted)
                _hashAlgorithm = "SHA1";
            _passPhrase = ConfigDataStore.ConfigStorage.PassPhrase;
            _passwordFormat = (int) format;
        }


        // default constructor
        public SqlMembershipProvider ( )
            : base ( )
        {
            // Every member reads fields that Initialize fills, so it has to run before the object
            // is used. The constructor is the only place that calls it.
            Initialize ( );
        }    // constructor

        #region MembershipProvider Members

        public override string ApplicationName
        {
            get
            {
                return _applicationName;
            }
            set
            {
                _applicationName = value;
            }
        }

        /// <summary>
        /// Changes a password only after the old one passes ValidateUser. It then generates a fresh
        /// salt, encrypts the new password with it, and stores both through the SetPassword
        /// procedure.
        /// </summary>
        public override bool ChangePassword ( string UserName, string oldPassword, string newPassword )
        {
            // ValidateUser does more than check: it writes login information through
            // UpdateUserInfo and, on success, replaces the shared FormsSecurity ticket. A wrong
            // old password therefore counts as a failed login attempt.
            if ( !ValidateUser ( UserName, oldPassword ) )
                return false;

            using ( SqlConnection connection = new SqlConnection ( connectionString ) )
            using ( SqlCommand cmd = new SqlCommand ( "SetPassword", connection ) )
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add ( new SqlParameter ( "@UserName", UserName ) );
                cmd.Parameters.Add ( new SqlParameter ( "@ApplicationName", ApplicationName ) );

                // With a minimum password length of 8, the salt is generated with 8 and 10 as its
                // two arguments. CreateUser and ResetPassword use the minimum and twice the
                // minimum instead, for example 8 and 16.
                string salt = CryptoString.Generate ( MinRequiredPasswordLength, ( MinRequiredPasswordLength + 2 ) );
                // The salt is sent with the encrypted text so that later decryption can use the
                // same salt. A new salt each time means the old stored text no longer decrypts
                // with the new salt.
                string pass = EncryptPassword ( newPassword, salt );

                cmd.Parameters.Add ( new SqlParameter ( "@PasswordSalt",salt) );
                cmd.Parameters.Add ( new SqlParameter ( "@CurrentTimeUtc", DateTime.Now ) );
                cmd.Parameters.Add ( new SqlParameter ( "@PasswordFormat", _passwordFormat ) );
                cmd.Parameters.Add ( new SqlParameter ( "@NewPassword", pass ) );
                SqlParameter p = new SqlParameter();
                p.ParameterName = "@ReturnValue";
                p.Direction = ParameterDirection.ReturnValue;
                cmd.Parameters.Add ( p );

                connection.Open ( );
                // The scalar result is discarded. The outcome comes only from the @ReturnValue
                // parameter, which is filled once the command has run.
                cmd.ExecuteScalar ( );

                // The return value is read through ToString and Int32.Parse. A missing or
                // non-numeric value throws here instead of returning false.
                int retVal = Int32.Parse ( cmd.Parameters["@ReturnValue"].Value.ToString( ) );
                return ( retVal != 1 );
            }    // using
        }    // ChangePassword

        /// <summary>
        /// Replaces the security question and answer once the current password validates. The new
        /// answer is sent to the procedure exactly as given, with no encryption or salt applied
        /// here.
        /// </summary>
        public override bool ChangePasswordQuestionAndAnswer ( string UserName, string Password, string newPasswordQuestion, string newPasswordAnswer )
        {
            if ( !ValidateUser ( UserName, Password ) )
                return false;

            using ( SqlConnection connection = new SqlConnection ( connectionString ) )
            using ( SqlCommand cmd = new SqlCommand ( "ChangePasswordQuestionAndAnswer", connection ) )
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add ( new SqlParameter ( "@UserName", UserName ) );
                cmd.Parameters.Add ( new SqlParameter ( "@ApplicationName", ApplicationName ) );
                cmd.Parameters.Add ( new SqlParameter ( "@NewPasswordQuestion", newPasswordQuestion ) );
                cmd.Parameters.Add ( new SqlParameter ( "@NewPasswordAnswer", newPasswordAnswer ) );
                SqlParameter p = new SqlParameter ( );
                p.ParameterName = "@ReturnValue";
                p.Direction = ParameterDirection.ReturnValue;
                cmd.Parameters.Add ( p );

                connection.Open ( );
                cmd.ExecuteNonQuery ( );

                int retVal = Int32.Parse ( cmd.Parameters["@ReturnValue"].Value.ToString ( ) );
                return ( retVal != 1 );
            }
        }    // ChangePasswordQuestionAndAnswer

        /// <summary>
        /// Creates a membership row through CreateMembership, storing the password encrypted with a
        /// newly generated salt. On success it builds the returned MembershipUser from the
        /// arguments instead of reading the row back.
        /// </summary>
        public override MembershipUser CreateUser ( string UserName, string Password, string Email, string PasswordQuestion,
                                                    string PasswordAnswer, bool isApproved, out MembershipCreateStatus status )
        {
            using ( SqlConnection connection =
                        new SqlConnection ( connectionString ) )
            using ( SqlCommand cmd =
                        new SqlCommand ( "CreateMembership", connection ) )
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add ( new SqlParameter ( "@ApplicationName", ApplicationName ) );
                cmd.Parameters.Add ( new SqlParameter ( "@UserName", UserName ) );

                // The salt has to exist before the password is encrypted, because EncryptPassword
                // takes it as input and both values go into the same row.
                string salt = CryptoString.Generate ( MinRequiredPasswordLength, ( MinRequiredPasswordLength * 2 ) );
                cmd.Parameters.Add ( new SqlParameter ( "@PasswordSalt", salt ) );
                cmd.Parameters.Add ( new SqlParameter ( "@Email", Email ) );

                string encryptedPassword = EncryptPassword ( Password, salt );
                cmd.Parameters.Add ( new SqlParameter ( "@Password", encryptedPassword ) );

                cmd.Parameters.Add ( new SqlParameter ( "@PasswordAnswer", PasswordAnswer ) );
                cmd.Parameters.Add ( new SqlParameter ( "@PasswordQuestion", PasswordQuestion ) );
                cmd.Parameters.Add ( new SqlParameter ( "@IsApproved", isApproved ) );

                SqlParameter p = new SqlParameter ( );
                p.ParameterName = "@CreateDate";
                p.SqlDbType = SqlDbType.DateTime;
                p.Value = DateTime.Now;
                cmd.Parameters.Add ( p );

                p = new SqlParameter ( );
                p.ParameterName = "@CurrentTimeUtc";
                p.SqlDbType = SqlDbType.DateTime;
                p.Value = DateTime.Now;
                cmd.Parameters.Add ( p );

                cmd.Parameters.Add ( new SqlParameter ( "@UniqueEmail", _requiresUniqueEmail ) );
                // New accounts are always recorded with the Encrypted format, whatever the
                // configured default is. ValidateUser and GetPassword only decrypt rows marked
                // Encrypted.
                cmd.Parameters.Add ( new SqlParameter ( "@PasswordFormat", ( int ) MembershipPasswordFormat.Encrypted ) );

                SqlParameter p1 = new SqlParameter ( );
                p1.ParameterName = "@UserId";
                p1.Direction = ParameterDirection.Output;
                p1.SqlDbType = SqlDbType.UniqueIdentifier;
                cmd.Parameters.Add ( p1 );

                p1 = new SqlParameter ( );
                p1.ParameterName = "@ReturnValue";
                p1.Direction = ParameterDirection.ReturnValue;
                cmd.Parameters.Add ( p1 );

                connection.Open ( );
                cmd.ExecuteScalar ( );

                // The cast requires the procedure to return an int. Any nonzero value, whatever
                // its cause, becomes UserRejected with a null user.
                if ( ( int ) cmd.Parameters["@ReturnValue"].Value == 0 )
                {
                    // The returned user carries an empty comment and the configured default
                    // lockout flag. All five dates are set to the current local time, since
                    // nothing is read back from the database.
                    MembershipUser user = new MembershipUser ( ProviderName, UserName, PasswordQuestion, "",
                                                               isApproved, ConfigDataStore.ConfigStorage.LockOutStatusDefault,
                                                               DateTime.Now, DateTime.Now, DateTime.Now, DateTime.Now,
                                                               DateTime.Now, this, Email );
                    status = MembershipCreateStatus.Success;
                    return user;
                }
                else
                {
                    status = MembershipCreateStatus.UserRejected;
                    return null;
                }

            }    // using
      }    // CreateUSer

        /// <summary>
        /// Reverses the string EncryptPassword: it decodes the Base64 text to bytes, then asks
        /// Cryosis to decrypt them with the same salt and fixed settings. Text that is not valid
        /// Base64 makes Convert.FromBase64String throw FormatException.
        /// </summary>
        public override string DecryptPassword ( string encodedPassword, string passwordSalt )
        {
            byte[] pass = Convert.FromBase64String ( encodedPassword );
            return Cryosis.DecryptToString ( pass, _passPhrase, passwordSalt, _hashAlgorithm,
                                             2, _initializationVector, _encryptionKeySize );
        }    // DecryptPassword

        // the byte forms carry no salt, so the key comes from the pass phrase alone
        public override byte[] DecryptPassword ( byte[] encodedPassword )
        {
            // The decrypted text is turned back into bytes as UTF-8, the same encoding the string
            // EncryptPassword uses going the other way.
            return Encoding.UTF8.GetBytes ( Cryosis.DecryptToString ( encodedPassword, _passPhrase, "", _hashAlgorithm,
                                                                        2, _initializationVector, _encryptionKeySize ) );
        }    // DecryptPassword

        /// <summary>
        /// Returns raw cipher bytes with no Base64 step, so its output pairs with the byte-array
        /// DecryptPassword and not with the string overload.
        /// </summary>
        public override byte[] EncryptPassword ( byte[] password )
        {
            return Cryosis.Encrypt ( password, _passPhrase, "", _hashAlgorithm,
                                     2, _initializationVector, _encryptionKeySize );
        }    // EncryptPassword

        /// <summary>
        /// Deletes the user through the DeleteUser procedure and returns true whenever the command
        /// finishes. A database failure comes out as an exception, not as false.
        /// </summary>
        public override bool DeleteUser ( string UserName, bool DeleteAllRelatedData )
        {
            using ( SqlConnection connection =
                            new SqlConnection ( connectionString ) )
            using ( SqlCommand cmd =
                            new SqlCommand ( "DeleteUser", connection ) )
            {
                int tablesDeleted = 0;

                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add ( new SqlParameter ( "@UserName", UserName ) );
                cmd.Parameters.Add ( new SqlParameter ( "@TablesToDeleteFrom", 1 ) );
                cmd.Parameters.Add ( new SqlParameter ( "@ApplicationName", ApplicationName ) );
                SqlParameter p = new SqlParameter ( "@NumTablesDeletedFrom", tablesDeleted );
                p.Direction = ParameterDirection.Output;
                cmd.Parameters.Add ( p );

                connection.Open ( );
                cmd.ExecuteNonQuery ( );
                return true;
            }    // using
        }    // DeleteUser

        /// <summary>
        /// Turns the password into UTF-8 bytes, encrypts them with Cryosis using the given salt,
        /// and returns Base64 text fit for a string column. The same salt must be passed to
        /// DecryptPassword later.
        /// </summary>
        public override string EncryptPassword ( string password, string passwordSalt )
        {
            byte[] pass = Encoding.UTF8.GetBytes ( password );
            return Convert.ToBase64String ( Cryosis.Encrypt ( pass, _passPhrase, passwordSalt, _hashAlgorithm,
                                            2, _initializationVector, _encryptionKeySize ) );
        }

        public override bool EnablePasswordReset
        {
            get
            {
                return _enablePasswordReset;
            }
        }

        public override bool EnablePasswordRetrieval
        {
            get
            {
                return _enablePasswordRetrieval;
            }
        }
        
        //get all users that have matching email.
        public override MembershipUserCollection FindUsersByEmail ( string EmailToMatch, int PageIndex, int PageSize, out int TotalRecords )
        {
            using ( SqlConnection connection =
            new SqlConnection ( connectionString ) )
            using ( SqlCommand cmd =
                    new SqlCommand ( "FindUsersByEmail", connection ) )
            {
                // The page index and page size go straight to the procedure, so paging is done in
                // the database and the collection holds only the rows of one page.
                MembershipUserCollection collection = new MembershipUserCollection ( );

                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add ( new SqlParameter ( "@EmailToMatch", EmailToMatch ) );
                cmd.Parameters.Add ( new SqlParameter ( "@ApplicationName", ApplicationName ) );
                cmd.Parameters.Add ( new SqlParameter ( "@PageIndex", PageIndex ) );
                cmd.Parameters.Add ( new SqlParameter ( "@PageSize", PageSize ) );
                SqlParameter p = new SqlParameter ( );
                p.ParameterName = "@ReturnValue";
                p.Direction = ParameterDirection.ReturnValue;
                cmd.Parameters.Add ( p );

                connection.Open ( );
                SqlDataReader reader = cmd.ExecuteReader ( );

                while ( reader.Read ( ) )
                {
                    // Nullable text columns (question, comments, email) become empty strings. The
                    // flag and date columns are cast directly, so a NULL in any of them throws
                    // InvalidCastException and stops the whole page.
                    MembershipUser user = new MembershipUser ( ProviderName, ( string ) reader["UserName"], reader["PasswordQuestion"] == System.DBNull.Value ? "" : ( string ) reader["PasswordQuestion"],
                                                               reader["Comments"] == System.DBNull.Value ? "" : ( string ) reader["Comments"], ( bool ) reader["IsApproved"], ( bool ) reader["IsLockedOut"],
                                                               ( DateTime ) reader["CreateDate"], ( DateTime ) reader["LastLoginDate"], ( DateTime ) reader["LastActivityDate"],
                                                               ( DateTime ) reader["LastPasswordChangeDate"], ( DateTime ) reader["LastLockoutDate"], this, reader["Email"] == System.DBNull.Value ? "" : ( string ) reader["Email"] );
                    collection.Add ( user );

                }    // while
                // In ADO.NET, return and output parameters are only filled after the data reader
                // is closed, so the close has to come before @ReturnValue is read.
                reader.Close ( );
                // The procedure's return value is taken as the total match count across all pages,
                // not the size of this page.
                TotalRecords = Int32.Parse ( cmd.Parameters["@ReturnValue"].Value.ToString ( ) );
                return collection;
            }    // using
        }

        // get all users where username is similar
        public override MembershipUserCollection FindUsersByName ( string UsernameToMatch, int PageIndex, int PageSize, out int TotalRecords )
        {
            using ( SqlConnection connection =
            new SqlConnection ( connectionString ) )
            using ( SqlCommand cmd =
                    new SqlCommand ( "FindUsersByName", connection ) )
            {
                // Works the same way as FindUsersByEmail but sends the name pattern as
                // @UsernameToMatch. Matching is decided entirely by the FindUsersByName procedure.
                MembershipUserCollection collection = new MembershipUserCollection ( );

                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add ( new SqlParameter ( "@UsernameToMatch", UsernameToMatch ) );
                cmd.Parameters.Add ( new SqlParameter ( "@ApplicationName", ApplicationName ) );
                cmd.Parameters.Add ( new SqlParameter ( "@PageIndex", PageIndex ) );
                cmd.Parameters.Add ( new SqlParameter ( "@PageSize", PageSize ) );
                SqlParameter p = new SqlParameter ( );
                p.ParameterName = "@ReturnValue";
                p.Direction = ParameterDirection.ReturnValue;
                cmd.Parameters.Add ( p );

                connection.Open ( );
                SqlDataReader reader = cmd.ExecuteReader ( );

                while ( reader.Read ( ) )
                {
                    MembershipUser user = new MembershipUser ( ProviderName, ( string ) reader["UserName"], reader["PasswordQuestion"] == System.DBNull.Value ? "" : ( string ) reader["PasswordQuestion"],
                                                               reader["Comments"] == System.DBNull.Value ? "" : ( string ) reader["Comments"], ( bool ) reader["IsApproved"], ( bool ) reader["IsLockedOut"],
                                                               ( DateTime ) reader["CreateDate"], ( DateTime ) reader["LastLoginDate"],
                                                               ( DateTime ) reader["LastActivityDate"],
                                                               ( DateTime ) reader["LastPasswordChangeDate"], ( DateTime ) reader["LastLockoutDate"], this, reader["Email"] == System.DBNull.Value ? "" : ( string ) reader["Email"] );
                    collection.Add ( user );

                }    // while
                reader.Close ( );
                TotalRecords = Int32.Parse ( cmd.Parameters["@ReturnValue"].Value.ToString ( ) );
                return collection;
            }    // using
        }    // FindUsersByName

        // get all users
        public override MembershipUserCollection GetAllUsers ( int PageIndex, int PageSize, out int TotalRecords )
        {
            using ( SqlConnection connection =
            new SqlConnection ( connectionString ) )
            using ( SqlCommand cmd =
                    new SqlCommand ( "GetAllUsers", connection ) )
            {
                MembershipUserCollection collection = new MembershipUserCollection ( );

                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add ( new SqlParameter ( "@ApplicationName", ApplicationName ) );

                cmd.Parameters.Add ( new SqlParameter ( "@PageIndex", PageIndex ) );
                cmd.Parameters.Add ( new SqlParameter ( "@PageSize", PageSize ) );
                SqlParameter p = new SqlParameter ( );
                p.ParameterName = "@ReturnValue";
                p.Direction = ParameterDirection.ReturnValue;
                cmd.Parameters.Add ( p );

                connection.Open ( );
                SqlDataReader reader = cmd.ExecuteReader ( );

                while ( reader.Read ( ) )
                {
                    // Unlike the two Find methods, this always gives each user an empty comment
                    // and never reads a Comments column.
                    MembershipUser user = new MembershipUser ( ProviderName, ( string ) reader["UserName"], reader["PasswordQuestion"] == System.DBNull.Value ? "" : ( string ) reader["PasswordQuestion"],
                                                               "", ( bool ) reader["IsApproved"], ( bool ) reader["IsLockedOut"],
                                                               ( DateTime ) reader["CreateDate"], ( DateTime ) reader["LastLoginDate"],
                                                               ( DateTime ) reader["LastActivityDate"],
                                                               ( DateTime ) reader["LastPasswordChangeDate"], ( DateTime ) reader["LastLockoutDate"], this, reader["Email"] == System.DBNull.Value ? "" : ( string ) reader["Email"] );
                    collection.Add ( user );

                }    // while
                reader.Close ( );

                try
                {
                    // The procedure runs a second time just to get @ReturnValue. Any exception
                    // from that run or from parsing is swallowed, and the total becomes 0 while
                    // the page already read is still returned.
                    cmd.ExecuteNonQuery ( );
                    TotalRecords = Int32.Parse ( cmd.Parameters["@ReturnValue"].Value.ToString ( ) );
                }
                catch
                {
                    TotalRecords = 0;
                }

                return collection;
            }    // using
        }

        /// <summary>
        /// Returns the GetNumberOfUsersOnline procedure's return value directly as the count. The
        /// cast needs the procedure to return an int.
        /// </summary>
        public override int GetNumberOfUsersOnline ( )
        {
            using ( SqlConnection cnn = new SqlConnection ( connectionString ) )
            using ( SqlCommand cmd = new SqlCommand ( "GetNumberOfUsersOnline", cnn ) )
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add ( new SqlParameter ( "@ApplicationName", ApplicationName ) );
                // The window is the same PasswordAttemptWindow setting that the login and reset
                // calls send, so changing that setting also changes this count.
                cmd.Parameters.Add ( new SqlParameter ( "@MinutesSinceLastInActive", _passwordAttemptWindow ) );
                cmd.Parameters.Add ( new SqlParameter ( "@CurrentTimeUtc", DateTime.Now ) );

                SqlParameter p = new SqlParameter ( );
                p.ParameterName = "@ReturnValue";
                p.Direction = ParameterDirection.ReturnValue;
                cmd.Parameters.Add ( p );

                cnn.Open ( );
                cmd.ExecuteNonQuery ( );

                return ( int ) cmd.Parameters["@ReturnValue"].Value;
            }    // using
        }    // GetNumberOfUsersOnline

        /// <summary>
        /// Reads the stored password, format and salt through GetPasswordWithFormat, with the
        /// last-login update flag set to true. It returns the decrypted password only when the
        /// procedure returns 0 and the row is marked Encrypted.
        /// </summary>
        private string GetPassword ( string UserName )
        {
            using ( SqlConnection cnn = new SqlConnection ( connectionString ) )
            using ( SqlCommand cmd = new SqlCommand ( "GetPasswordWithFormat", cnn ) )
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add ( new SqlParameter ( "@ApplicationName", ApplicationName ) );
                cmd.Parameters.Add ( new SqlParameter ( "@UserName", UserName ) );
                cmd.Parameters.Add ( new SqlParameter ( "@UpdateLastLoginActivityDate", true ) );
                cmd.Parameters.Add ( new SqlParameter ( "@CurrentTimeUtc", DateTime.Now ) );

                SqlParameter p = new SqlParameter ( );
                p.ParameterName = "@ReturnValue";
                p.Direction = ParameterDirection.ReturnValue;
                cmd.Parameters.Add ( p );

                cnn.Open ( );
                SqlDataReader reader = cmd.ExecuteReader ( );

                // With no row, this returns null before @ReturnValue is ever read, so the
                // procedure's status is ignored in that case.
                if ( !reader.Read ( ) ) return null;
                // The columns are read by position: encrypted text, format number, then salt. The
                // procedure must return them in that order and with those types, or the casts
                // throw.
                string pass = ( string ) reader[0];
                int passwordFormat = ( int ) reader[1];
                string passwordSalt = ( string ) reader[2];

                reader.Close ( );
                int retVal = ( int ) cmd.Parameters["@ReturnValue"].Value;

                if ( retVal == 0 )
                {
                    if ( passwordFormat == ( int ) MembershipPasswordFormat.Encrypted )
                    {
                        return (  DecryptPassword ( pass, passwordSalt ) );
                    }
                }
                return null;
            }    // using
        }

        /// <summary>
        /// Gives back a user's plain password if the answer is accepted. It throws when retrieval
        /// is disabled and returns null when there is no row, when the procedure returns a nonzero
        /// value, or when the format is not Encrypted.
        /// </summary>
        public override string GetPassword ( string UserName, string Answer )
        {
            if ( !_enablePasswordRetrieval )
                throw new NotSupportedException ( "Password retrieval is not enabled." );

            using ( SqlConnection cnn = new SqlConnection ( connectionString ) )
            using ( SqlCommand cmd = new SqlCommand ( "GetPassword", cnn ) )
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add ( new SqlParameter ( "@ApplicationName", ApplicationName ) );
                // This method never compares the answer itself. It sends the answer with the
                // attempt limit and window, and relies on the procedure's return value to accept
                // or reject it.
                cmd.Parameters.Add ( new SqlParameter ( "@MaxInvalidPasswordAttempts", _maxInvalidPasswordAttempt ) );
                cmd.Parameters.Add ( new SqlParameter ( "@PasswordAnswer", Answer ) );
                cmd.Parameters.Add ( new SqlParameter ( "@UserName", UserName ) );
                cmd.Parameters.Add ( new SqlParameter ( "@PasswordAttemptWindow", _passwordAttemptWindow ) );
                cmd.Parameters.Add ( new SqlParameter ( "@CurrentTimeUtc", DateTime.Now ) );

                SqlParameter p = new SqlParameter ( );
                p.ParameterName = "@ReturnValue";
                p.Direction = ParameterDirection.ReturnValue;
                cmd.Parameters.Add ( p );

                cnn.Open ( );
                SqlDataReader reader = cmd.ExecuteReader ( );

                if ( !reader.Read ( ) ) return null;
                string pass = ( string ) reader[0];
                int passwordFormat = ( int ) reader[1];
                string passwordSalt = ( string ) reader[2];

                reader.Close ( );
                int retVal = ( int ) cmd.Parameters["@ReturnValue"].Value;

                if ( retVal == 0 )
                {
                    if ( passwordFormat == ( int ) MembershipPasswordFormat.Encrypted )
                    {
                        // Decryption uses the salt stored in the same row, the one that was
                        // generated when this password was last set.
                        return ( DecryptPassword ( pass, passwordSalt ) );
                    }
                }
                return null;
            }    // using
        }    // GetPassword


        /// <summary>
        /// Loads one user by name through GetUserByName and returns it only when the procedure
        /// returns 0. Otherwise it returns null.
        /// </summary>
        public override MembershipUser GetUser ( string UserName, bool UserIsOnline )
        {
            using ( SqlConnection connection =
            new SqlConnection ( connectionString ) )
            using ( SqlCommand cmd =
                    new SqlCommand ( "GetUserByName", connection ) )
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add ( new SqlParameter ( "@UserName", UserName ) );
                cmd.Parameters.Add ( new SqlParameter ( "@ApplicationName", ApplicationName ) );
                cmd.Parameters.Add ( new SqlParameter ( "@CurrentTimeUtc", DateTime.Now ) );
                // UserIsOnline is passed as @UpdateLastActivity, so looking a user up can also
                // refresh that user's activity time in the database.
                cmd.Parameters.Add ( new SqlParameter ( "@UpdateLastActivity", UserIsOnline ) );
                SqlParameter p = new SqlParameter ( );
                p.ParameterName = "@ReturnValue";
                p.Direction = ParameterDirection.ReturnValue;
                cmd.Parameters.Add ( p );

                connection.Open ( );
                SqlDataReader reader = cmd.ExecuteReader ( );

                MembershipUser user = new MembershipUser();

                if ( reader.Read ( ) )
                {
                    // The user name comes from the argument, not the row. Nullable text columns
                    // become empty strings, while the flags and dates must be non-null for the
                    // casts to work.
                    user = new MembershipUser ( ProviderName, UserName, ( reader["PasswordQuestion"] is System.DBNull ? "" : ( string ) reader["PasswordQuestion"] ),
                                                reader["Comments"] == System.DBNull.Value ? "" :( string ) reader["Comments"], ( bool ) reader["IsApproved"], ( bool ) reader["IsLockedOut"], 
                                                ( DateTime ) reader["CreateDate"], ( DateTime ) reader["LastLoginDate"], ( DateTime ) reader["LastActivityDate"],
                                                ( DateTime ) reader["LastPasswordChangeDate"], ( DateTime ) reader["LastLockoutDate"], this, reader["Email"] == System.DBNull.Value ? "" :( string ) reader["Email"] );
                }    // if
                reader.Close ( );

               // The reader was closed just above, which is what makes @ReturnValue available
               // here.
               int retVal = ( int ) cmd.Parameters["@ReturnValue"].Value;
                if ( retVal == 0 ) return user;
                return null;
            }    // using
        }    // GetUSer


        /// <summary>
        /// Returns the name of the first row GetUserByEmail yields, null when the procedure returns
        /// nonzero, and an empty string when it returns 0 with no rows.
        /// </summary>
        public override string GetUserNameByEmail ( string Email )
        {
            string user = "";

            using ( SqlConnection connection =
            new SqlConnection ( connectionString ) )
            using ( SqlCommand cmd =
                    new SqlCommand ( "GetUserByEmail", connection ) )
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add ( new SqlParameter ( "@Email", Email ) );
                cmd.Parameters.Add ( new SqlParameter ( "@ApplicationName", ApplicationName ) );

                SqlParameter p = new SqlParameter ( );
                p.ParameterName = "@ReturnValue";
                p.Direction = ParameterDirection.ReturnValue;
                cmd.Parameters.Add ( p );

                connection.Open ( );
                SqlDataReader reader = cmd.ExecuteReader ( );

                if ( reader.Read ( ) )
                {
                   // Only the first row is read. If several accounts share the address, which name
                   // comes back depends on the row order from the procedure.
                   user = reader["UserName"].ToString();
                 }    // if
                reader.Close ( );

                int retVal = int.Parse ( cmd.Parameters["@ReturnValue"].Value.ToString ( ) );
                if ( retVal == 0 ) return user;
                return null;
            }    // using
        }    // GetUSerNameByEmail

        public override bool RequiresQuestionAndAnswer
        {
            get
            {
                return _requiresQuestionAndAnswer;
            }
        }    

        public override bool RequiresUniqueEmail
        {
            get
            {
                return _requiresUniqueEmail;
            }
        }    

        /// <summary>
        /// Replaces a password with a newly generated one when the answer is accepted. It throws
        /// NotSupportedException when resets are disabled in configuration.
        /// </summary>
        public override string ResetPassword ( string UserName, string Answer )
        {
            if ( !_enablePasswordReset )
                throw new NotSupportedException ( "Password reset is not enabled." );

            using ( SqlConnection connection =
            new SqlConnection ( connectionString ) )
            using ( SqlCommand cmd =
                    new SqlCommand ( "ResetPassword", connection ) )
            {
                // The new password and its salt are generated independently with the same
                // arguments. With a minimum length of 6 both calls receive 6 and 12.
                string newPassword = CryptoString.Generate ( _minRequiredPasswordLength, ( _minRequiredPasswordLength * 2 ) );

                string salt = CryptoString.Generate ( _minRequiredPasswordLength, ( _minRequiredPasswordLength * 2 ) );
                // Only the encrypted text and its salt are sent. The plain new password leaves
                // this method solely as its return value.
                string pass = EncryptPassword ( newPassword, salt );

                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add ( new SqlParameter ( "@UserName", UserName ) );
                cmd.Parameters.Add ( new SqlParameter ( "@ApplicationName", ApplicationName ) );
                cmd.Parameters.Add ( new SqlParameter ( "@NewPassword", pass ) );
                cmd.Parameters.Add ( new SqlParameter ( "@MaxInvalidPasswordAttempts", _maxInvalidPasswordAttempt ) );
                cmd.Parameters.Add ( new SqlParameter ( "@PasswordAttemptWindow", _passwordAttemptWindow ) );
                cmd.Parameters.Add ( new SqlParameter ( "@CurrentTimeUtc", DateTime.Now ) );
                cmd.Parameters.Add ( new SqlParameter ( "@PasswordFormat", _passwordFormat ) );
                cmd.Parameters.Add ( new SqlParameter ( "@PasswordAnswer", Answer ) );
                cmd.Parameters.Add ( new SqlParameter ( "@PasswordSalt", salt ) );

                SqlParameter p = new SqlParameter ( );
                p.ParameterName = "@ReturnValue";
                p.Direction = ParameterDirection.ReturnValue;
                cmd.Parameters.Add ( p );

                connection.Open ( );
                cmd.ExecuteScalar ( );

                int retVal = ( int ) cmd.Parameters["@ReturnValue"].Value;

                // A return of 0 means the procedure accepted the answer and stored the new
                // password, so the caller gets the plain text. Any other value gives null and
                // nothing is returned to show.
                if ( retVal == 0 ) return newPassword;
                return null;

            }    // using
        }    //ResetPassword


        /// <summary>
        /// Clears a lockout through the UnlockUser procedure and reports true only when the
        /// procedure returns 0.
        /// </summary>
        public override bool UnlockUser ( string UserName )
        {
            using ( SqlConnection connection =
            new SqlConnection ( connectionString ) )
            using ( SqlCommand cmd =
                    new SqlCommand ( "UnlockUser", connection ) )
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add ( new SqlParameter ( "@UserName", UserName ) );
                cmd.Parameters.Add ( new SqlParameter ( "@ApplicationName", ApplicationName ) );
                SqlParameter p = new SqlParameter ( );
                p.ParameterName = "@ReturnValue";
                p.Direction = ParameterDirection.ReturnValue;
                cmd.Parameters.Add ( p );

                connection.Open ( );
                cmd.ExecuteNonQuery ( );

                if ( ( int ) cmd.Parameters["@ReturnValue"].Value == 0 ) return true;
                return false;

            }    // using
        }    // UnLOck

        /// <summary>
        /// Writes email, comment, approval and the two login dates from the given user back through
        /// UpdateUser. The unique-email setting is sent along, and no result or return value is
        /// checked, so only an exception signals failure.
        /// </summary>
        public override void UpdateUser ( MembershipUser User )
        {
            using ( SqlConnection connection =
                    new SqlConnection ( connectionString ) )
            using ( SqlCommand cmd = new SqlCommand("UpdateUser", connection ) )
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add ( new SqlParameter ( "@UserName", User.UserName ) );
                cmd.Parameters.Add ( new SqlParameter ( "@Email", User.Email ) );
                cmd.Parameters.Add ( new SqlParameter ( "@Comment", User.Comment ) );
                cmd.Parameters.Add ( new SqlParameter ( "@IsApproved", User.IsApproved));
                cmd.Parameters.Add ( new SqlParameter ( "@LastLoginDate", User.LastLoginDate ) );
                cmd.Parameters.Add ( new SqlParameter ( "@LastActivityDate", User.LastActivityDate ) );
                cmd.Parameters.Add ( new SqlParameter ( "@UniqueEmail", RequiresUniqueEmail ) );
                cmd.Parameters.Add ( new SqlParameter ( "CurrentTimeUtc", DateTime.Now ) );

                connection.Open ( );
                cmd.ExecuteScalar ( );
            }
        }    // UpdateUser

        // user validation
        public override bool ValidateUser ( string UserName, string Password )
        {
            string password = "";
            string passwordSalt = "";
            string tempPassword = "";
            // The configured format is the fallback. When the lookup yields a row, the format
            // stored in that row replaces it.
            int passwordformat = _passwordFormat;

            // get the password, password format and salt from database to perform
            // user authentication
            using ( SqlConnection cnn = new SqlConnection ( connectionString ) )
            using ( SqlCommand cmd = new SqlCommand ( "GetPasswordWithFormat", cnn ) )
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add ( new SqlParameter ( "@UserName", UserName ) );
                cmd.Parameters.Add ( new SqlParameter ( "@ApplicationName", ApplicationName ) );
                // The first call passes false for the last-login update; the second procedure
                // below records the attempt, so the lookup itself does not count as a login.
                cmd.Parameters.Add ( new SqlParameter ( "@UpdateLastLoginActivityDate", false ) );
                cmd.Parameters.Add ( new SqlParameter ( "@CurrentTimeUtc", DateTime.Now ) );

                SqlParameter p = new SqlParameter ( );
                p.ParameterName = "@ReturnValue";
                p.Direction = ParameterDirection.ReturnValue;
                cmd.Parameters.Add ( p );

                cnn.Open ( );

                // read the results
                SqlDataReader reader = cmd.ExecuteReader ( );
                // With no row, the password and salt keep their initial values, and the rest of
                // the method still runs on them.
                if ( reader.Read ( ) )
                {
                    password = ( string ) reader[0];
                    passwordformat = ( int )reader[1];
                    passwordSalt = ( string ) reader[2];
                }
                reader.Close ( );

                
                int retVal = ( int ) cmd.Parameters["@ReturnValue"].Value;

                // can't validate user from database
                if ( retVal > 0 ) return false;
            } // using

            // decrypt the password if passwordFormat is Encrypted
            if ( passwordformat == ( int ) MembershipPasswordFormat.Encrypted )
            {
                // decrypt the password using the salt
                tempPassword = DecryptPassword ( password, passwordSalt );

            }    // if

            // open connection again to the db and update user info
            using ( SqlConnection cnn = new SqlConnection ( connectionString ) )
            using ( SqlCommand cmd = new SqlCommand ( "UpdateUserInfo", cnn ) )
            {
                // Records whether the supplied password matched the decrypted one, apart from what
                // UpdateUserInfo later returns. Both must agree for the login to succeed.
                bool verified;

                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add ( new SqlParameter ( "@UserName", UserName ) );
                cmd.Parameters.Add ( new SqlParameter ( "@ApplicationName", ApplicationName ) );

                // only a password that could be decrypted is compared
                if ( passwordformat == ( int ) MembershipPasswordFormat.Encrypted && tempPassword == Password )
                {
                    cmd.Parameters.Add ( new SqlParameter ( "@IsPasswordCorrect", true ) );
                    verified = true;
                }    // if
                else
                {
                    cmd.Parameters.Add ( new SqlParameter ( "@IsPasswordCorrect", false ) );
                    verified = false;
                }    // else

                // The procedure receives the attempt limit and window along with the correct or
                // incorrect flag, so failed-attempt counting and lockout are handled there, not in
                // this class.
                cmd.Parameters.Add ( new SqlParameter ( "@UpdateLastLoginActivityDate", true ) );
                cmd.Parameters.Add ( new SqlParameter ( "@MaxInvalidPasswordAttempts", _maxInvalidPasswordAttempt ) );
                cmd.Parameters.Add ( new SqlParameter ( "@PasswordAttemptWindow", _passwordAttemptWindow ) );
                cmd.Parameters.Add ( new SqlParameter ( "@CurrentTimeUtc", DateTime.Now ) );
                cmd.Parameters.Add ( new SqlParameter ( "@LastLoginDate", DateTime.Now ) );
                cmd.Parameters.Add ( new SqlParameter ( "@LastActivityDate", DateTime.Now ) );

                SqlParameter p = new SqlParameter ( );
                p.ParameterName = "@ReturnValue";
                p.Direction = ParameterDirection.ReturnValue;
                cmd.Parameters.Add ( p );

                cnn.Open ( );
                cmd.ExecuteNonQuery ( );

                // get the ret val from the command
                int retVal = ( int ) cmd.Parameters["@ReturnValue"].Value;
                // Success needs a matching password and a return value of 0. A correct password
                // that the procedure rejects still falls through to false.
                if ( retVal == 0 && verified )
                {
                    // data is valid - create service ticket for authenticated user
                    FormsSecurity.FormAuthenticationTicket = new FormAuthenticationTicket ( UserName, true, 60 );
                    // FormsSecurity holds the ticket and identity in shared members. Each
                    // successful validation, including the ones inside ChangePassword and
                    // ChangePasswordQuestionAndAnswer, replaces them for the user just checked.
                    FormsSecurity.FormIdentity = new FormsIdentity ( FormsSecurity.FormAuthenticationTicket );
                    return verified;
                }    // if
            }    // using

            // data not valid
            return false;
        }    // ValidateUser

        public override int MaxInvalidPasswordAttempts
        {
            get
            {
                return _maxInvalidPasswordAttempt;
            }
        }

        public override int MinRequiredNonAlphanumericCharacters
        {
            get
            {
                return _minRequiredNonAlphanumericCharacters;
            }
        }

        /// <summary>
        /// Besides the policy value it reports, this setting also fixes the arguments for salt
        /// generation and for new passwords in ResetPassword.
        /// </summary>
        public override int MinRequiredPasswordLength
        {
            get
            {
                return _minRequiredPasswordLength;
            }
        }

        /// <summary>
        /// The same window is sent to the login, retrieval and reset procedures and to
        /// GetNumberOfUsersOnline.
        /// </summary>
        public override int PasswordAttemptWindow
        {
            get
            {
                return _passwordAttemptWindow;
            }
        }

        public override string PasswordFormat
        {
            get
            {
                return _hashAlgorithm;
            }
        }

        public override string PasswordStrengthRegularExpression
        {
            get { return _passwordStrengthRegularExpression; }
        }

        #endregion

        #region MembershipProvider Properties

        // provider name
        private string ProviderName
        {
            get
            {
                // This constant is the provider name placed on every MembershipUser this class
                // builds, so all of them report the same name.
                return ( "Security.SqlMembershipProvider" );
            }    // get
        }    // ProvderName

        #endregion
    }    // class SqlMembershipProvider
}    // namespace
