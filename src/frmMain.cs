/*
 * Settings window that owns the shared SMS object and exposes its validity, alert and
 * character-set controls as public fields. Its button opens a frmUnicode dialog modally, with this
 * window set as the dialog's fMain, so the dialog can read these settings and call
 * SetCommParameters.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace mCoreDemo {
	/// <summary>
	/// Main window: holds the SMS object and the settings that the message forms send with.
	/// </summary>
	public class frmMain : System.Windows.Forms.Form {
		public string gstrMyAppName = "SMS Demo";
		public GsmModem.SMS objSMS = new GsmModem.SMS();
		private System.Windows.Forms.Label lblPort;
		private System.Windows.Forms.TextBox txtPort;
		private System.Windows.Forms.Label lblValidity;
		public System.Windows.Forms.TextBox txtValidity;
		public System.Windows.Forms.ComboBox cboValidity;
		public System.Windows.Forms.CheckBox chkAlert;
		private System.Windows.Forms.Label lblCharacter;
		public System.Windows.Forms.ComboBox cboCharacter;
		private System.Windows.Forms.Button cmdUnicode;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmMain() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Both lists are DropDownList style and start with nothing selected, so defaults are
			// set here: index 1 is hours, which with the text "24" gives 24 hours, and index 0 is
			// GSM 7-bit.
			cboValidity.SelectedIndex = 1;
			cboCharacter.SelectedIndex = 0;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		[STAThread]
		static void Main() {
			Application.Run(new frmMain());
		}

		private void InitializeComponent() {
			this.lblPort = new System.Windows.Forms.Label();
			this.txtPort = new System.Windows.Forms.TextBox();
			this.lblValidity = new System.Windows.Forms.Label();
			this.txtValidity = new System.Windows.Forms.TextBox();
			this.cboValidity = new System.Windows.Forms.ComboBox();
			this.chkAlert = new System.Windows.Forms.CheckBox();
			this.lblCharacter = new System.Windows.Forms.Label();
			this.cboCharacter = new System.Windows.Forms.ComboBox();
			this.cmdUnicode = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblPort
			// 
			this.lblPort.Location = new System.Drawing.Point(8, 16);
			this.lblPort.Name = "lblPort";
			this.lblPort.Size = new System.Drawing.Size(88, 16);
			this.lblPort.TabIndex = 0;
			this.lblPort.Text = "Port:";
			this.lblPort.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtPort
			// 
			this.txtPort.Location = new System.Drawing.Point(96, 14);
			this.txtPort.Name = "txtPort";
			this.txtPort.Size = new System.Drawing.Size(176, 20);
			this.txtPort.TabIndex = 1;
			this.txtPort.Text = "COM1";
			// 
			// lblValidity
			// 
			this.lblValidity.Location = new System.Drawing.Point(8, 48);
			this.lblValidity.Name = "lblValidity";
			this.lblValidity.Size = new System.Drawing.Size(88, 16);
			this.lblValidity.TabIndex = 2;
			this.lblValidity.Text = "Validity:";
			this.lblValidity.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtValidity
			// 
			this.txtValidity.Location = new System.Drawing.Point(96, 46);
			this.txtValidity.Name = "txtValidity";
			this.txtValidity.Size = new System.Drawing.Size(48, 20);
			this.txtValidity.TabIndex = 3;
			this.txtValidity.Text = "24";
			// 
			// cboValidity
			// 
			this.cboValidity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboValidity.Items.AddRange(new object[] {"(M)inutes", "(H)ours", "(D)ays", "(W)eeks"});
			this.cboValidity.Location = new System.Drawing.Point(152, 46);
			this.cboValidity.Name = "cboValidity";
			this.cboValidity.Size = new System.Drawing.Size(120, 21);
			this.cboValidity.TabIndex = 4;
			// 
			// chkAlert
			// 
			this.chkAlert.Location = new System.Drawing.Point(96, 80);
			this.chkAlert.Name = "chkAlert";
			this.chkAlert.Size = new System.Drawing.Size(176, 16);
			this.chkAlert.TabIndex = 5;
			this.chkAlert.Text = "Alert message";
			// 
			// lblCharacter
			// 
			this.lblCharacter.Location = new System.Drawing.Point(8, 112);
			this.lblCharacter.Name = "lblCharacter";
			this.lblCharacter.Size = new System.Drawing.Size(88, 16);
			this.lblCharacter.TabIndex = 6;
			this.lblCharacter.Text = "Character set:";
			this.lblCharacter.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cboCharacter
			// 
			this.cboCharacter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboCharacter.Items.AddRange(new object[] {"GSM 7-bit", "8-bit", "Unicode"});
			this.cboCharacter.Location = new System.Drawing.Point(96, 110);
			this.cboCharacter.Name = "cboCharacter";
			this.cboCharacter.Size = new System.Drawing.Size(176, 21);
			this.cboCharacter.TabIndex = 7;
			// 
			// cmdUnicode
			// 
			this.cmdUnicode.Location = new System.Drawing.Point(144, 144);
			this.cmdUnicode.Name = "cmdUnicode";
			this.cmdUnicode.Size = new System.Drawing.Size(128, 23);
			this.cmdUnicode.TabIndex = 8;
			this.cmdUnicode.Text = "Unicode Message...";
			this.cmdUnicode.Click += new System.EventHandler(this.cmdUnicode_Click);
			// 
			// frmMain
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(290, 180);
			this.Controls.Add(this.cmdUnicode);
			this.Controls.Add(this.cboCharacter);
			this.Controls.Add(this.lblCharacter);
			this.Controls.Add(this.chkAlert);
			this.Controls.Add(this.cboValidity);
			this.Controls.Add(this.txtValidity);
			this.Controls.Add(this.lblValidity);
			this.Controls.Add(this.txtPort);
			this.Controls.Add(this.lblPort);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "frmMain";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "SMS Demo";
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Hands the settings of this window to the SMS object before a send.
		/// </summary>
		public void SetCommParameters() {
			// Only the port is copied, and it is read at the moment of the call, so a port typed
			// later reaches objSMS only on the next call.
			objSMS.Port = txtPort.Text;
		}

		#region Control Events
		private void cmdUnicode_Click(object sender, System.EventArgs e) {
			frmUnicode fUnicode = new frmUnicode();
			// fMain must be set before ShowDialog, which blocks until the dialog closes.
			fUnicode.fMain = this;
			fUnicode.ShowDialog(this);
		}
		#endregion
	}
}
