// Stand-in for the SMS library and the GSM modem on its serial port. The file named by Port
// stands for the serial line: each message is appended to it as a text-mode AT submission.
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace GsmModem {
	public class SMS {
		/// <summary>
		/// The serial line to the modem: here, the path of the file that is appended to.
		/// </summary>
		public string Port;
		/// <summary>
		/// 0 GSM 7-bit, 1 8-bit, 2 Unicode.
		/// </summary>
		public short Character;
		/// <summary>
		/// A whole number of at least 1 and a unit letter M, H, D or W, e.g. "24H".
		/// </summary>
		public string Validity;
		private string strError = "";

		public void SendSMS(string phone, string message, bool alert) {
			strError = "";
			int intValidity = ValidityPeriod();
			if (intValidity < 0) {
				strError = "Invalid validity: " + Validity;
				return;
			}
			StringBuilder sbBody = new StringBuilder();
			foreach (char c in message) {
				if (Character == 2) {
					sbBody.Append(((int)c).ToString("X4"));
				} else if (Character == 1) {
					sbBody.Append(((byte)c).ToString("X2"));
				} else {
					sbBody.Append(c);
				}
			}
			int intCoding = Character * 4 + (alert ? 16 : 0);
			try {
				File.AppendAllText(Port, "AT+CSMP=17," + intValidity + ",0," + intCoding + "\r"
					+ "AT+CMGS=\"" + phone + "\"\r" + sbBody + "\x1A");
			} catch (Exception ex) {
				strError = ex.Message;
			}
		}

		public bool IsError(bool showMessage, string title) {
			if (strError.Length > 0 && showMessage) {
				MessageBox.Show(strError, title, MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
			return strError.Length > 0;
		}

		/// <summary>
		/// The relative validity period code of GSM 03.40 for Validity, rounded up to the next
		/// step; -1 when Validity is not of its form or is past 63 weeks.
		/// </summary>
		private int ValidityPeriod() {
			Match objMatch = Regex.Match(Validity, "^([0-9]{1,6})([MHDW])$");
			if (!objMatch.Success) {
				return -1;
			}
			long lngMinutes = long.Parse(objMatch.Groups[1].Value) * new long[] {1, 60, 1440, 10080}["MHDW".IndexOf(objMatch.Groups[2].Value)];
			if (lngMinutes < 1) {
				return -1;
			} else if (lngMinutes <= 720) {
				return (int)((lngMinutes + 4) / 5 - 1);
			} else if (lngMinutes <= 1440) {
				return (int)(143 + (lngMinutes - 720 + 29) / 30);
			} else if (lngMinutes <= 30 * 1440) {
				return (int)(166 + (lngMinutes + 1439) / 1440);
			} else if (lngMinutes <= 63 * 10080) {
				return (int)(192 + (lngMinutes + 10079) / 10080);
			}
			return -1;
		}
	}
}
