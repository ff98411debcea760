/*
 * Holds every setting as a private field behind a plain get/set property. No setter checks or
 * converts anything, and a setting keeps its starting value until it is set. DatabaseConnection is
 * the only computed member. It is rebuilt from the five database fields each time it is read, so a
 * change to any of them shows on the next read.
 */
using System;

namespace CydaNix.Security.Configuration
{
	/// <summary>
	/// The application's settings, as the Configure dialog writes them and ConfigDataStore keeps them
	/// (serialized and encrypted) in isolated storage. The starting values are the ones the dialog's
	/// controls start at.
	/// </summary>
	[Serializable]
	public class ConfigStore
	{
		/// <summary>
		/// Every private field, passwords and PassPhrase included, is part of what a formatter
		/// honouring [Serializable] writes. Renaming or retyping a field therefore changes the
		/// stored form.
		/// </summary>
		private string _applicationName;
		private string _originatingCenterID;
		private string _loadingCenterID;
		private string _savePath;
		private int _currentUserID;
		private string _serviceUser;
		private string _servicePassword;
		private string _submissionMethod;
		private string _templateQuality;
		private string _databaseServer;
		private string _databaseName;
		/// <summary>
		/// Starts true, so a fresh store builds a connection string with User ID and Password until
		/// this is cleared.
		/// </summary>
		private bool _databaseMixedAuthenticationMode = true;
		private string _databaseUser;
		private string _databasePassword;
		private string _passPhrase;
		private string _initializationVector;
		private int _encryptionKeySize = 128;
		private int _passwordFormatDefault = 2;
		/// <summary>
		/// Starts at the bool default, false, as does every flag below without an initializer.
		/// </summary>
		private bool _approvalStatusDefault;
		private bool _lockOutStatusDefault;
		/// <summary>
		/// The int settings take any value through their setters, zero and negatives included, so
		/// any range check has to happen before a value is set.
		/// </summary>
		private int _maxInvalidPasswordAttempt = 6;
		private int _minPasswordLength = 6;
		private int _minRequiredNonAlphanumericXters;
		private int _passwordAttemptWindow = 15;
		private string _passwordStrengthExpression;
		private bool _passwordResetEnabled;
		private bool _passwordRetrievalEnabled;
		private bool _requiresQuestionAndAnswer;
		private bool _requiresUniqueEmail;

		/// <summary>
		/// All starting values come from the field initializers, so this constructor has nothing to
		/// do.
		/// </summary>
		public ConfigStore()
		{
		}

		public string ApplicationName
		{
			get{ return _applicationName; }
			set{ _applicationName = value; }
		}

		public string OriginatingCenterID
		{
			get{ return _originatingCenterID; }
			set{ _originatingCenterID = value; }
		}

		public string LoadingCenterID
		{
			get{ return _loadingCenterID; }
			set{ _loadingCenterID = value; }
		}

		public string SavePath
		{
			get{ return _savePath; }
			set{ _savePath = value; }
		}

		public int CurrentUserID
		{
			get{ return _currentUserID; }
			set{ _currentUserID = value; }
		}

		public string ServiceUser
		{
			get{ return _serviceUser; }
			set{ _serviceUser = value; }
		}

		/// <summary>
		/// Held as plain text in memory; this class does no encryption of its own.
		/// </summary>
		public string ServicePassword
		{
			get{ return _servicePassword; }
			set{ _servicePassword = value; }
		}

		public string SubmissionMethod
		{
			get{ return _submissionMethod; }
			set{ _submissionMethod = value; }
		}

		public string TemplateQuality
		{
			get{ return _templateQuality; }
			set{ _templateQuality = value; }
		}

		public string DatabaseServer
		{
			get{ return _databaseServer; }
			set{ _databaseServer = value; }
		}

		public string DatabaseName
		{
			get{ return _databaseName; }
			set{ _databaseName = value; }
		}

		public bool DatabaseMixedAuthenticationMode
		{
			get{ return _databaseMixedAuthenticationMode; }
			set{ _databaseMixedAuthenticationMode = value; }
		}

		public string DatabaseUser
		{
			get{ return _databaseUser; }
			set{ _databaseUser = value; }
		}

		public string DatabasePassword
		{
			get{ return _databasePassword; }
			set{ _databasePassword = value; }
		}

		/// <summary>
		/// PassPhrase and InitializationVector are plain strings with no length or format check
		/// here.
		/// </summary>
		public string PassPhrase
		{
			get{ return _passPhrase; }
			set{ _passPhrase = value; }
		}

		public string InitializationVector
		{
			get{ return _initializationVector; }
			set{ _initializationVector = value; }
		}

		public int EncryptionKeySize
		{
			get{ return _encryptionKeySize; }
			set{ _encryptionKeySize = value; }
		}

		public int PasswordFormatDefault
		{
			get{ return _passwordFormatDefault; }
			set{ _passwordFormatDefault = value; }
		}

		public bool ApprovalStatusDefault
		{
			get{ return _approvalStatusDefault; }
			set{ _approvalStatusDefault = value; }
		}

		public bool LockOutStatusDefault
		{
			get{ return _lockOutStatusDefault; }
			set{ _lockOutStatusDefault = value; }
		}

		public int MaxInvalidPasswordAttempt
		{
			get{ return _maxInvalidPasswordAttempt; }
			set{ _maxInvalidPasswordAttempt = value; }
		}

		public int MinPasswordLength
		{
			get{ return _minPasswordLength; }
			set{ _minPasswordLength = value; }
		}

		public int MinRequiredNonAlphanumericXters
		{
			get{ return _minRequiredNonAlphanumericXters; }
			set{ _minRequiredNonAlphanumericXters = value; }
		}

		public int PasswordAttemptWindow
		{
			get{ return _passwordAttemptWindow; }
			set{ _passwordAttemptWindow = value; }
		}

		public string PasswordStrengthExpression
		{
			get{ return _passwordStrengthExpression; }
			set{ _passwordStrengthExpression = value; }
		}

		public bool PasswordResetEnabled
		{
			get{ return _passwordResetEnabled; }
			set{ _passwordResetEnabled = value; }
		}

		public bool PasswordRetrievalEnabled
		{
			get{ return _passwordRetrievalEnabled; }
			set{ _passwordRetrievalEnabled = value; }
		}

		public bool RequiresQuestionAndAnswer
		{
			get{ return _requiresQuestionAndAnswer; }
			set{ _requiresQuestionAndAnswer = value; }
		}

		public bool RequiresUniqueEmail
		{
			get{ return _requiresUniqueEmail; }
			set{ _requiresUniqueEmail = value; }
		}

		/// <summary>
		/// Connection string for DatabaseServer and DatabaseName: with DatabaseUser and
		/// DatabasePassword in mixed authentication mode, else with Windows (integrated) security.
		/// </summary>
		public string DatabaseConnection
		{
			get
			{
				// An unset server or name is null, and concatenating null adds nothing, so an
				// unset server gives "Data Source=;".
				string connection = "Data Source=" + _databaseServer + ";Initial Catalog=" + _databaseName + ";";
				// The user and password are read only on this branch. In integrated mode they stay
				// stored but never reach the string. For example, server "srv", database "db",
				// user "u" and password "p" give "Data Source=srv;Initial Catalog=db;User
				// ID=u;Password=p;". With the mode off, the same fields give "Data
				// Source=srv;Initial Catalog=db;Integrated Security=SSPI;".
				if( _databaseMixedAuthenticationMode )
					return connection + "User ID=" + _databaseUser + ";Password=" + _databasePassword + ";";
				return connection + "Integrated Security=SSPI;";
			}
		}
	}
}
