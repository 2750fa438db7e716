/*
 * Each test gets a new instance of this class, and with it a fresh main window and a modeless
 * frmUnicode owned by it. Clicks that open a message box or modal dialog would otherwise block the
 * test, so a 100 ms timer, whose ticks still run inside those modal loops, closes one foreign form
 * per tick and records it. The tests count those records to see how many forms a step opened.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using mCoreDemo;
using Xunit;

/// <summary>
/// Drives frmMain and frmUnicode as the program joins them; a timer closes, and keeps, every
/// other form that opens (message boxes, the dialog of the main window's button).
/// </summary>
public class UnicodeMessageTests : IDisposable {
	frmMain fMain = new frmMain();
	frmUnicode fUnicode = new frmUnicode();
	List<Form> closed = new List<Form>();
	Timer timer = new Timer();

	public UnicodeMessageTests() {
		fMain.Show();
		fUnicode.fMain = fMain;
		fUnicode.Show(fMain);
		timer.Interval = 100;
		timer.Tick += (sender, e) => {
			foreach (Form f in Application.OpenForms) {
				if (f != fMain && f != fUnicode) {
					closed.Add(f);
					// Closing changes Application.OpenForms, so the loop returns instead of
					// continuing the enumeration; any further form waits for the next tick.
					f.Close();
					return;
				}
			}
		};
		timer.Start();
	}

	public void Dispose() {
		timer.Dispose();
		fUnicode.Dispose();
		fMain.Dispose();
	}

	static T Find<T>(Form form, string name) where T : Control {
		// Searches nested controls as well and takes the first match; a missing name throws rather
		// than returning null.
		return (T)form.Controls.Find(name, true)[0];
	}

	void Send(string port, string phone, string message) {
		Find<TextBox>(fMain, "txtPort").Text = port;
		Find<TextBox>(fUnicode, "txtUPhone").Text = phone;
		Find<RichTextBox>(fUnicode, "rtxtUMessage").Text = message;
		Find<Button>(fUnicode, "cmdSendUniMsg").PerformClick();
	}

	[Fact]
	public void MainWindowButtonOpensUnicodeMessageOnItself() {
		Find<Button>(fMain, "cmdUnicode").PerformClick();
		Assert.Same(fMain, Assert.IsType<frmUnicode>(Assert.Single(closed)).fMain);
	}

	[Fact]
	public void SendWritesTheUnicodeSubmissionToThePort() {
		string port = Path.GetTempFileName();
		fMain.txtValidity.Text = "2";
		fMain.cboValidity.SelectedIndex = 2;
		fMain.chkAlert.Checked = true;
		Send(port, "+3021", "Γειά");
		// Two days is 2880 minutes, which falls in the day range: 166 + (2880 + 1439) / 1440 =
		// 168. The coding is Unicode 2 × 4 + 16 for the alert = 24, and each letter becomes four
		// hex digits of its UTF-16 code.
		Assert.Equal("AT+CSMP=17,168,0,24\rAT+CMGS=\"+3021\"\r039303B503B903AC\x1A", File.ReadAllText(port));
		Assert.Single(closed);
		Assert.True(Find<TextBox>(fUnicode, "txtUPhone").Enabled);
		Assert.True(Find<CheckBox>(fUnicode, "chkLanguage").Enabled);
		Assert.True(Find<RichTextBox>(fUnicode, "rtxtUMessage").Enabled);
		Assert.True(Find<Button>(fUnicode, "cmdSendUniMsg").Enabled);
	}

	[Fact]
	public void SendRefusesAnEmptyPhoneOrMessageAndReportsAPortThatCannotBeOpened() {
		string port = Path.GetTempFileName();
		Send(port, "", "Hi");
		Send(port, "+3021", "");
		Assert.Equal("", File.ReadAllText(port));
		Assert.Equal(2, closed.Count);
		// A directory path cannot be appended to, so the write throws, the error stays in objSMS,
		// and one more form opens.
		Send(Path.GetTempPath(), "+3021", "Hi");
		Assert.True(fMain.objSMS.IsError(false, ""));
		Assert.Equal(3, closed.Count);
	}

	[Fact]
	public void ClosingAfterASendRestoresTheMainWindowsCharacterSet() {
		fMain.cboCharacter.SelectedIndex = 1;
		Send(Path.GetTempFileName(), "+3021", "Hi");
		Assert.Equal(2, fMain.objSMS.Character);
		fUnicode.Close();
		Assert.Equal(1, fMain.objSMS.Character);
	}
	[Fact]
	public void PredefinedMessageFollowsTheBoxAndTheList() {
		CheckBox language = Find<CheckBox>(fUnicode, "chkLanguage");
		ComboBox list = Find<ComboBox>(fUnicode, "cboLanguage");
		RichTextBox message = Find<RichTextBox>(fUnicode, "rtxtUMessage");
		language.Checked = true;
		Assert.True(list.Enabled);
		Assert.False(message.Enabled);
		// Index 4 is expected to load Greek.txt from the UnicodeTextFiles folder beside the test
		// binaries, and index 0 an empty message.
		list.SelectedIndex = 4;
		Assert.Equal(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UnicodeTextFiles", "Greek.txt")), message.Text);
		list.SelectedIndex = 0;
		Assert.Equal("", message.Text);
		list.SelectedIndex = 4;
		language.Checked = false;
		Assert.Equal("", message.Text);
		Assert.True(message.Enabled);
	}

	[Fact]
	public void PredefinedFileWithoutTheMarkIsRefused() {
		string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UnicodeTextFiles", "Thai.txt");
		byte[] original = File.ReadAllBytes(file);
		try {
			// GetBytes writes no byte order mark, so the file lacks the mark. The original bytes
			// are restored before the asserts run, so a failing assert cannot leave the file
			// changed.
			File.WriteAllBytes(file, Encoding.Unicode.GetBytes("Hi"));
			Find<CheckBox>(fUnicode, "chkLanguage").Checked = true;
			Find<ComboBox>(fUnicode, "cboLanguage").SelectedIndex = 9;
		} finally {
			File.WriteAllBytes(file, original);
		}
		Assert.Equal("", Find<RichTextBox>(fUnicode, "rtxtUMessage").Text);
		Assert.Single(closed);
	}
}
