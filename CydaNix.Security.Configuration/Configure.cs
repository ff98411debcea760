/*
 * Copies the settings held in a ConfigStore into the controls, lets the user edit them, and copies
 * them back only when every check in the Save handler passes. With a store passed in, the
 * constructor calls ConfigureControls, which also fills the server and database combo boxes
 * through SQLInfoEnumerator. Search, Refresh and the Generate buttons only change control
 * contents. Save writes to the store and sets IsValidated before asking to close. The FormClosing
 * handler refuses every close until IsValidated is true, and the caller reads the edited store
 * back through Configuration.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using CydaNix.Common;

namespace CydaNix.Security.Configuration
{
	/// <summary>
	/// Modal settings dialog. It loads values from a ConfigStore into the controls and writes them
	/// back only when every check in btnSave_Click passes.
	/// </summary>
	public class Configure : System.Windows.Forms.Form
	{
		#region Private Variable(s)

		/// <summary>
		/// The store being edited. It is shared by the constructors, ConfigureControls,
		/// btnSave_Click and the Configuration getter, and btnSave_Click is the only place that
		/// changes its settings after construction.
		/// </summary>
		private ConfigStore configStore;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox txtApplicationName;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton rdoNotApproved;
		private System.Windows.Forms.RadioButton rdoApproved;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.ComboBox cmbServers;
		private System.Windows.Forms.Button btnSearchServers;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.TextBox txtUsername;
		private System.Windows.Forms.TextBox txtPassword;
		private System.Windows.Forms.ComboBox cmbDatabases;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Button btnDBRefresh;
		private System.Windows.Forms.RadioButton rdoMixed;
		private System.Windows.Forms.RadioButton rdoWindows;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.RadioButton rdoEnabled;
		private System.Windows.Forms.RadioButton rdoLocked;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.TextBox txtPasswordStrength;
		private System.Windows.Forms.NumericUpDown nmPasswordWindow;
		private System.Windows.Forms.NumericUpDown nmMinReqNonAlphaNum;
		private System.Windows.Forms.NumericUpDown nmMinPasswordLength;
		private System.Windows.Forms.NumericUpDown nmPasswordAttempt;
		private System.Windows.Forms.CheckBox chkPasswordReset;
		private System.Windows.Forms.CheckBox chkUniqueEmail;
		private System.Windows.Forms.CheckBox chkSecurityQuestion;
		private System.Windows.Forms.CheckBox chkPasswordRetrieval;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.RadioButton rdoEncrypted;
		private System.Windows.Forms.RadioButton rdoClear;
		private System.Windows.Forms.RadioButton rdoHashed;
		private System.Windows.Forms.GroupBox groupBox7;
		private System.Windows.Forms.TextBox txtPassphrase;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.TextBox txtIV;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.Button btnGenerateIV;
		private System.Windows.Forms.Button btnGeneratePP;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox txtSavePath;
		private System.Windows.Forms.Button btnSelectDir;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
		private System.Windows.Forms.TextBox txtOriginatingCenter;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.TextBox txtLoadingCenter;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.GroupBox groupBox8;
		private System.Windows.Forms.TextBox txtServicePassword;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.TextBox txtServiceUser;
		private System.Windows.Forms.Label label22;
		private System.Windows.Forms.GroupBox groupBox9;
		private System.Windows.Forms.RadioButton radOffline;
		private System.Windows.Forms.RadioButton radOnline;
		private System.Windows.Forms.GroupBox groupBox10;
		private System.Windows.Forms.TextBox txtTempQuality;
		
		/// <summary>
		/// Read only by Configure_FormClosing. Save success and Cancel set it to true, nothing sets
		/// it back, so once it is true every later close goes through.
		/// </summary>
		private bool IsValidated = false;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#endregion //Private Variable(s)

		#region Public Property

		/// <summary>
		/// After a successful Save this reflects the edited values. After Cancel it holds whatever
		/// the constructor left, because the store is written only in the last branch of
		/// btnSave_Click.
		/// </summary>
		public ConfigStore Configuration
		{
			get{return configStore;}
		}
		#endregion //Public Property

		#region Public Methods

		/// <summary>
		/// ConfigureControls is not called here, so the controls keep the designer values: Mixed,
		/// Encrypted, Not Approved, Enabled, attempts 6, length 6, window 15. Neither capture-mode
		/// radio is checked, and both combo lists are empty. Save then fails the server check until
		/// Search and Refresh have been used.
		/// </summary>
		public Configure()
		{
			InitializeComponent();
			// InitializeComponent must run first, since every other member reads or writes the
			// controls it creates.
			configStore = new ConfigStore();
			// The default constructor starts with the Xml folder under the startup directory and
			// user ID 1. It does not fill the controls from the store.
			configStore.SavePath = Application.StartupPath + @"\Xml";
			configStore.CurrentUserID = 1;
		}

		/// <summary>
		/// No null check is made. A null store throws NullReferenceException on the first read in
		/// ConfigureControls.
		/// </summary>
		public Configure(ConfigStore store)
		{
			InitializeComponent();
			// Save writes into the store object held here, and Configuration returns that same
			// reference.
			configStore = store;
			ConfigureControls();
		}

		/// <summary>
		/// Copies each store property into its control. The combo lists are added to here, not
		/// cleared, so each call appends another copy of the search results.
		/// </summary>
		public void ConfigureControls()
		{
			this.txtApplicationName.Text = configStore.ApplicationName;
			this.txtLoadingCenter.Text = configStore.LoadingCenterID;
			this.txtOriginatingCenter.Text = configStore.OriginatingCenterID;
			this.txtSavePath.Text = configStore.SavePath;
			this.txtServiceUser.Text = configStore.ServiceUser;
			this.txtServicePassword.Text = configStore.ServicePassword;
			this.txtIV.Text = configStore.InitializationVector;
			this.txtPassphrase.Text = configStore.PassPhrase;
			this.txtPasswordStrength.Text = configStore.PasswordStrengthExpression;
			this.txtUsername.Text = configStore.DatabaseUser;
			this.txtPassword.Text = configStore.DatabasePassword;
			// Items must be filled before Text is set. Assigning Text that matches an item selects
			// it, and Save rejects SelectedIndex < 0.
			this.cmbServers.Items.AddRange(SearchServers());
			// If the stored server is not among the search results, the box shows the name but
			// SelectedIndex stays -1. Save then asks for server information until an entry is
			// picked from the list.
			this.cmbServers.Text = configStore.DatabaseServer;
			// The database list depends on the server name, so it is fetched only after the server
			// is known.
			this.cmbDatabases.Items.AddRange(SearchDatabases(configStore.DatabaseServer));
			// The same rule applies to the database name. The database list was fetched for the
			// stored server name, not for the combo's current selection.
			this.cmbDatabases.Text = configStore.DatabaseName;
			this.chkPasswordReset.Checked = configStore.PasswordResetEnabled;
			this.chkPasswordRetrieval.Checked = configStore.PasswordRetrievalEnabled;
			this.chkSecurityQuestion.Checked = configStore.RequiresQuestionAndAnswer;
			this.chkUniqueEmail.Checked = configStore.RequiresUniqueEmail;
			// NumericUpDown.Value throws ArgumentOutOfRangeException outside Minimum..Maximum. The
			// stored values must fit 3-25 here, 0-25 for non-alphanumerics, 3-10 for attempts and
			// 5-30 for the window.
			this.nmMinPasswordLength.Value = configStore.MinPasswordLength;
			this.nmMinReqNonAlphaNum.Value = configStore.MinRequiredNonAlphanumericXters;
			this.nmPasswordAttempt.Value = configStore.MaxInvalidPasswordAttempt;
			this.nmPasswordWindow.Value = configStore.PasswordAttemptWindow;
			// Any value other than exactly "online", including null or "Online", selects offline.
			if(configStore.SubmissionMethod == "online")
			{
				this.radOnline.Checked = true;
			}
			else
				this.radOffline.Checked = true;

			this.txtTempQuality.Text = configStore.TemplateQuality;

			if(configStore.ApprovalStatusDefault)
				this.rdoApproved.Checked = true;
			else
				this.rdoNotApproved.Checked = true;

			if(configStore.LockOutStatusDefault)
				this.rdoLocked.Checked = true;
			else
				this.rdoEnabled.Checked = true;

			if(configStore.DatabaseMixedAuthenticationMode)
				this.rdoMixed.Checked = true;
			else
				this.rdoWindows.Checked = true;

			// Stored format codes: 0 clear text, 1 hashed, 2 encrypted.
			if(configStore.PasswordFormatDefault == 0)
				this.rdoClear.Checked = true;
			else if(configStore.PasswordFormatDefault == 1)
				this.rdoHashed.Checked = true;
			else
				this.rdoEncrypted.Checked = true;
		}
		#endregion //Public Methods

		#region Private Methods

		/// <summary>
		/// Returns the enumerator's array as is. ComboBox.Items.AddRange throws
		/// ArgumentNullException if it is null.
		/// </summary>
		private string[]  SearchServers()
		{
			return new SQLInfoEnumerator().EnumerateSQLServers();
		}

		/// <summary>
		/// Uses a fresh enumerator on each call and sets SQLServer before enumerating, so no server
		/// name carries over from an earlier call.
		/// </summary>
		private string [] SearchDatabases(string ServerName)
		{
			SQLInfoEnumerator enumerator = new SQLInfoEnumerator();
			enumerator.SQLServer = ServerName;
			return enumerator.EnumerateSQLServersDatabases();
		}

		/// <summary>
		/// Only the server list is replaced. cmbDatabases keeps the databases of the previous
		/// server until Refresh is clicked.
		/// </summary>
		private void btnSearchServers_Click(object sender, System.EventArgs e)
		{
			this.cmbServers.Items.Clear();
			// Clearing first keeps a repeated search from listing servers twice.
			cmbServers.Items.AddRange(SearchServers());
		}

		/// <summary>
		/// Only the user name is tested. An empty password still gives true.
		/// </summary>
		private bool IsValidCredentials()
		{
			if(txtUsername.Text == string.Empty)
				return false;
			return true;
		}

		/// <summary>
		/// SelectedItem ignores typed text. A server name typed into the box but not chosen from
		/// the list also passes null.
		/// </summary>
		private void btnDBRefresh_Click(object sender, System.EventArgs e)
		{
			this.cmbDatabases.Items.Clear();
			// SelectedItem is null when no server is selected, and the cast passes null to
			// SearchDatabases.
			this.cmbDatabases.Items.AddRange(SearchDatabases((string)cmbServers.SelectedItem));
		}

		/// <summary>
		/// The designer sets rdoMixed.Checked before attaching this handler, so the login fields
		/// start enabled. They are first disabled when ConfigureControls checks rdoWindows for a
		/// store without mixed mode.
		/// </summary>
		private void rdoMixed_CheckedChanged_1(object sender, System.EventArgs e)
		{
			// Only rdoMixed carries this handler. Checking rdoWindows unchecks rdoMixed and raises
			// it with Checked false, which disables the login fields.
			if(((RadioButton)sender).Checked)
			{
				txtPassword.Enabled = true;
				txtUsername.Enabled = true;
			}
			else
			{
				txtPassword.Enabled = false;
				txtUsername.Enabled = false;
			}
		}

		/// <summary>
		/// The checks run in order, and only the first failing one shows its message. For example,
		/// a 15-character passphrase with every other field valid reaches the fourth branch. No
		/// branch but the last writes to the store, so a rejected Save leaves the store unchanged.
		/// </summary>
		private void btnSave_Click(object sender, System.EventArgs e)
		{
			// The test is for exactly empty, so a field that holds only spaces passes.
			if(txtApplicationName.Text == string.Empty || 
				txtPassphrase.Text == string.Empty || 
				txtIV.Text == string.Empty || 
				txtServiceUser.Text == string.Empty || 
				txtServicePassword.Text == string.Empty || 
				txtOriginatingCenter.Text == string.Empty || 
				txtLoadingCenter.Text == string.Empty ||
				txtSavePath.Text == string.Empty || 
				txtTempQuality.Text == string.Empty)
			{
				DialogBox db = new DialogBox("Kindly provide the fields marked in RED.");
				db.ShowDialog();

			}
			else if((txtUsername.Text == string.Empty || txtPassword.Text == string.Empty) && rdoMixed.Checked)
			{
				DialogBox db = new DialogBox("Kindly provide the login information for the SQL Server.");
				db.ShowDialog();
			}
			else if(cmbDatabases.SelectedIndex < 0 || cmbServers.SelectedIndex < 0)
			{
				DialogBox db = new DialogBox("Kindly provide the server information for the database.");
				db.ShowDialog();
			}
			else if(!(txtPassphrase.Text.Length == 16 && txtIV.Text.Length == 16))
			{
				// Both lengths must equal 16. A 16-character passphrase with a 17-character IV
				// fails.
				DialogBox db = new DialogBox("Encryption Pass Phrase and IV must be 16 alphanumeric characters long.");
				db.ShowDialog();
			}
			else
			{
				configStore.ApplicationName = txtApplicationName.Text;
				configStore.ApprovalStatusDefault = rdoApproved.Checked;
				// Fixed at 128 bits, tied to the 16-character length check above.
				configStore.EncryptionKeySize = 128;
				configStore.InitializationVector = txtIV.Text;
				configStore.LockOutStatusDefault = rdoLocked.Checked;
				// The NumericUpDown values are whole numbers within the designer ranges, so the
				// decimal-to-int casts keep the shown number exactly, e.g. 6.0 becomes 6.
				configStore.MaxInvalidPasswordAttempt = (int)nmPasswordAttempt.Value;
				configStore.MinPasswordLength = (int)nmMinPasswordLength.Value;
				configStore.MinRequiredNonAlphanumericXters = (int)nmMinReqNonAlphaNum.Value;
				configStore.PassPhrase = txtPassphrase.Text;
				configStore.PasswordAttemptWindow = (int)nmPasswordWindow.Value;
				configStore.PasswordResetEnabled = chkPasswordReset.Checked;
				configStore.PasswordRetrievalEnabled = chkPasswordRetrieval.Checked;
				configStore.PasswordStrengthExpression = txtPasswordStrength.Text;
				configStore.RequiresQuestionAndAnswer = chkSecurityQuestion.Checked;
				configStore.RequiresUniqueEmail = chkUniqueEmail.Checked;
				// Stored format codes: 0 clear text, 1 hashed, 2 encrypted. Exactly one radio in
				// groupBox6 is checked, so one line applies.
				if(rdoClear.Checked) configStore.PasswordFormatDefault = 0;
				if(rdoEncrypted.Checked) configStore.PasswordFormatDefault = 2;
				if(rdoHashed.Checked) configStore.PasswordFormatDefault = 1;
				// If neither capture radio is checked, as on a default-constructed form,
				// SubmissionMethod keeps its earlier value.
				if(radOnline.Checked)configStore.SubmissionMethod = "online";
				if(radOffline.Checked)configStore.SubmissionMethod = "offline";
				configStore.TemplateQuality = txtTempQuality.Text;
				// SelectedItem rather than Text is saved, so only an entry from the server list is
				// stored.
				configStore.DatabaseServer = (string)cmbServers.SelectedItem;
				configStore.DatabaseUser = txtUsername.Text;
				configStore.DatabasePassword = txtPassword.Text;
				configStore.DatabaseMixedAuthenticationMode = rdoMixed.Checked;
				// The check above guarantees an index of 0 or more here, so SelectedItem is a
				// listed database name.
				configStore.DatabaseName = (string)cmbDatabases.SelectedItem;
				if(txtSavePath.Text == string.Empty)
				{
					configStore.SavePath = Application.StartupPath;
				}
				else configStore.SavePath =  txtSavePath.Text;
				// CreateDirectory also creates missing parent folders and does nothing if the
				// folder already exists. It can throw if the path cannot be created.
				System.IO.Directory.CreateDirectory(configStore.SavePath + @"\My Data");
				// The center IDs are at most 6 characters because of the designer MaxLength.
				// Service user and password are limited to 25 characters.
				configStore.OriginatingCenterID = txtOriginatingCenter.Text;
				configStore.LoadingCenterID = txtLoadingCenter.Text;
				configStore.ServiceUser = txtServiceUser.Text;
				configStore.ServicePassword = txtServicePassword.Text;

				// Setting this flag lets the close go through. Mono raises FormClosing as soon as
				// btnSave's DialogResult is set, before this handler runs, so the close is asked for
				// again here.
				IsValidated = true;
				this.DialogResult = DialogResult.OK;
			}
		}

		private void Configure_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// btnSave has DialogResult.OK, so every Save click starts a close. While IsValidated
			// is false the close is cancelled, so a failed check keeps the dialog open with its
			// entries. The title-bar close is blocked the same way until Save succeeds or Cancel
			// is clicked.
			if(!IsValidated) e.Cancel = true;
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// btnCancel has DialogResult.Cancel. The flag must be set here, or
			// Configure_FormClosing would cancel that close too; under Mono that close has already
			// been refused, so it is asked for again.
			IsValidated = true;
			this.DialogResult = DialogResult.Cancel;
		}

		private void btnGeneratePP_Click(object sender, System.EventArgs e)
		{
			// Both generate buttons ask CryptoString for the same 16,16 arguments as the length
			// rule in btnSave_Click.
			this.txtPassphrase.Text = CryptoString.Generate(16,16);
		}

		private void btnGenerateIV_Click(object sender, System.EventArgs e)
		{
			this.txtIV.Text = CryptoString.Generate(16,16);
		}

		/// <summary>
		/// txtSavePath is read-only, so this dialog is the only way to change the save path.
		/// Cancelling the dialog keeps the current text.
		/// </summary>
		private void btnSelectDir_Click(object sender, System.EventArgs e)
		{
			if(folderBrowserDialog.ShowDialog() == DialogResult.OK)
			{
				this.txtSavePath.Text = folderBrowserDialog.SelectedPath;
			}
		}

		#endregion //Private Methods

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposes the designer container only on an explicit dispose. base.Dispose then
			// releases the form and its child controls.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			panel1 = new System.Windows.Forms.Panel();
			label3 = new System.Windows.Forms.Label();
			label4 = new System.Windows.Forms.Label();
			txtApplicationName = new System.Windows.Forms.TextBox();
			groupBox1 = new System.Windows.Forms.GroupBox();
			rdoNotApproved = new System.Windows.Forms.RadioButton();
			rdoApproved = new System.Windows.Forms.RadioButton();
			groupBox2 = new System.Windows.Forms.GroupBox();
			rdoMixed = new System.Windows.Forms.RadioButton();
			label9 = new System.Windows.Forms.Label();
			rdoWindows = new System.Windows.Forms.RadioButton();
			label8 = new System.Windows.Forms.Label();
			txtPassword = new System.Windows.Forms.TextBox();
			txtUsername = new System.Windows.Forms.TextBox();
			btnDBRefresh = new System.Windows.Forms.Button();
			btnSearchServers = new System.Windows.Forms.Button();
			cmbDatabases = new System.Windows.Forms.ComboBox();
			cmbServers = new System.Windows.Forms.ComboBox();
			label7 = new System.Windows.Forms.Label();
			label10 = new System.Windows.Forms.Label();
			label6 = new System.Windows.Forms.Label();
			groupBox3 = new System.Windows.Forms.GroupBox();
			txtLoadingCenter = new System.Windows.Forms.TextBox();
			txtOriginatingCenter = new System.Windows.Forms.TextBox();
			label20 = new System.Windows.Forms.Label();
			label19 = new System.Windows.Forms.Label();
			groupBox4 = new System.Windows.Forms.GroupBox();
			btnSelectDir = new System.Windows.Forms.Button();
			groupBox8 = new System.Windows.Forms.GroupBox();
			txtServicePassword = new System.Windows.Forms.TextBox();
			label21 = new System.Windows.Forms.Label();
			txtServiceUser = new System.Windows.Forms.TextBox();
			label22 = new System.Windows.Forms.Label();
			chkSecurityQuestion = new System.Windows.Forms.CheckBox();
			chkUniqueEmail = new System.Windows.Forms.CheckBox();
			chkPasswordRetrieval = new System.Windows.Forms.CheckBox();
			chkPasswordReset = new System.Windows.Forms.CheckBox();
			txtSavePath = new System.Windows.Forms.TextBox();
			txtPasswordStrength = new System.Windows.Forms.TextBox();
			nmPasswordWindow = new System.Windows.Forms.NumericUpDown();
			nmMinReqNonAlphaNum = new System.Windows.Forms.NumericUpDown();
			nmMinPasswordLength = new System.Windows.Forms.NumericUpDown();
			nmPasswordAttempt = new System.Windows.Forms.NumericUpDown();
			groupBox6 = new System.Windows.Forms.GroupBox();
			rdoHashed = new System.Windows.Forms.RadioButton();
			rdoEncrypted = new System.Windows.Forms.RadioButton();
			rdoClear = new System.Windows.Forms.RadioButton();
			groupBox5 = new System.Windows.Forms.GroupBox();
			rdoEnabled = new System.Windows.Forms.RadioButton();
			rdoLocked = new System.Windows.Forms.RadioButton();
			label5 = new System.Windows.Forms.Label();
			label16 = new System.Windows.Forms.Label();
			label15 = new System.Windows.Forms.Label();
			label14 = new System.Windows.Forms.Label();
			label13 = new System.Windows.Forms.Label();
			label12 = new System.Windows.Forms.Label();
			label11 = new System.Windows.Forms.Label();
			groupBox7 = new System.Windows.Forms.GroupBox();
			txtIV = new System.Windows.Forms.TextBox();
			label18 = new System.Windows.Forms.Label();
			txtPassphrase = new System.Windows.Forms.TextBox();
			label17 = new System.Windows.Forms.Label();
			btnGenerateIV = new System.Windows.Forms.Button();
			btnGeneratePP = new System.Windows.Forms.Button();
			btnSave = new System.Windows.Forms.Button();
			btnCancel = new System.Windows.Forms.Button();
			folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			groupBox9 = new System.Windows.Forms.GroupBox();
			radOffline = new System.Windows.Forms.RadioButton();
			radOnline = new System.Windows.Forms.RadioButton();
			groupBox10 = new System.Windows.Forms.GroupBox();
			txtTempQuality = new System.Windows.Forms.TextBox();
			panel1.SuspendLayout();
			groupBox1.SuspendLayout();
			groupBox2.SuspendLayout();
			groupBox3.SuspendLayout();
			groupBox4.SuspendLayout();
			groupBox8.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(nmPasswordWindow)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(nmMinReqNonAlphaNum)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(nmMinPasswordLength)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(nmPasswordAttempt)).BeginInit();
			groupBox6.SuspendLayout();
			groupBox5.SuspendLayout();
			groupBox7.SuspendLayout();
			groupBox9.SuspendLayout();
			groupBox10.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			panel1.BackColor = System.Drawing.Color.LightSteelBlue;
			panel1.Controls.Add(this.label3);
			panel1.Dock = System.Windows.Forms.DockStyle.Top;
			panel1.ForeColor = System.Drawing.Color.White;
			panel1.Location = new System.Drawing.Point(0, 0);
			panel1.Name = "panel1";
			panel1.Size = new System.Drawing.Size(778, 48);
			panel1.TabIndex = 2;
			// 
			// label3
			// 
			label3.AutoSize = true;
			label3.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			label3.ForeColor = System.Drawing.Color.DodgerBlue;
			label3.Location = new System.Drawing.Point(6, 9);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(319, 31);
			label3.TabIndex = 6;
			label3.Text = "Application Default Settings";
			// 
			// label4
			// 
			label4.AutoSize = true;
			label4.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			label4.ForeColor = System.Drawing.Color.DarkRed;
			label4.Location = new System.Drawing.Point(8, 21);
			label4.Name = "label4";
			label4.Size = new System.Drawing.Size(155, 23);
			label4.TabIndex = 7;
			label4.Text = "Application Name";
			// 
			// txtApplicationName
			// 
			txtApplicationName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			txtApplicationName.Location = new System.Drawing.Point(114, 17);
			txtApplicationName.Name = "txtApplicationName";
			txtApplicationName.Size = new System.Drawing.Size(229, 29);
			txtApplicationName.TabIndex = 0;
			// 
			// groupBox1
			// 
			groupBox1.Controls.Add(this.rdoNotApproved);
			groupBox1.Controls.Add(this.rdoApproved);
			groupBox1.Location = new System.Drawing.Point(177, 225);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new System.Drawing.Size(185, 44);
			groupBox1.TabIndex = 9;
			groupBox1.TabStop = false;
			groupBox1.Text = "Default Approval Status";
			// 
			// rdoNotApproved
			// 
			rdoNotApproved.AutoSize = true;
			rdoNotApproved.Checked = true;
			rdoNotApproved.FlatStyle = System.Windows.Forms.FlatStyle.System;
			rdoNotApproved.Location = new System.Drawing.Point(87, 20);
			rdoNotApproved.Name = "rdoNotApproved";
			rdoNotApproved.Size = new System.Drawing.Size(142, 28);
			rdoNotApproved.TabIndex = 1;
			rdoNotApproved.TabStop = true;
			rdoNotApproved.Text = "Not Approved";
			rdoNotApproved.UseVisualStyleBackColor = true;
			// 
			// rdoApproved
			// 
			rdoApproved.AutoSize = true;
			rdoApproved.Location = new System.Drawing.Point(6, 20);
			rdoApproved.Name = "rdoApproved";
			rdoApproved.Size = new System.Drawing.Size(109, 27);
			rdoApproved.TabIndex = 0;
			rdoApproved.Text = "Approved";
			rdoApproved.UseVisualStyleBackColor = true;
			// 
			// groupBox2
			// 
			groupBox2.Controls.Add(this.rdoMixed);
			groupBox2.Controls.Add(this.label9);
			groupBox2.Controls.Add(this.rdoWindows);
			groupBox2.Controls.Add(this.label8);
			groupBox2.Controls.Add(this.txtPassword);
			groupBox2.Controls.Add(this.txtUsername);
			groupBox2.Controls.Add(this.btnDBRefresh);
			groupBox2.Controls.Add(this.btnSearchServers);
			groupBox2.Controls.Add(this.cmbDatabases);
			groupBox2.Controls.Add(this.cmbServers);
			groupBox2.Controls.Add(this.label7);
			groupBox2.Controls.Add(this.label10);
			groupBox2.Controls.Add(this.label6);
			groupBox2.ForeColor = System.Drawing.Color.DarkSlateGray;
			groupBox2.Location = new System.Drawing.Point(1, 152);
			groupBox2.Name = "groupBox2";
			groupBox2.Size = new System.Drawing.Size(354, 175);
			groupBox2.TabIndex = 10;
			groupBox2.TabStop = false;
			groupBox2.Text = "Database Settings";
			// 
			// rdoMixed
			// 
			rdoMixed.AutoSize = true;
			rdoMixed.Checked = true;
			rdoMixed.FlatStyle = System.Windows.Forms.FlatStyle.System;
			rdoMixed.Location = new System.Drawing.Point(212, 79);
			rdoMixed.Name = "rdoMixed";
			rdoMixed.Size = new System.Drawing.Size(80, 28);
			rdoMixed.TabIndex = 5;
			rdoMixed.TabStop = true;
			rdoMixed.Text = "Mixed";
			rdoMixed.UseVisualStyleBackColor = true;
			rdoMixed.CheckedChanged += new System.EventHandler(this.rdoMixed_CheckedChanged_1);
			// 
			// label9
			// 
			label9.AutoSize = true;
			label9.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			label9.Location = new System.Drawing.Point(47, 109);
			label9.Name = "label9";
			label9.Size = new System.Drawing.Size(94, 23);
			label9.TabIndex = 11;
			label9.Text = "Username:";
			// 
			// rdoWindows
			// 
			rdoWindows.AutoSize = true;
			rdoWindows.Location = new System.Drawing.Point(114, 80);
			rdoWindows.Name = "rdoWindows";
			rdoWindows.Size = new System.Drawing.Size(104, 27);
			rdoWindows.TabIndex = 4;
			rdoWindows.Text = "Windows";
			rdoWindows.UseVisualStyleBackColor = true;
			// 
			// label8
			// 
			label8.AutoSize = true;
			label8.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			label8.Location = new System.Drawing.Point(52, 139);
			label8.Name = "label8";
			label8.Size = new System.Drawing.Size(85, 23);
			label8.TabIndex = 11;
			label8.Text = "Password";
			// 
			// txtPassword
			// 
			txtPassword.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			txtPassword.Location = new System.Drawing.Point(114, 134);
			txtPassword.Name = "txtPassword";
			txtPassword.PasswordChar = '*';
			txtPassword.Size = new System.Drawing.Size(133, 29);
			txtPassword.TabIndex = 7;
			// 
			// txtUsername
			// 
			txtUsername.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			txtUsername.Location = new System.Drawing.Point(114, 104);
			txtUsername.Name = "txtUsername";
			txtUsername.Size = new System.Drawing.Size(147, 29);
			txtUsername.TabIndex = 6;
			// 
			// btnDBRefresh
			// 
			btnDBRefresh.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			btnDBRefresh.ForeColor = System.Drawing.Color.SlateGray;
			btnDBRefresh.Location = new System.Drawing.Point(267, 50);
			btnDBRefresh.Name = "btnDBRefresh";
			btnDBRefresh.Size = new System.Drawing.Size(75, 21);
			btnDBRefresh.TabIndex = 2;
			btnDBRefresh.Text = "Refresh";
			btnDBRefresh.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			btnDBRefresh.UseVisualStyleBackColor = true;
			btnDBRefresh.Click += new System.EventHandler(this.btnDBRefresh_Click);
			// 
			// btnSearchServers
			// 
			btnSearchServers.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			btnSearchServers.ForeColor = System.Drawing.Color.SlateGray;
			btnSearchServers.Location = new System.Drawing.Point(267, 21);
			btnSearchServers.Name = "btnSearchServers";
			btnSearchServers.Size = new System.Drawing.Size(75, 21);
			btnSearchServers.TabIndex = 0;
			btnSearchServers.Text = "Search..";
			btnSearchServers.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			btnSearchServers.UseVisualStyleBackColor = true;
			btnSearchServers.Click += new System.EventHandler(this.btnSearchServers_Click);
			// 
			// cmbDatabases
			// 
			cmbDatabases.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			cmbDatabases.FormattingEnabled = true;
			cmbDatabases.Location = new System.Drawing.Point(114, 50);
			cmbDatabases.Name = "cmbDatabases";
			cmbDatabases.Size = new System.Drawing.Size(147, 31);
			cmbDatabases.TabIndex = 3;
			// 
			// cmbServers
			// 
			cmbServers.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			cmbServers.FormattingEnabled = true;
			cmbServers.Location = new System.Drawing.Point(114, 21);
			cmbServers.Name = "cmbServers";
			cmbServers.Size = new System.Drawing.Size(147, 31);
			cmbServers.TabIndex = 1;
			// 
			// label7
			// 
			label7.AutoSize = true;
			label7.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			label7.Location = new System.Drawing.Point(21, 82);
			label7.Name = "label7";
			label7.Size = new System.Drawing.Size(134, 23);
			label7.TabIndex = 7;
			label7.Text = "Authentication:";
			// 
			// label10
			// 
			label10.AutoSize = true;
			label10.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			label10.Location = new System.Drawing.Point(46, 54);
			label10.Name = "label10";
			label10.Size = new System.Drawing.Size(96, 23);
			label10.TabIndex = 7;
			label10.Text = "Databases:";
			// 
			// label6
			// 
			label6.AutoSize = true;
			label6.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			label6.Location = new System.Drawing.Point(16, 25);
			label6.Name = "label6";
			label6.Size = new System.Drawing.Size(147, 23);
			label6.TabIndex = 7;
			label6.Text = "Database Server:";
			// 
			// groupBox3
			// 
			groupBox3.Controls.Add(this.txtLoadingCenter);
			groupBox3.Controls.Add(this.txtOriginatingCenter);
			groupBox3.Controls.Add(this.txtApplicationName);
			groupBox3.Controls.Add(this.label20);
			groupBox3.Controls.Add(this.label19);
			groupBox3.Controls.Add(this.label4);
			groupBox3.Location = new System.Drawing.Point(0, 54);
			groupBox3.Name = "groupBox3";
			groupBox3.Size = new System.Drawing.Size(355, 97);
			groupBox3.TabIndex = 11;
			groupBox3.TabStop = false;
			groupBox3.Text = "Application Settings";
			// 
			// txtLoadingCenter
			// 
			txtLoadingCenter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			txtLoadingCenter.Location = new System.Drawing.Point(114, 63);
			txtLoadingCenter.MaxLength = 6;
			txtLoadingCenter.Name = "txtLoadingCenter";
			txtLoadingCenter.Size = new System.Drawing.Size(147, 29);
			txtLoadingCenter.TabIndex = 2;
			// 
			// txtOriginatingCenter
			// 
			txtOriginatingCenter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			txtOriginatingCenter.Location = new System.Drawing.Point(114, 40);
			txtOriginatingCenter.MaxLength = 6;
			txtOriginatingCenter.Name = "txtOriginatingCenter";
			txtOriginatingCenter.Size = new System.Drawing.Size(147, 29);
			txtOriginatingCenter.TabIndex = 1;
			// 
			// label20
			// 
			label20.AutoSize = true;
			label20.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			label20.ForeColor = System.Drawing.Color.DarkRed;
			label20.Location = new System.Drawing.Point(22, 67);
			label20.Name = "label20";
			label20.Size = new System.Drawing.Size(133, 23);
			label20.TabIndex = 7;
			label20.Text = "Loading Center";
			// 
			// label19
			// 
			label19.AutoSize = true;
			label19.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			label19.ForeColor = System.Drawing.Color.DarkRed;
			label19.Location = new System.Drawing.Point(6, 44);
			label19.Name = "label19";
			label19.Size = new System.Drawing.Size(161, 23);
			label19.TabIndex = 7;
			label19.Text = "Originating Center";
			// 
			// groupBox4
			// 
			groupBox4.Controls.Add(this.btnSelectDir);
			groupBox4.Controls.Add(this.groupBox8);
			groupBox4.Controls.Add(this.chkSecurityQuestion);
			groupBox4.Controls.Add(this.chkUniqueEmail);
			groupBox4.Controls.Add(this.chkPasswordRetrieval);
			groupBox4.Controls.Add(this.chkPasswordReset);
			groupBox4.Controls.Add(this.txtSavePath);
			groupBox4.Controls.Add(this.txtPasswordStrength);
			groupBox4.Controls.Add(this.nmPasswordWindow);
			groupBox4.Controls.Add(this.nmMinReqNonAlphaNum);
			groupBox4.Controls.Add(this.nmMinPasswordLength);
			groupBox4.Controls.Add(this.nmPasswordAttempt);
			groupBox4.Controls.Add(this.groupBox6);
			groupBox4.Controls.Add(this.groupBox5);
			groupBox4.Controls.Add(this.label5);
			groupBox4.Controls.Add(this.label16);
			groupBox4.Controls.Add(this.label15);
			groupBox4.Controls.Add(this.label14);
			groupBox4.Controls.Add(this.label13);
			groupBox4.Controls.Add(this.label12);
			groupBox4.Controls.Add(this.label11);
			groupBox4.Controls.Add(this.groupBox1);
			groupBox4.Location = new System.Drawing.Point(397, 68);
			groupBox4.Name = "groupBox4";
			groupBox4.Size = new System.Drawing.Size(376, 365);
			groupBox4.TabIndex = 12;
			groupBox4.TabStop = false;
			groupBox4.Text = "User Account Settings";
			// 
			// btnSelectDir
			// 
			btnSelectDir.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			btnSelectDir.ForeColor = System.Drawing.Color.DarkSlateGray;
			btnSelectDir.Location = new System.Drawing.Point(330, 270);
			btnSelectDir.Name = "btnSelectDir";
			btnSelectDir.Size = new System.Drawing.Size(32, 22);
			btnSelectDir.TabIndex = 12;
			btnSelectDir.Text = "....";
			btnSelectDir.TextAlign = System.Drawing.ContentAlignment.BottomRight;
			btnSelectDir.UseVisualStyleBackColor = true;
			btnSelectDir.Click += new System.EventHandler(this.btnSelectDir_Click);
			// 
			// groupBox8
			// 
			groupBox8.Controls.Add(this.txtServicePassword);
			groupBox8.Controls.Add(this.label21);
			groupBox8.Controls.Add(this.txtServiceUser);
			groupBox8.Controls.Add(this.label22);
			groupBox8.Location = new System.Drawing.Point(12, 291);
			groupBox8.Name = "groupBox8";
			groupBox8.Size = new System.Drawing.Size(350, 68);
			groupBox8.TabIndex = 13;
			groupBox8.TabStop = false;
			groupBox8.Text = "Data Upload Interface";
			// 
			// txtServicePassword
			// 
			txtServicePassword.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			txtServicePassword.Location = new System.Drawing.Point(190, 37);
			txtServicePassword.MaxLength = 25;
			txtServicePassword.Name = "txtServicePassword";
			txtServicePassword.PasswordChar = '*';
			txtServicePassword.Size = new System.Drawing.Size(147, 29);
			txtServicePassword.TabIndex = 1;
			// 
			// label21
			// 
			label21.AutoSize = true;
			label21.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			label21.ForeColor = System.Drawing.Color.DarkRed;
			label21.Location = new System.Drawing.Point(105, 16);
			label21.Name = "label21";
			label21.Size = new System.Drawing.Size(114, 23);
			label21.TabIndex = 7;
			label21.Text = "Service User:";
			// 
			// txtServiceUser
			// 
			txtServiceUser.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			txtServiceUser.Location = new System.Drawing.Point(190, 14);
			txtServiceUser.MaxLength = 25;
			txtServiceUser.Name = "txtServiceUser";
			txtServiceUser.Size = new System.Drawing.Size(147, 29);
			txtServiceUser.TabIndex = 0;
			// 
			// label22
			// 
			label22.AutoSize = true;
			label22.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			label22.ForeColor = System.Drawing.Color.DarkRed;
			label22.Location = new System.Drawing.Point(117, 39);
			label22.Name = "label22";
			label22.Size = new System.Drawing.Size(90, 23);
			label22.TabIndex = 7;
			label22.Text = "Password:";
			// 
			// chkSecurityQuestion
			// 
			chkSecurityQuestion.AutoSize = true;
			chkSecurityQuestion.Location = new System.Drawing.Point(24, 164);
			chkSecurityQuestion.Name = "chkSecurityQuestion";
			chkSecurityQuestion.Size = new System.Drawing.Size(240, 27);
			chkSecurityQuestion.TabIndex = 7;
			chkSecurityQuestion.Text = "Requires Security Question";
			chkSecurityQuestion.UseVisualStyleBackColor = true;
			// 
			// chkUniqueEmail
			// 
			chkUniqueEmail.AutoSize = true;
			chkUniqueEmail.Location = new System.Drawing.Point(23, 148);
			chkUniqueEmail.Name = "chkUniqueEmail";
			chkUniqueEmail.Size = new System.Drawing.Size(207, 27);
			chkUniqueEmail.TabIndex = 5;
			chkUniqueEmail.Text = "Requires Unique Email";
			chkUniqueEmail.UseVisualStyleBackColor = true;
			// 
			// chkPasswordRetrieval
			// 
			chkPasswordRetrieval.AutoSize = true;
			chkPasswordRetrieval.Location = new System.Drawing.Point(202, 164);
			chkPasswordRetrieval.Name = "chkPasswordRetrieval";
			chkPasswordRetrieval.Size = new System.Drawing.Size(232, 27);
			chkPasswordRetrieval.TabIndex = 8;
			chkPasswordRetrieval.Text = "Enable Password Retrieval";
			chkPasswordRetrieval.UseVisualStyleBackColor = true;
			// 
			// chkPasswordReset
			// 
			chkPasswordReset.Location = new System.Drawing.Point(202, 148);
			chkPasswordReset.Name = "chkPasswordReset";
			chkPasswordReset.Size = new System.Drawing.Size(160, 17);
			chkPasswordReset.TabIndex = 6;
			chkPasswordReset.Text = "Enable Password Reset";
			chkPasswordReset.UseVisualStyleBackColor = true;
			// 
			// txtSavePath
			// 
			txtSavePath.BackColor = System.Drawing.Color.White;
			txtSavePath.BorderStyle = System.Windows.Forms.BorderStyle.None;
			txtSavePath.Location = new System.Drawing.Point(202, 274);
			txtSavePath.Name = "txtSavePath";
			txtSavePath.ReadOnly = true;
			txtSavePath.Size = new System.Drawing.Size(107, 22);
			txtSavePath.TabIndex = 8;
			// 
			// txtPasswordStrength
			// 
			txtPasswordStrength.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			txtPasswordStrength.Location = new System.Drawing.Point(202, 110);
			txtPasswordStrength.Name = "txtPasswordStrength";
			txtPasswordStrength.Size = new System.Drawing.Size(159, 29);
			txtPasswordStrength.TabIndex = 4;
			// 
			// nmPasswordWindow
			// 
			nmPasswordWindow.Location = new System.Drawing.Point(202, 87);
			nmPasswordWindow.Maximum = new decimal(new int[] { 30, 0, 0, 0});
			nmPasswordWindow.Minimum = new decimal(new int[] { 5, 0, 0, 0});
			nmPasswordWindow.Name = "nmPasswordWindow";
			nmPasswordWindow.Size = new System.Drawing.Size(147, 29);
			nmPasswordWindow.TabIndex = 3;
			nmPasswordWindow.Value = new decimal(new int[] { 15, 0, 0, 0});
			// 
			// nmMinReqNonAlphaNum
			// 
			nmMinReqNonAlphaNum.Location = new System.Drawing.Point(202, 64);
			nmMinReqNonAlphaNum.Maximum = new decimal(new int[] { 25, 0, 0, 0});
			nmMinReqNonAlphaNum.Name = "nmMinReqNonAlphaNum";
			nmMinReqNonAlphaNum.Size = new System.Drawing.Size(147, 29);
			nmMinReqNonAlphaNum.TabIndex = 2;
			// 
			// nmMinPasswordLength
			// 
			nmMinPasswordLength.Location = new System.Drawing.Point(202, 41);
			nmMinPasswordLength.Maximum = new decimal(new int[] { 25, 0, 0, 0});
			nmMinPasswordLength.Minimum = new decimal(new int[] { 3, 0, 0, 0});
			nmMinPasswordLength.Name = "nmMinPasswordLength";
			nmMinPasswordLength.Size = new System.Drawing.Size(147, 29);
			nmMinPasswordLength.TabIndex = 1;
			nmMinPasswordLength.Value = new decimal(new int[] { 6, 0, 0, 0});
			// 
			// nmPasswordAttempt
			// 
			nmPasswordAttempt.Location = new System.Drawing.Point(202, 18);
			nmPasswordAttempt.Maximum = new decimal(new int[] { 10, 0, 0, 0});
			nmPasswordAttempt.Minimum = new decimal(new int[] { 3, 0, 0, 0});
			nmPasswordAttempt.Name = "nmPasswordAttempt";
			nmPasswordAttempt.Size = new System.Drawing.Size(147, 29);
			nmPasswordAttempt.TabIndex = 0;
			nmPasswordAttempt.Value = new decimal(new int[] { 6, 0, 0, 0});
			// 
			// groupBox6
			// 
			groupBox6.Controls.Add(this.rdoHashed);
			groupBox6.Controls.Add(this.rdoEncrypted);
			groupBox6.Controls.Add(this.rdoClear);
			groupBox6.Location = new System.Drawing.Point(12, 181);
			groupBox6.Name = "groupBox6";
			groupBox6.Size = new System.Drawing.Size(350, 44);
			groupBox6.TabIndex = 9;
			groupBox6.TabStop = false;
			groupBox6.Text = "Default Password Format";
			// 
			// rdoHashed
			// 
			rdoHashed.AutoSize = true;
			rdoHashed.FlatStyle = System.Windows.Forms.FlatStyle.System;
			rdoHashed.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			rdoHashed.Location = new System.Drawing.Point(210, 19);
			rdoHashed.Name = "rdoHashed";
			rdoHashed.Size = new System.Drawing.Size(93, 28);
			rdoHashed.TabIndex = 2;
			rdoHashed.Text = "Hashed";
			rdoHashed.UseVisualStyleBackColor = true;
			// 
			// rdoEncrypted
			// 
			rdoEncrypted.AutoSize = true;
			rdoEncrypted.Checked = true;
			rdoEncrypted.FlatStyle = System.Windows.Forms.FlatStyle.System;
			rdoEncrypted.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			rdoEncrypted.Location = new System.Drawing.Point(104, 19);
			rdoEncrypted.Name = "rdoEncrypted";
			rdoEncrypted.Size = new System.Drawing.Size(116, 28);
			rdoEncrypted.TabIndex = 1;
			rdoEncrypted.TabStop = true;
			rdoEncrypted.Text = "Encrypted";
			rdoEncrypted.UseVisualStyleBackColor = true;
			// 
			// rdoClear
			// 
			rdoClear.AutoSize = true;
			rdoClear.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			rdoClear.Location = new System.Drawing.Point(6, 20);
			rdoClear.Name = "rdoClear";
			rdoClear.Size = new System.Drawing.Size(114, 27);
			rdoClear.TabIndex = 0;
			rdoClear.Text = "Clear Text";
			rdoClear.UseVisualStyleBackColor = true;
			// 
			// groupBox5
			// 
			groupBox5.Controls.Add(this.rdoEnabled);
			groupBox5.Controls.Add(this.rdoLocked);
			groupBox5.Location = new System.Drawing.Point(12, 225);
			groupBox5.Name = "groupBox5";
			groupBox5.Size = new System.Drawing.Size(153, 44);
			groupBox5.TabIndex = 9;
			groupBox5.TabStop = false;
			groupBox5.Text = "Default Lock-Out Status";
			// 
			// rdoEnabled
			// 
			rdoEnabled.AutoSize = true;
			rdoEnabled.Checked = true;
			rdoEnabled.FlatStyle = System.Windows.Forms.FlatStyle.System;
			rdoEnabled.Location = new System.Drawing.Point(73, 20);
			rdoEnabled.Name = "rdoEnabled";
			rdoEnabled.Size = new System.Drawing.Size(95, 28);
			rdoEnabled.TabIndex = 1;
			rdoEnabled.TabStop = true;
			rdoEnabled.Text = "Enabled";
			rdoEnabled.UseVisualStyleBackColor = true;
			// 
			// rdoLocked
			// 
			rdoLocked.AutoSize = true;
			rdoLocked.Location = new System.Drawing.Point(6, 20);
			rdoLocked.Name = "rdoLocked";
			rdoLocked.Size = new System.Drawing.Size(88, 27);
			rdoLocked.TabIndex = 0;
			rdoLocked.Text = "Locked";
			rdoLocked.UseVisualStyleBackColor = true;
			// 
			// label5
			// 
			label5.AutoSize = true;
			label5.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			label5.Location = new System.Drawing.Point(98, 275);
			label5.Name = "label5";
			label5.Size = new System.Drawing.Size(140, 23);
			label5.TabIndex = 7;
			label5.Text = "XML Store Path:";
			// 
			// label16
			// 
			label16.AutoSize = true;
			label16.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			label16.Location = new System.Drawing.Point(145, 134);
			label16.Name = "label16";
			label16.Size = new System.Drawing.Size(68, 23);
			label16.TabIndex = 7;
			label16.Text = "Others:";
			// 
			// label15
			// 
			label15.AutoSize = true;
			label15.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			label15.Location = new System.Drawing.Point(34, 113);
			label15.Name = "label15";
			label15.Size = new System.Drawing.Size(239, 23);
			label15.TabIndex = 7;
			label15.Text = "Password Strength Validator";
			// 
			// label14
			// 
			label14.AutoSize = true;
			label14.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			label14.Location = new System.Drawing.Point(39, 90);
			label14.Name = "label14";
			label14.Size = new System.Drawing.Size(231, 23);
			label14.TabIndex = 7;
			label14.Text = "Password Attempt Window";
			// 
			// label13
			// 
			label13.AutoSize = true;
			label13.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			label13.Location = new System.Drawing.Point(9, 67);
			label13.Name = "label13";
			label13.Size = new System.Drawing.Size(276, 23);
			label13.TabIndex = 7;
			label13.Text = "Min. Req. Non-Alpha-Num. Xters";
			// 
			// label12
			// 
			label12.AutoSize = true;
			label12.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			label12.Location = new System.Drawing.Point(38, 44);
			label12.Name = "label12";
			label12.Size = new System.Drawing.Size(229, 23);
			label12.TabIndex = 7;
			label12.Text = "Minimum Password Length";
			// 
			// label11
			// 
			label11.AutoSize = true;
			label11.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			label11.Location = new System.Drawing.Point(19, 21);
			label11.Name = "label11";
			label11.Size = new System.Drawing.Size(262, 23);
			label11.TabIndex = 7;
			label11.Text = "Max. Invalid Password Attempt";
			// 
			// groupBox7
			// 
			groupBox7.Controls.Add(this.txtIV);
			groupBox7.Controls.Add(this.label18);
			groupBox7.Controls.Add(this.txtPassphrase);
			groupBox7.Controls.Add(this.label17);
			groupBox7.Controls.Add(this.btnGenerateIV);
			groupBox7.Controls.Add(this.btnGeneratePP);
			groupBox7.Location = new System.Drawing.Point(1, 326);
			groupBox7.Name = "groupBox7";
			groupBox7.Size = new System.Drawing.Size(354, 76);
			groupBox7.TabIndex = 13;
			groupBox7.TabStop = false;
			groupBox7.Text = "Encryption Settings";
			// 
			// txtIV
			// 
			txtIV.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			txtIV.Location = new System.Drawing.Point(114, 49);
			txtIV.Name = "txtIV";
			txtIV.Size = new System.Drawing.Size(147, 29);
			txtIV.TabIndex = 3;
			// 
			// label18
			// 
			label18.AutoSize = true;
			label18.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			label18.ForeColor = System.Drawing.Color.Maroon;
			label18.Location = new System.Drawing.Point(92, 53);
			label18.Name = "label18";
			label18.Size = new System.Drawing.Size(26, 23);
			label18.TabIndex = 7;
			label18.Text = "IV";
			// 
			// txtPassphrase
			// 
			txtPassphrase.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			txtPassphrase.Location = new System.Drawing.Point(114, 21);
			txtPassphrase.Name = "txtPassphrase";
			txtPassphrase.Size = new System.Drawing.Size(147, 29);
			txtPassphrase.TabIndex = 1;
			// 
			// label17
			// 
			label17.AutoSize = true;
			label17.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			label17.ForeColor = System.Drawing.Color.Maroon;
			label17.Location = new System.Drawing.Point(44, 25);
			label17.Name = "label17";
			label17.Size = new System.Drawing.Size(96, 23);
			label17.TabIndex = 7;
			label17.Text = "Passphrase";
			// 
			// btnGenerateIV
			// 
			btnGenerateIV.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			btnGenerateIV.ForeColor = System.Drawing.Color.SlateGray;
			btnGenerateIV.Location = new System.Drawing.Point(267, 49);
			btnGenerateIV.Name = "btnGenerateIV";
			btnGenerateIV.Size = new System.Drawing.Size(75, 21);
			btnGenerateIV.TabIndex = 2;
			btnGenerateIV.Text = "Generate";
			btnGenerateIV.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			btnGenerateIV.UseVisualStyleBackColor = true;
			btnGenerateIV.Click += new System.EventHandler(this.btnGenerateIV_Click);
			// 
			// btnGeneratePP
			// 
			btnGeneratePP.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			btnGeneratePP.ForeColor = System.Drawing.Color.SlateGray;
			btnGeneratePP.Location = new System.Drawing.Point(267, 22);
			btnGeneratePP.Name = "btnGeneratePP";
			btnGeneratePP.Size = new System.Drawing.Size(75, 21);
			btnGeneratePP.TabIndex = 0;
			btnGeneratePP.Text = "Generate";
			btnGeneratePP.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			btnGeneratePP.UseVisualStyleBackColor = true;
			btnGeneratePP.Click += new System.EventHandler(this.btnGeneratePP_Click);
			// 
			// btnSave
			// 
			btnSave.DialogResult = System.Windows.Forms.DialogResult.OK;
			btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			btnSave.ForeColor = System.Drawing.Color.SlateGray;
			btnSave.Location = new System.Drawing.Point(683, 479);
			btnSave.Name = "btnSave";
			btnSave.Size = new System.Drawing.Size(75, 21);
			btnSave.TabIndex = 1;
			btnSave.Text = "Save";
			btnSave.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			btnSave.UseVisualStyleBackColor = true;
			btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnCancel
			// 
			btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			btnCancel.ForeColor = System.Drawing.Color.SlateGray;
			btnCancel.Location = new System.Drawing.Point(602, 479);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new System.Drawing.Size(75, 21);
			btnCancel.TabIndex = 0;
			btnCancel.Text = "Cancel";
			btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			btnCancel.UseVisualStyleBackColor = true;
			btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// folderBrowserDialog
			// 
			folderBrowserDialog.RootFolder = System.Environment.SpecialFolder.MyComputer;
			// 
			// groupBox9
			// 
			groupBox9.Controls.Add(this.radOffline);
			groupBox9.Controls.Add(this.radOnline);
			groupBox9.Location = new System.Drawing.Point(10, 430);
			groupBox9.Name = "groupBox9";
			groupBox9.Size = new System.Drawing.Size(209, 60);
			groupBox9.TabIndex = 14;
			groupBox9.TabStop = false;
			groupBox9.Text = "Capture Mode";
			// 
			// radOffline
			// 
			radOffline.AutoSize = true;
			radOffline.Location = new System.Drawing.Point(105, 25);
			radOffline.Name = "radOffline";
			radOffline.Size = new System.Drawing.Size(85, 27);
			radOffline.TabIndex = 1;
			radOffline.TabStop = true;
			radOffline.Text = "Offline";
			radOffline.UseVisualStyleBackColor = true;
			// 
			// radOnline
			// 
			radOnline.AutoSize = true;
			radOnline.Location = new System.Drawing.Point(3, 25);
			radOnline.Name = "radOnline";
			radOnline.Size = new System.Drawing.Size(85, 27);
			radOnline.TabIndex = 0;
			radOnline.TabStop = true;
			radOnline.Text = "Online";
			radOnline.UseVisualStyleBackColor = true;
			// 
			// groupBox10
			// 
			groupBox10.Controls.Add(this.txtTempQuality);
			groupBox10.Location = new System.Drawing.Point(241, 437);
			groupBox10.Name = "groupBox10";
			groupBox10.Size = new System.Drawing.Size(124, 63);
			groupBox10.TabIndex = 15;
			groupBox10.TabStop = false;
			groupBox10.Text = "Template Quality";
			// 
			// txtTempQuality
			// 
			txtTempQuality.Location = new System.Drawing.Point(6, 28);
			txtTempQuality.MaxLength = 2;
			txtTempQuality.Name = "txtTempQuality";
			txtTempQuality.Size = new System.Drawing.Size(67, 29);
			txtTempQuality.TabIndex = 16;
			// 
			// Configure
			// 
			this.AcceptButton = this.btnSave;
			this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 23F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(778, 544);
			this.Controls.Add(this.groupBox10);
			this.Controls.Add(this.groupBox9);
			this.Controls.Add(this.groupBox7);
			this.Controls.Add(this.groupBox4);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnSave);
			this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.HelpButton = true;
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(800, 600);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(800, 600);
			this.Name = "Configure";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Configure";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Configure_FormClosing);
			panel1.ResumeLayout(false);
			panel1.PerformLayout();
			groupBox1.ResumeLayout(false);
			groupBox1.PerformLayout();
			groupBox2.ResumeLayout(false);
			groupBox2.PerformLayout();
			groupBox3.ResumeLayout(false);
			groupBox3.PerformLayout();
			groupBox4.ResumeLayout(false);
			groupBox4.PerformLayout();
			groupBox8.ResumeLayout(false);
			groupBox8.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(nmPasswordWindow)).EndInit();
			((System.ComponentModel.ISupportInitialize)(nmMinReqNonAlphaNum)).EndInit();
			((System.ComponentModel.ISupportInitialize)(nmMinPasswordLength)).EndInit();
			((System.ComponentModel.ISupportInitialize)(nmPasswordAttempt)).EndInit();
			groupBox6.ResumeLayout(false);
			groupBox6.PerformLayout();
			groupBox5.ResumeLayout(false);
			groupBox5.PerformLayout();
			groupBox7.ResumeLayout(false);
			groupBox7.PerformLayout();
			groupBox9.ResumeLayout(false);
			groupBox9.PerformLayout();
			groupBox10.ResumeLayout(false);
			groupBox10.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
