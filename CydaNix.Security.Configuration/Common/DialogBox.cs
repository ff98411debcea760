/*
 * Builds a fixed-size message window in code: a label with the given text above OK and Cancel
 * buttons, centred on its parent and kept out of the taskbar. The caller only creates it with a
 * message and calls ShowDialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CydaNix.Common
{
	/// <summary>
	/// A modal message box with OK and Cancel; ShowDialog returns the button pressed.
	/// </summary>
	public class DialogBox : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblMessage;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		public DialogBox(string message)
		{
			lblMessage = new System.Windows.Forms.Label();
			btnOK = new System.Windows.Forms.Button();
			btnCancel = new System.Windows.Forms.Button();

			// The label runs from 12 to 368 across the 380-wide client area, leaving a 12-pixel
			// margin on each side. Text wraps within this 356 by 60 box, and what doesn't fit is
			// not shown.
			lblMessage.Location = new System.Drawing.Point(12, 12);
			lblMessage.Name = "lblMessage";
			lblMessage.Size = new System.Drawing.Size(356, 60);
			lblMessage.Text = message;

			// When a button's DialogResult is set, clicking it closes the modal form with that
			// result, so no click handlers are needed.
			btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			btnOK.Location = new System.Drawing.Point(212, 80);
			btnOK.Name = "btnOK";
			btnOK.Size = new System.Drawing.Size(75, 23);
			btnOK.Text = "OK";

			btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			btnCancel.Location = new System.Drawing.Point(293, 80);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new System.Drawing.Size(75, 23);
			btnCancel.Text = "Cancel";

			// Enter presses OK and Esc presses Cancel. Closing with the title-bar button also ends
			// ShowDialog with Cancel.
			this.AcceptButton = btnOK;
			this.CancelButton = btnCancel;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(380, 115);
			this.Controls.Add(lblMessage);
			this.Controls.Add(btnOK);
			this.Controls.Add(btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DialogBox";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Configure";
		}
	}
}
