/*
 * Shows a small fixed dialog where the user picks one of three signature states: unsigned, signed
 * hard copy on file, or signed electronically. The parameterless constructor builds the settings
 * file path and starts in the unsigned state. Load restores the saved settings and closing writes
 * them back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
namespace Library
{
	public class FormCertify : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components = null;
		private Button PushCancel;
		private Button PushOK;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		// Required method for Designer support - Do not modify
		// the contents of this method with the code editor.
		private RadioButton RadioSigNo;
		private RadioButton RadioSigCertify;
		private RadioButton RadioSigYes;
		private void InitializeComponent()
		{
			this.PushCancel = new System.Windows.Forms.Button();
			this.PushOK = new System.Windows.Forms.Button();
			this.RadioSigNo = new System.Windows.Forms.RadioButton();
			this.RadioSigCertify = new System.Windows.Forms.RadioButton();
			this.RadioSigYes = new System.Windows.Forms.RadioButton();
			this.SuspendLayout();
			// 
			// PushCancel
			// 
			this.PushCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.PushCancel.Location = new System.Drawing.Point(96, 84);
			this.PushCancel.Name = "PushCancel";
			this.PushCancel.Size = new System.Drawing.Size(75, 23);
			this.PushCancel.TabIndex = 4;
			this.PushCancel.Text = "Cancel";
			this.PushCancel.UseVisualStyleBackColor = true;
			// 
			// PushOK
			// 
			this.PushOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.PushOK.Location = new System.Drawing.Point(16, 84);
			this.PushOK.Name = "PushOK";
			this.PushOK.Size = new System.Drawing.Size(75, 23);
			this.PushOK.TabIndex = 3;
			this.PushOK.Text = "OK";
			this.PushOK.UseVisualStyleBackColor = true;
			// 
			// RadioSigNo
			// 
			this.RadioSigNo.Location = new System.Drawing.Point(16, 12);
			this.RadioSigNo.Name = "RadioSigNo";
			this.RadioSigNo.Size = new System.Drawing.Size(164, 20);
			this.RadioSigNo.TabIndex = 0;
			this.RadioSigNo.TabStop = true;
			this.RadioSigNo.Text = "Unsigned";
			this.RadioSigNo.UseVisualStyleBackColor = true;
			// 
			// RadioSigCertify
			// 
			this.RadioSigCertify.Location = new System.Drawing.Point(16, 32);
			this.RadioSigCertify.Name = "RadioSigCertify";
			this.RadioSigCertify.Size = new System.Drawing.Size(164, 20);
			this.RadioSigCertify.TabIndex = 1;
			this.RadioSigCertify.TabStop = true;
			this.RadioSigCertify.Text = "Signed hard copy on file";
			this.RadioSigCertify.UseVisualStyleBackColor = true;
			// 
			// RadioSigYes
			// 
			this.RadioSigYes.Location = new System.Drawing.Point(16, 52);
			this.RadioSigYes.Name = "RadioSigYes";
			this.RadioSigYes.Size = new System.Drawing.Size(164, 20);
			this.RadioSigYes.TabIndex = 2;
			this.RadioSigYes.TabStop = true;
			this.RadioSigYes.Text = "Signed electronically";
			this.RadioSigYes.UseVisualStyleBackColor = true;
			// 
			// FormCertify
			// 
			this.AcceptButton = this.PushOK;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this.PushCancel;
			this.ClientSize = new System.Drawing.Size(186, 112);
			this.ControlBox = false;
			this.Controls.Add(this.RadioSigYes);
			this.Controls.Add(this.RadioSigCertify);
			this.Controls.Add(this.RadioSigNo);
			this.Controls.Add(this.PushCancel);
			this.Controls.Add(this.PushOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormCertify";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Signature Certify";
			this.Load += new System.EventHandler(this.FormCertify_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormCertify_FormClosing);
			this.ResumeLayout(false);

		}
		public FormCertify(XmlElement e)
		{
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();
			LangManager.PushControl(e,this);
		}
		private string IName;
		public InitFile Init;
		public FormCertify()
		{
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();
			AssemblyInfo a = new AssemblyInfo();
			this.IName = a.RPath+"FormCertify.Init";
			this.Init = new InitFile();
			this.TheState = 0;
		}
		/// <summary>
		/// Maps the three radio buttons to 0, 1 and 2, and reads -1 when none is checked. Setting
		/// any value other than 0, 1 or 2 throws instead of leaving the selection unchanged.
		/// </summary>
		public int TheState
		{
			get
			{
				int a = -1;
				if (this.RadioSigNo.Checked)
					a = 0;
				if (this.RadioSigCertify.Checked)
					a = 1;
				if (this.RadioSigYes.Checked)
					a = 2;
				return a;
			}
			set
			{
				switch (value)
				{
					case 0:
						this.RadioSigNo.Checked = true;
						break;
					case 1:
						this.RadioSigCertify.Checked = true;
						break;
					case 2:
						this.RadioSigYes.Checked = true;
						break;
					default:
						throw(new Exception("Invalid \"SigState\""));
				}
			}
		}
		private void FormCertify_Load(object sender, System.EventArgs e)
		{
			// The file must be loaded before FormLoad so the form is restored from this form's own
			// settings file.
			this.Init.FileLoad(this.IName);
			this.Init.FormLoad(this);
		}

		private void FormCertify_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			this.Init.FormSave(this);
			this.Init.FileSave(this.IName);
		}
	}
}
