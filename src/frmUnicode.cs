/*
 * A Windows Forms dialog that sends a text message using the Unicode character setting, relying on
 * the owning main form in fMain for the SMS object, port settings, validity and alert options. On
 * load it fills the language list and a note. Ticking the checkbox locks the message box and fills
 * it from the chosen language's file under UnicodeTextFiles in the application base directory.
 * Sending disables the inputs, sets the SMS parameters, calls SendSMS, then re-enables the inputs
 * to match the checkbox.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace mCoreDemo {
	/// <summary>
	/// Form for sending a Unicode text message.
	/// </summary>
	public class frmUnicode : System.Windows.Forms.Form {
		/// <summary>
		/// Set by the caller; sending, closing and the bad-file message all read through it, so it
		/// must be assigned before those run.
		/// </summary>
		public frmMain fMain;
		private System.Windows.Forms.Label lblUPhone;
		private System.Windows.Forms.TextBox txtUPhone;
		private System.Windows.Forms.CheckBox chkLanguage;
		private System.Windows.Forms.ComboBox cboLanguage;
		private System.Windows.Forms.RichTextBox rtxtUMessage;
		private System.Windows.Forms.Button cmdSendUniMsg;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label lblNote;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmUnicode() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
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

		private void InitializeComponent() {
			this.lblUPhone = new System.Windows.Forms.Label();
			this.txtUPhone = new System.Windows.Forms.TextBox();
			this.rtxtUMessage = new System.Windows.Forms.RichTextBox();
			this.chkLanguage = new System.Windows.Forms.CheckBox();
			this.cboLanguage = new System.Windows.Forms.ComboBox();
			this.cmdSendUniMsg = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lblNote = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblUPhone
			// 
			this.lblUPhone.Location = new System.Drawing.Point(8, 16);
			this.lblUPhone.Name = "lblUPhone";
			this.lblUPhone.Size = new System.Drawing.Size(88, 16);
			this.lblUPhone.TabIndex = 0;
			this.lblUPhone.Text = "Phone Number:";
			this.lblUPhone.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtUPhone
			// 
			this.txtUPhone.Location = new System.Drawing.Point(96, 14);
			this.txtUPhone.Name = "txtUPhone";
			this.txtUPhone.Size = new System.Drawing.Size(176, 20);
			this.txtUPhone.TabIndex = 1;
			this.txtUPhone.Text = "";
			// 
			// rtxtUMessage
			// 
			this.rtxtUMessage.Location = new System.Drawing.Point(16, 112);
			this.rtxtUMessage.Name = "rtxtUMessage";
			this.rtxtUMessage.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
			this.rtxtUMessage.Size = new System.Drawing.Size(328, 96);
			this.rtxtUMessage.TabIndex = 2;
			this.rtxtUMessage.Text = "";
			// 
			// chkLanguage
			// 
			this.chkLanguage.Location = new System.Drawing.Point(16, 48);
			this.chkLanguage.Name = "chkLanguage";
			this.chkLanguage.Size = new System.Drawing.Size(176, 16);
			this.chkLanguage.TabIndex = 3;
			this.chkLanguage.Text = "Select a predefined message";
			this.chkLanguage.CheckedChanged += new System.EventHandler(this.chkLanguage_CheckedChanged);
			// 
			// cboLanguage
			// 
			this.cboLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboLanguage.Location = new System.Drawing.Point(16, 72);
			this.cboLanguage.Name = "cboLanguage";
			this.cboLanguage.Size = new System.Drawing.Size(264, 21);
			this.cboLanguage.TabIndex = 4;
			this.cboLanguage.SelectedIndexChanged += new System.EventHandler(this.cboLanguage_SelectedIndexChanged);
			// 
			// cmdSendUniMsg
			// 
			this.cmdSendUniMsg.Location = new System.Drawing.Point(216, 216);
			this.cmdSendUniMsg.Name = "cmdSendUniMsg";
			this.cmdSendUniMsg.Size = new System.Drawing.Size(128, 23);
			this.cmdSendUniMsg.TabIndex = 5;
			this.cmdSendUniMsg.Text = "Send Message";
			this.cmdSendUniMsg.Click += new System.EventHandler(this.cmdSendUniMsg_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.lblNote);
			this.groupBox1.Location = new System.Drawing.Point(16, 248);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(328, 144);
			this.groupBox1.TabIndex = 6;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Important Note";
			// 
			// lblNote
			// 
			this.lblNote.Location = new System.Drawing.Point(8, 16);
			this.lblNote.Name = "lblNote";
			this.lblNote.Size = new System.Drawing.Size(312, 120);
			this.lblNote.TabIndex = 0;
			// 
			// frmUnicode
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(362, 400);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.cmdSendUniMsg);
			this.Controls.Add(this.cboLanguage);
			this.Controls.Add(this.chkLanguage);
			this.Controls.Add(this.rtxtUMessage);
			this.Controls.Add(this.txtUPhone);
			this.Controls.Add(this.lblUPhone);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmUnicode";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Unicode Message";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmUnicode_Closing);
			this.Load += new System.EventHandler(this.frmUnicode_Load);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#region Form Events

		private void frmUnicode_Load(object sender, System.EventArgs e) {
			lblNote.Text = "a) This demo uses RichTextBox control and it will trigger error for certain language settings i.e. Culture ID, which it does not support.";
			lblNote.Text = lblNote.Text + "\r\n\r\nb) You require suitable regional settings and keyboard or IME for typing a message in your desired language.";
			lblNote.Text = lblNote.Text + "\r\n\r\nc) The predefined text messages are stored as unicode format text files in the folder 'bin\\debug\\UnicodeTextFiles\\'";

			// Reset all
			cboLanguage.Items.Add("Select Predefined Message");
			cboLanguage.Items.Add(" - Arabic");
			cboLanguage.Items.Add(" - Chinese_Simplified");
			cboLanguage.Items.Add(" - Chinese_Traditional");
			cboLanguage.Items.Add(" - Greek");
			cboLanguage.Items.Add(" - Hebrew");
			cboLanguage.Items.Add(" - Hindi");
			cboLanguage.Items.Add(" - Japanese");
			cboLanguage.Items.Add(" - Russian");
			cboLanguage.Items.Add(" - Thai");
			cboLanguage.Items.Add(" - Vietnamese");

			// Setting index 0 clears the message through SelectedIndexChanged. The explicit call
			// below is needed because assigning false to an unchecked box raises no
			// CheckedChanged, so the combo box would otherwise stay enabled.
			cboLanguage.SelectedIndex = 0;
			chkLanguage.Checked = false;
			chkLanguage_CheckedChanged(chkLanguage, new EventArgs());
		}
		#endregion

		#region Control Events
		private void chkLanguage_CheckedChanged(object sender, System.EventArgs e) {
			if (chkLanguage.Checked) {
				cboLanguage.Enabled = true;
				rtxtUMessage.Enabled = false;
				// Reloads the current selection so the locked box shows that file, or is empty for
				// index 0.
				cboLanguage_SelectedIndexChanged(cboLanguage, new EventArgs());
			} else {
				cboLanguage.Enabled = false;
				rtxtUMessage.Text = "";
				rtxtUMessage.Enabled = true;
			}
		}

		private void cboLanguage_SelectedIndexChanged(object sender, System.EventArgs e) {
			if (cboLanguage.SelectedIndex == 0) {
				rtxtUMessage.Text = "";
			} else {
				string strUnicodeFileName;
				byte[] bufUnicodeFile;
				
				// Strips the three-character " - " prefix, so " - Greek" becomes "Greek.txt".
				// Index 0 is handled above and never reaches this.
				strUnicodeFileName = cboLanguage.Text.Substring(3, cboLanguage.Text.Length - 3) + ".txt";
				strUnicodeFileName = AppDomain.CurrentDomain.BaseDirectory + @"UnicodeTextFiles\" + strUnicodeFileName;

				System.IO.BinaryReader objUnicodeFile = new System.IO.BinaryReader(System.IO.File.OpenRead(strUnicodeFileName));
				bufUnicodeFile = objUnicodeFile.ReadBytes((int)objUnicodeFile.BaseStream.Length);
				objUnicodeFile.Close();

				bool blnValidHeader = false;
				// Only files longer than two bytes that start with FF FE, the little-endian UTF-16
				// byte order mark, are accepted.
				if(bufUnicodeFile.Length > 2)
				{
					if(bufUnicodeFile[0] == 0xFF && bufUnicodeFile[1] == 0xFE)
					{
						blnValidHeader = true;
					}
				}
				
				string strUniChars = "";
				if (blnValidHeader)
				{
					System.Text.UnicodeEncoding objUnicodeEncod = new System.Text.UnicodeEncoding();
					strUniChars = objUnicodeEncod.GetString(bufUnicodeFile).Substring(1);
				}
				else
				{
					MessageBox.Show(this, "Invalid unicode text file format!", fMain.gstrMyAppName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
					strUniChars = "";
				}
				
				rtxtUMessage.Text = strUniChars;
			}
		}

		private void cmdSendUniMsg_Click(object sender, System.EventArgs e) {
			// Trimming rejects a number made only of spaces, but the untrimmed text is what gets
			// sent.
			if (txtUPhone.Text.Trim().Length <= 0) {
				MessageBox.Show(this, "Destination phone number is required!", fMain.gstrMyAppName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}
		
			string strUSMS = rtxtUMessage.Text;
			// Whitespace-only text counts as a message here.
			if (strUSMS.Length > 0) {			
				txtUPhone.Enabled = false;
				chkLanguage.Enabled = false;
				cboLanguage.Enabled = false;
				rtxtUMessage.Enabled = false;
				cmdSendUniMsg.Text = "Sending...";
				cmdSendUniMsg.Enabled = false;
				// DoEvents lets the disabled controls and the "Sending..." caption repaint before
				// the send runs on this thread.
				Application.DoEvents();
					
				// Set Setting Parameteres
				fMain.SetCommParameters();
				// Set Extra Parameters: Character Set
				fMain.objSMS.Character = 2;
				// Set Extra Parameters: Validity
				fMain.objSMS.Validity = fMain.txtValidity.Text + fMain.cboValidity.Text.Substring(1,1);
				
				// Send message
				fMain.objSMS.SendSMS(txtUPhone.Text, strUSMS, fMain.chkAlert.Checked);
				
				// Check error
				if (!fMain.objSMS.IsError(true, fMain.gstrMyAppName)) {
					// Success is shown only when IsError returns false.
					MessageBox.Show(this, "Message sent!", fMain.gstrMyAppName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}	
				
				// Restores the same enabled states as the checkbox handler, but keeps the current
				// text instead of clearing or reloading it.
				txtUPhone.Enabled = true;
				chkLanguage.Enabled = true;
				if (chkLanguage.Checked) {
					cboLanguage.Enabled = true;
					rtxtUMessage.Enabled = false;
				} else {
					cboLanguage.Enabled = false;
					rtxtUMessage.Enabled = true;
				}
				cmdSendUniMsg.Text = "Send Message";
				cmdSendUniMsg.Enabled = true;
			} else {
				MessageBox.Show(this, "Please type a message to send or select a predefined message from the drop-down menu.", fMain.gstrMyAppName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}		
		}

		private void frmUnicode_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Puts back the character setting chosen on the main form, replacing the value 2 set
			// while sending.
			fMain.objSMS.Character = (short)fMain.cboCharacter.SelectedIndex;
		}
		#endregion
	}
}
