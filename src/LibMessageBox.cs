/*
 * Shows a message box built from Windows Forms controls, so that its button texts can come from a
 * language document. MyMessageBox.Show creates a FormMessageBox and applies the texts under e with
 * PullControl. It then calls Setup, shows the box modally over owner and disposes it. The
 * constructor that takes an element instead writes the box's default texts there with PushControl.
 * Setup has to run before the box shows, because every button starts hidden and only Setup sets
 * the client size.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
namespace Library
{
	public class FormMessageBox : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components = null;
		private PictureBox PictureIcon;
		private Label LabelText;
		private Button PushOK;
		private Button PushCancel;
		private Button PushAbort;
		private Button PushRetry;
		private Button PushIgnore;
		private Button PushYes;
		private Button PushNo;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		// Required method for Designer support - Do not modify
		// the contents of this method with the code editor.
		private void InitializeComponent()
		{
			this.PictureIcon = new System.Windows.Forms.PictureBox();
			this.LabelText = new System.Windows.Forms.Label();
			this.PushOK = new System.Windows.Forms.Button();
			this.PushCancel = new System.Windows.Forms.Button();
			this.PushAbort = new System.Windows.Forms.Button();
			this.PushRetry = new System.Windows.Forms.Button();
			this.PushIgnore = new System.Windows.Forms.Button();
			this.PushYes = new System.Windows.Forms.Button();
			this.PushNo = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// PictureIcon
			// 
			this.PictureIcon.Location = new System.Drawing.Point(12, 12);
			this.PictureIcon.Name = "PictureIcon";
			this.PictureIcon.Size = new System.Drawing.Size(32, 32);
			this.PictureIcon.TabStop = false;
			// 
			// LabelText
			// 
			this.LabelText.AutoSize = true;
			this.LabelText.Location = new System.Drawing.Point(56, 12);
			this.LabelText.MaximumSize = new System.Drawing.Size(360, 0);
			this.LabelText.Name = "LabelText";
			this.LabelText.TabIndex = 0;
			// 
			// PushOK
			// 
			this.PushOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.PushOK.Name = "PushOK";
			this.PushOK.Size = new System.Drawing.Size(75, 23);
			this.PushOK.TabIndex = 1;
			this.PushOK.Text = "OK";
			this.PushOK.Visible = false;
			// 
			// PushCancel
			// 
			this.PushCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.PushCancel.Name = "PushCancel";
			this.PushCancel.Size = new System.Drawing.Size(75, 23);
			this.PushCancel.TabIndex = 2;
			this.PushCancel.Text = "Cancel";
			this.PushCancel.Visible = false;
			// 
			// PushAbort
			// 
			this.PushAbort.DialogResult = System.Windows.Forms.DialogResult.Abort;
			this.PushAbort.Name = "PushAbort";
			this.PushAbort.Size = new System.Drawing.Size(75, 23);
			this.PushAbort.TabIndex = 3;
			this.PushAbort.Text = "Abort";
			this.PushAbort.Visible = false;
			// 
			// PushRetry
			// 
			this.PushRetry.DialogResult = System.Windows.Forms.DialogResult.Retry;
			this.PushRetry.Name = "PushRetry";
			this.PushRetry.Size = new System.Drawing.Size(75, 23);
			this.PushRetry.TabIndex = 4;
			this.PushRetry.Text = "Retry";
			this.PushRetry.Visible = false;
			// 
			// PushIgnore
			// 
			this.PushIgnore.DialogResult = System.Windows.Forms.DialogResult.Ignore;
			this.PushIgnore.Name = "PushIgnore";
			this.PushIgnore.Size = new System.Drawing.Size(75, 23);
			this.PushIgnore.TabIndex = 5;
			this.PushIgnore.Text = "Ignore";
			this.PushIgnore.Visible = false;
			// 
			// PushYes
			// 
			this.PushYes.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.PushYes.Name = "PushYes";
			this.PushYes.Size = new System.Drawing.Size(75, 23);
			this.PushYes.TabIndex = 6;
			this.PushYes.Text = "Yes";
			this.PushYes.Visible = false;
			// 
			// PushNo
			// 
			this.PushNo.DialogResult = System.Windows.Forms.DialogResult.No;
			this.PushNo.Name = "PushNo";
			this.PushNo.Size = new System.Drawing.Size(75, 23);
			this.PushNo.TabIndex = 7;
			this.PushNo.Text = "No";
			this.PushNo.Visible = false;
			// 
			// FormMessageBox
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.PictureIcon);
			this.Controls.Add(this.LabelText);
			this.Controls.Add(this.PushOK);
			this.Controls.Add(this.PushCancel);
			this.Controls.Add(this.PushAbort);
			this.Controls.Add(this.PushRetry);
			this.Controls.Add(this.PushIgnore);
			this.Controls.Add(this.PushYes);
			this.Controls.Add(this.PushNo);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormMessageBox";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Message";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		public FormMessageBox(XmlElement e)
		{
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();
			LangManager.PushControl(e,this);
		}
		public FormMessageBox()
		{
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();
		}
		/// <summary>
		/// Shows text with the icon and the buttons asked for, the first of them the default. Zoom
		/// scales the whole box: 1.0 is its designed size.
		/// </summary>
		public void Setup(string text,string caption,
			MessageBoxButtons buttons,MessageBoxIcon icon,float zoom)
		{
			// Show applies the language texts before Setup, so the caption passed here replaces
			// any translated form title, while translated button texts stay.
			this.Text = caption;
			this.LabelText.Text = text;
			Button[] b;
			switch (buttons)
			{
				case MessageBoxButtons.OKCancel:
					b = new Button[]{this.PushOK,this.PushCancel};
					break;
				case MessageBoxButtons.AbortRetryIgnore:
					b = new Button[]{this.PushAbort,this.PushRetry,this.PushIgnore};
					break;
				case MessageBoxButtons.YesNoCancel:
					b = new Button[]{this.PushYes,this.PushNo,this.PushCancel};
					break;
				case MessageBoxButtons.YesNo:
					b = new Button[]{this.PushYes,this.PushNo};
					break;
				case MessageBoxButtons.RetryCancel:
					b = new Button[]{this.PushRetry,this.PushCancel};
					break;
				// OK, and any value not listed above, gives the single OK button.
				default:
					b = new Button[]{this.PushOK};
					break;
			}
			Icon i = null;
			switch (icon)
			{
				case MessageBoxIcon.Error:
					i = SystemIcons.Error;
					break;
				case MessageBoxIcon.Question:
					i = SystemIcons.Question;
					break;
				case MessageBoxIcon.Warning:
					i = SystemIcons.Warning;
					break;
				case MessageBoxIcon.Information:
					i = SystemIcons.Information;
					break;
			}
			if (i != null)
				this.PictureIcon.Image = i.ToBitmap();
			// The buttons stand in a row, right-aligned, below the text or the icon.
			int w = b.Length * 81 + 18;
			int x = Math.Max(this.LabelText.Right + 12,w);
			int y = Math.Max(this.LabelText.Bottom,this.PictureIcon.Bottom) + 12;
			this.ClientSize = new Size(x,y + 35);
			for (int k=0;k<b.Length;k++)
			{
				// For two buttons w is 2 × 81 + 18 = 180; with x at 180 they stand at 12 and 93,
				// and the last ends at 168, which leaves 12 to the right edge.
				b[k].Location = new Point(x - w + 12 + k * 81,y);
				b[k].Visible = true;
			}
			this.AcceptButton = b[0];
			// Esc gives the last button's result: Cancel for OKCancel, No for YesNo, Ignore for
			// AbortRetryIgnore, and OK when OK stands alone.
			this.CancelButton = b[b.Length - 1];
			// Scaling after the layout moves and sizes every control and the client area together,
			// so the zoomed box keeps its proportions.
			this.Scale(new SizeF(zoom,zoom));
		}
	}
	public class MyMessageBox
	{
		/// <summary>
		/// Shows a FormMessageBox over owner, in the texts of e, and returns the button picked. Zoom
		/// scales the whole box: 1.0 is its designed size.
		/// </summary>
		public static DialogResult Show(IWin32Window owner,string text,string caption,
			MessageBoxButtons buttons,MessageBoxIcon icon,float zoom,XmlElement e)
		{
			FormMessageBox f = new FormMessageBox();
			LangManager.PullControl(e,f);
			f.Setup(text,caption,buttons,icon,zoom);
			DialogResult a = f.ShowDialog(owner);
			f.Dispose();
			return(a);
		}
	}
}
