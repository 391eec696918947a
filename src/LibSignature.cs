/*
 * Provides a tablet signature-capture dialog and a text stamp dialog. FormSignature lists the
 * tablet devices in the Device menu and opens the chosen one into the capture label. OK turns the
 * captured bitmap into the Signature result through Imaging.Signature. Ctrl+F1, allowed only by a
 * global "Stamp" setting, opens FormStamp instead and renders its text into a bitmap for the same
 * conversion. Both forms save their settings, and the last device name, when they close.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Xml;
namespace Library
{
	public class FormSignature : System.Windows.Forms.Form
	{
		private MenuStrip MenuMain;
		private ToolStripMenuItem MainDevice;
		private ToolStripMenuItem MainImage;
		private ToolStripMenuItem MainImageClear;
		private Button PushCancel;
		private Button PushOK;

		/// <summary>
		/// Carries the device index and surface size so DeviceSelect can restart the tablet without
		/// looking the device up again.
		/// </summary>
		private class MyMenuItem: ToolStripMenuItem
		{
			public int DevNum;
			public int XSize;
			public int YSize;
			public MyMenuItem(EventHandler Click,
				string DevName,int DevNum,int XSize,int YSize)
			{
				this.Click+= Click;
				this.Text = DevName;
				this.DevNum = DevNum;
				this.XSize = XSize;
				this.YSize = YSize;
			}
		}
		// Required method for Designer support - Do not modify
		// the contents of this method with the code editor.
		private System.ComponentModel.IContainer components = null;
		private Label LabelCapture;
		private CtrlStringTable TableMess;
		private CtrlLangDocument LangDocument;
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSignature));
			this.PushCancel = new System.Windows.Forms.Button();
			this.PushOK = new System.Windows.Forms.Button();
			this.MenuMain = new System.Windows.Forms.MenuStrip();
			this.MainDevice = new System.Windows.Forms.ToolStripMenuItem();
			this.MainImage = new System.Windows.Forms.ToolStripMenuItem();
			this.MainImageClear = new System.Windows.Forms.ToolStripMenuItem();
			this.LabelCapture = new System.Windows.Forms.Label();
			this.TableMess = new CtrlStringTable();
			this.LangDocument = new CtrlLangDocument();
			this.MenuMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// PushCancel
			// 
			this.PushCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.PushCancel.Location = new System.Drawing.Point(132, 220);
			this.PushCancel.Name = "PushCancel";
			this.PushCancel.Size = new System.Drawing.Size(75, 23);
			this.PushCancel.TabIndex = 3;
			this.PushCancel.Text = "Cancel";
			this.PushCancel.UseVisualStyleBackColor = true;
			// 
			// PushOK
			// 
			this.PushOK.Location = new System.Drawing.Point(52, 220);
			this.PushOK.Name = "PushOK";
			this.PushOK.Size = new System.Drawing.Size(75, 23);
			this.PushOK.TabIndex = 2;
			this.PushOK.Text = "OK";
			this.PushOK.UseVisualStyleBackColor = true;
			this.PushOK.Click += new System.EventHandler(this.PushOK_Click);
			// 
			// MenuMain
			// 
			this.MenuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MainDevice,
            this.MainImage});
			this.MenuMain.Location = new System.Drawing.Point(0, 0);
			this.MenuMain.Name = "MenuMain";
			this.MenuMain.Size = new System.Drawing.Size(262, 24);
			this.MenuMain.TabIndex = 0;
			// 
			// MainDevice
			// 
			this.MainDevice.Name = "MainDevice";
			this.MainDevice.Size = new System.Drawing.Size(54, 20);
			this.MainDevice.Text = "Device";
			// 
			// MainImage
			// 
			this.MainImage.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MainImageClear});
			this.MainImage.Name = "MainImage";
			this.MainImage.Size = new System.Drawing.Size(52, 20);
			this.MainImage.Text = "Image";
			// 
			// MainImageClear
			// 
			this.MainImageClear.Name = "MainImageClear";
			this.MainImageClear.Size = new System.Drawing.Size(101, 22);
			this.MainImageClear.Text = "Clear";
			this.MainImageClear.Click += new System.EventHandler(this.MainImageClear_Click);
			// 
			// LabelCapture
			// 
			this.LabelCapture.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.LabelCapture.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.LabelCapture.Location = new System.Drawing.Point(12, 32);
			this.LabelCapture.Name = "LabelCapture";
			this.LabelCapture.Size = new System.Drawing.Size(240, 180);
			this.LabelCapture.TabIndex = 1;
			this.LabelCapture.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// TableMess
			// 
			this.TableMess.Location = new System.Drawing.Point(0, 224);
			this.TableMess.Name = "TableMess";
			this.TableMess.Size = new System.Drawing.Size(52, 16);
			this.TableMess.TabIndex = 4;
			this.TableMess.Table = new StringTable(resources.GetString("TableMess.Table"));
			this.TableMess.TabStop = false;
			this.TableMess.Visible = false;
			// 
			// LangDocument
			// 
			this.LangDocument.Location = new System.Drawing.Point(208, 224);
			this.LangDocument.Name = "LangDocument";
			this.LangDocument.Size = new System.Drawing.Size(52, 16);
			this.LangDocument.TabIndex = 5;
			this.LangDocument.TabStop = false;
			this.LangDocument.Visible = false;
			// 
			// FormSignature
			// 
			this.AcceptButton = this.PushOK;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this.PushCancel;
			this.ClientSize = new System.Drawing.Size(262, 248);
			this.ControlBox = false;
			this.Controls.Add(this.LangDocument);
			this.Controls.Add(this.TableMess);
			this.Controls.Add(this.LabelCapture);
			this.Controls.Add(this.PushCancel);
			this.Controls.Add(this.PushOK);
			this.Controls.Add(this.MenuMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MainMenuStrip = this.MenuMain;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormSignature";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Signature Capture";
			this.Load += new System.EventHandler(this.FormSignature_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormSignature_FormClosing);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormSignature_KeyDown);
			this.MenuMain.ResumeLayout(false);
			this.MenuMain.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}
		public FormSignature(XmlElement e)
		{
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();
			// Registers the form types whose language data LangDocument holds; that document is
			// later passed to message boxes and to the stamp form.
			this.LangDocument.Add(new Type[]
				{typeof(FormMessageBox),typeof(FormStamp)});
			LangManager.PushControl(e,this);
		}
		private string IName;
		public InitFile Init;
		public FormSignature()
		{
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();
			this.LangDocument.Add(new Type[]
				{typeof(FormMessageBox),typeof(FormStamp)});
			AssemblyInfo a = new AssemblyInfo();
			this.IName = a.RPath+"FormSignature.Init";
			this.Init = new InitFile();
			this.DevName = string.Empty;
			this.DevNum = -1;
			this.Ratio = 4.0F;
			this.Base = 0.65F;
			this.CPen = Color.Black;
			this.CPaper = Color.White;
			this.the_bitmap = null;
			this.the_tablet = null;
			// If the tablet cannot be created, the_tablet stays null and HasDevice reports no
			// device, so the dialog opens with its menu and OK disabled.
			try
			{
				this.the_tablet = new WinTabCapture();
			}
			catch
			{
			}
		}
		private string DevName;
		private int DevNum;
		public float Ratio;
		public float Base;
		public Color CPen;
		public Color CPaper;
		private Bitmap the_bitmap;
		private WinTabCapture the_tablet;
		/// <summary>
		/// The setter disposes the previous bitmap, so a bitmap read earlier must not be used after
		/// a new value is assigned.
		/// </summary>
		public Bitmap Signature
		{
			get{return(this.the_bitmap);}
			set
			{
				if (this.the_bitmap != null)
					this.the_bitmap.Dispose();
				this.the_bitmap = value;
			}
		}
		public bool HasDevice
		{
			get
			{
				bool a = false;
				if ((this.the_tablet != null) &&
					(this.the_tablet.TheList.List.Count > 0))
					a = true;
				return(a);
			}
		}
		/// <summary>
		/// Reads and writes the "Stamp" value under the "Signature" subkey of the global work key.
		/// The getter returns false when the root or the subkey cannot be opened.
		/// </summary>
		public bool CanStamp
		{
			get
			{
				bool a = false;
				WorkRegKey w = new WorkRegKey(
					WorkRegType.Global,WorkRegMode.Read);
				if (WorkReg.KeyRoot(w))
				{
					if (w.StepIn("Signature"))
						a = MyConvert.ToBoolean(w.Key.GetValue("Stamp"));
					w.Close();
				}
				return(a);
			}
			set
			{
				WorkRegKey w = new WorkRegKey(
					WorkRegType.Global,WorkRegMode.Write);
				if (WorkReg.KeyRoot(w))
				{
					if (w.StepIn("Signature"))
						w.Key.SetValue("Stamp",value);
					w.Close();
				}
			}
		}
		/// <summary>
		/// Call before showing the dialog: it fails, with a warning, only when there is neither a
		/// tablet device nor stamping permission.
		/// </summary>
		public bool CanOpen(Form parent_form)
		{
			bool a = true;
			if (!this.HasDevice && !this.CanStamp)
			{
				string t1 = this.TableMess.Table["ErrHeading"];
				string t2 = this.TableMess.Table["ErrDevice"];
				MyMessageBox.Show(parent_form,t2,t1,
					MessageBoxButtons.OK,MessageBoxIcon.Warning,
					1.0F,this.LangDocument.Document.DocumentElement);
				a = false;
			}
			return(a);
		}
		private void FormSignature_Load(object sender, System.EventArgs e)
		{
			// Releases any signature left from an earlier showing of the same form.
			this.Signature = null;
			this.Init.FileLoad(this.IName);
			this.Init.FormLoad(this);
			this.MainDevice.DropDown.Items.Clear();
			if (this.HasDevice)
			{
				this.MenuMain.Enabled = true;
				this.PushOK.Enabled = true;
				string dn = this.Init.GetString("DeviceName");
				string t_dn = string.Empty;
				int t_dv = -1;
				int t_xs = -1;
				int t_ys = -1;
				int c = this.the_tablet.TheList.List.Count;
				for (int i=0;i<c;i++)
				{
					WinTabDevice d = (WinTabDevice)the_tablet.TheList.List[i];
					string n = d.Name;
					int xs = d.Surface.Width;
					int ys = d.Surface.Height;
					this.MainDevice.DropDown.Items.Add(new MyMenuItem(
						new EventHandler(this.DeviceSelect),n,i,xs,ys));
					// Device 0 is the default, and any later device whose name matches the saved
					// name, ignoring case, replaces it. With saved name "B" and devices A, B, C,
					// device 1 is started.
					if ((i == 0) || (string.Compare(dn,n,true) == 0))
					{
						t_dn = n; t_dv = i;
						t_xs = xs; t_ys = ys;
					}
				}
				this.TabletStart(t_dn,t_dv,t_xs,t_ys);
			}
			else
			{
				this.MenuMain.Enabled = false;
				this.PushOK.Enabled = false;
			}
		}

		private void FormSignature_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// The tablet is only closed when one exists, because TabletStop does not check for
			// null.
			if (this.HasDevice)
			{
				this.TabletStop();
				this.Init.TokenSet("DeviceName",this.DevName);
			}
			this.Init.FormSave(this);
			this.Init.FileSave(this.IName);
		}

		/// <summary>
		/// KeyPreview lets the form see Ctrl+F1 before the focused control does. The key is marked
		/// handled even when stamping is not allowed.
		/// </summary>
		private void FormSignature_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.F1:
					if (e.Control)
					{
						// CTRL+F1: STAMP A SIGNATURE
						if (this.CanStamp)
						{
							FormStamp f = new FormStamp();
							LangManager.PullControl(
								this.LangDocument.Document.DocumentElement,f);
							f.Init.Parent = this.Init;
							if (f.ShowDialog(this) == DialogResult.OK)
							{
								// Get The Text
								string t = f.TheText;
								string n = f.FontName;
								// Create A Bitmap With The Text
								int xs = 450;
								// The stamp bitmap keeps the Ratio aspect: with Ratio 4, it is 450
								// by 112 pixels.
								int ys = (int)(xs / this.Ratio);
								Bitmap b = new Bitmap(xs,ys);
								Graphics g = Graphics.FromImage(b);
								float bs = 6.0F;
								// Grows the pixel font size by 1 from 7 until the measured text
								// overflows the bitmap. bs ends as the largest size that fits, or
								// 6 if even 7 does not fit.
								for (;;)
								{
									float s = bs + 1.0F;
									Font fn = new Font(n,s,
										FontStyle.Regular,GraphicsUnit.Pixel);
									SizeF sz = g.MeasureString(t,fn);
									fn.Dispose();
									if ((sz.Width > xs) || (sz.Height > ys))
										break;
									bs = s;
								}
								Font fnt = new Font(n,bs,
									FontStyle.Regular,GraphicsUnit.Pixel);
								SizeF tsz = g.MeasureString(t,fnt);
								// Centers the text. A 300-pixel-wide text gives xp = (450 - 300) /
								// 2 = 75.
								int xp = (int)((xs - tsz.Width) / 2.0F);
								int yp = (int)((ys - tsz.Height) / 2.0F);
								SolidBrush sb = new SolidBrush(
									Color.FromArgb(160,Color.Black));
								g.DrawString(t,fnt,sb,xp,yp);
								sb.Dispose();
								fnt.Dispose();
								g.Dispose();
								// Create A Transparent Signature
								try
								{
									this.Signature = Imaging.Signature(
										b,this.CPaper,this.Ratio,this.Base);
									// Setting DialogResult closes the modal dialog with the new
									// Signature.
									this.DialogResult = DialogResult.OK;
								}
								catch
								{
									this.DialogResult = DialogResult.Cancel;
								}
								b.Dispose();
							}
							f.Dispose();
						}
						e.Handled = true;
					}
					break;
			}
		}
		private void DeviceSelect(object sender,EventArgs e)
		{
			MyMenuItem m = (MyMenuItem)sender;
			// Picking the device that is already running does nothing.
			if (this.DevNum != m.DevNum)
				this.TabletStart(
					m.Text,m.DevNum,m.XSize,m.YSize);
		}

		private void MainImageClear_Click(object sender, System.EventArgs e)
		{
			this.the_tablet.Clear();
		}

		/// <summary>
		/// PushOK has no DialogResult of its own, so the form stays open until this handler sets
		/// one.
		/// </summary>
		private void PushOK_Click(object sender, System.EventArgs e)
		{
			// Works on a copy of the tablet bitmap, which is disposed once the conversion is done.
			Bitmap b = new Bitmap(this.the_tablet.TheBitmap);
			try
			{
				this.Signature = Imaging.Signature(
					b,this.CPaper,this.Ratio,this.Base);
				this.DialogResult = DialogResult.OK;
			}
			catch
			{
				this.DialogResult = DialogResult.Cancel;
			}
			b.Dispose();
		}
 		private void TabletStart(string dname,
			int dnum,int xsize,int ysize)
		{
			// Closes any device that is already open before opening the new one.
			this.TabletStop();
			bool err = false;
			// Scale from the device surface width to 400. A width of 8000 gives 0.05.
			float xp = 400.0F / xsize;
			int left = 2;
			int top = 2;
			// Try To Start With The New Device
			int x = this.LabelCapture.Size.Width - 8;
			int y = this.LabelCapture.Size.Height - 8;
			try
			{
				this.the_tablet.Open(dnum,
					this.LabelCapture,
					new Rectangle(left,top,x,y),
					xp,2,this.CPen,this.CPaper);
			}
			catch
			{
				string t1 = this.TableMess.Table["ErrHeading"];
				string t2 = this.TableMess.Table["ErrOpen"];
				MyMessageBox.Show(this,t2,t1,
					MessageBoxButtons.OK,MessageBoxIcon.Warning,
					1.0F,this.LangDocument.Document.DocumentElement);
				err = true;
			}
			// If Error, Set Device To Nothing, Otherwise Set It To The New Device
			if (err)
			{
				this.DevName = string.Empty;
				this.DevNum = -1;
				this.LabelCapture.Text = this.TableMess.Table["HintCapture"];
				this.MainImage.Enabled = false;
				this.PushOK.Enabled = false;
			}
			else
			{
				this.DevName = dname;
				this.DevNum = dnum;
				this.LabelCapture.Text = string.Empty;
				this.MainImage.Enabled = true;
				this.PushOK.Enabled = true;
			}
			// Now Check The Selected Device
			int dc = this.MainDevice.DropDown.Items.Count;
			for (int i=0;i<dc;i++)
			{
				bool b = false;
				if (i == this.DevNum)
					b = true;
				((ToolStripMenuItem)
					this.MainDevice.DropDown.Items[i]).Checked = b;
			}
		}
		private void TabletStop()
		{
			this.the_tablet.Close();
		}
	}
	/// <summary>
	/// Asks for stamp text and a font. Closing with OK is refused while the text is blank, which
	/// guarantees that FormSignature gets text to draw.
	/// </summary>
	public class FormStamp : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button PushCancel;
		private System.Windows.Forms.Button PushOK;
		private System.Windows.Forms.Label LabelText;
		private System.Windows.Forms.TextBox TextText;
		private System.Windows.Forms.Label LabelFont;
		private System.Windows.Forms.ComboBox DropFontName;
		private CtrlLangDocument LangDocument;
		private CtrlStringTable TableMess;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private void InitializeComponent()
		{
			this.PushCancel = new System.Windows.Forms.Button();
			this.PushOK = new System.Windows.Forms.Button();
			this.LabelText = new System.Windows.Forms.Label();
			this.TextText = new System.Windows.Forms.TextBox();
			this.LabelFont = new System.Windows.Forms.Label();
			this.DropFontName = new System.Windows.Forms.ComboBox();
			this.LangDocument = new CtrlLangDocument();
			this.TableMess = new CtrlStringTable();
			this.SuspendLayout();
			// 
			// PushCancel
			// 
			this.PushCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.PushCancel.Location = new System.Drawing.Point(144, 72);
			this.PushCancel.Name = "PushCancel";
			this.PushCancel.Size = new System.Drawing.Size(75, 23);
			this.PushCancel.TabIndex = 5;
			this.PushCancel.Text = "Cancel";
			this.PushCancel.UseVisualStyleBackColor = true;
			// 
			// PushOK
			// 
			this.PushOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.PushOK.Location = new System.Drawing.Point(64, 72);
			this.PushOK.Name = "PushOK";
			this.PushOK.Size = new System.Drawing.Size(75, 23);
			this.PushOK.TabIndex = 4;
			this.PushOK.Text = "OK";
			this.PushOK.UseVisualStyleBackColor = true;
			// 
			// LabelText
			// 
			this.LabelText.Location = new System.Drawing.Point(12, 12);
			this.LabelText.Name = "LabelText";
			this.LabelText.Size = new System.Drawing.Size(80, 16);
			this.LabelText.TabIndex = 0;
			this.LabelText.Text = "Text";
			// 
			// TextText
			// 
			this.TextText.Location = new System.Drawing.Point(92, 8);
			this.TextText.Name = "TextText";
			this.TextText.Size = new System.Drawing.Size(180, 20);
			this.TextText.TabIndex = 1;
			// 
			// LabelFont
			// 
			this.LabelFont.Location = new System.Drawing.Point(12, 40);
			this.LabelFont.Name = "LabelFont";
			this.LabelFont.Size = new System.Drawing.Size(80, 16);
			this.LabelFont.TabIndex = 2;
			this.LabelFont.Text = "Font";
			// 
			// DropFontName
			// 
			this.DropFontName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.DropFontName.FormattingEnabled = true;
			this.DropFontName.Location = new System.Drawing.Point(92, 36);
			this.DropFontName.Name = "DropFontName";
			this.DropFontName.Size = new System.Drawing.Size(180, 21);
			this.DropFontName.TabIndex = 3;
			// 
			// LangDocument
			// 
			this.LangDocument.Location = new System.Drawing.Point(224, 76);
			this.LangDocument.Name = "LangDocument";
			this.LangDocument.Size = new System.Drawing.Size(52, 16);
			this.LangDocument.TabIndex = 7;
			this.LangDocument.TabStop = false;
			this.LangDocument.Visible = false;
			// 
			// TableMess
			// 
			this.TableMess.Location = new System.Drawing.Point(8, 76);
			this.TableMess.Name = "TableMess";
			this.TableMess.Size = new System.Drawing.Size(52, 16);
			this.TableMess.TabIndex = 6;
			this.TableMess.Table = new StringTable("<StringTable><ErrHeading Text=\"Error\" /><ErrText Text=\"Enter the text.\" /></StringTable>");
			this.TableMess.TabStop = false;
			this.TableMess.Visible = false;
			// 
			// FormStamp
			// 
			this.AcceptButton = this.PushOK;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this.PushCancel;
			this.ClientSize = new System.Drawing.Size(282, 100);
			this.ControlBox = false;
			this.Controls.Add(this.LangDocument);
			this.Controls.Add(this.TableMess);
			this.Controls.Add(this.DropFontName);
			this.Controls.Add(this.LabelFont);
			this.Controls.Add(this.TextText);
			this.Controls.Add(this.LabelText);
			this.Controls.Add(this.PushCancel);
			this.Controls.Add(this.PushOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormStamp";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Signature Stamp";
			this.Load += new System.EventHandler(this.FormStamp_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormStamp_FormClosing);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		public FormStamp(XmlElement e)
		{
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();
			this.LangDocument.Add(new Type[]
				{typeof(FormMessageBox)});
			LangManager.PushControl(e,this);
		}
		private string IName;
		public InitFile Init;
		public FormStamp()
		{
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();
			this.LangDocument.Add(new Type[]
				{typeof(FormMessageBox)});
			AssemblyInfo a = new AssemblyInfo();
			this.IName = a.RPath+"FormStamp.Init";
			this.Init = new InitFile();
		}
		public string TheText
		{
			get{return(this.TextText.Text);}
		}
		/// <summary>
		/// Returns an empty string when no font is selected.
		/// </summary>
		public string FontName
		{
			get
			{
				string n = string.Empty;
				if (this.DropFontName.SelectedItem != null)
					n = (string)this.DropFontName.SelectedItem;
				return(n);
			}
		}

		private void FormStamp_Load(object sender, System.EventArgs e)
		{
			this.Init.FileLoad(this.IName);
			this.Init.FormLoad(this);
			// The saved font name, or "Lucida Handwriting", is looked up among the installed
			// families, ignoring case. If it is not found, index 0, the first family listed, is
			// selected.
			string s = "Lucida Handwriting";
			if (this.Init.Exists("FontName"))
				s = this.Init.GetString("FontName");
			int n = 0;
			foreach (FontFamily f in FontFamily.Families)
			{
				if (string.Compare(s,f.Name,true) == 0)
					n = this.DropFontName.Items.Count;
				this.DropFontName.Items.Add(f.Name);
			}
			this.DropFontName.SelectedIndex = n;
		}

		private void FormStamp_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// A blank or whitespace-only text blocks an OK close; the user gets a warning and
			// focus returns to the text box.
			if ((this.DialogResult == DialogResult.OK) &&
				(this.TextText.Text.Trim().Length == 0))
			{
				string t1 = this.TableMess.Table["ErrHeading"];
				string t2 = this.TableMess.Table["ErrText"];
				MyMessageBox.Show(this,t2,t1,
					MessageBoxButtons.OK,MessageBoxIcon.Warning,
					1.0F,this.LangDocument.Document.DocumentElement);
				e.Cancel = true;
				this.TextText.Focus();
			}
			// Settings are saved for any close that goes ahead, Cancel included, but not for a
			// blocked one.
			if (!e.Cancel)
			{
				this.Init["FontName"] = this.FontName;
				this.Init.FormSave(this);
				this.Init.FileSave(this.IName);
			}
		}
	}
}
