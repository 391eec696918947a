/*
 * xUnit tests of the library that run one at a time, because they share the registry, a settings
 * folder and a feed file. Before any test runs, the static constructor empties a temporary folder
 * and points XDG_CONFIG_HOME and WINTAB_FEED at it. Feed writes the feed text, and Pump runs the
 * message loop long enough for timers to fire. OnOpen arms a timer that acts on a modal dialog
 * once it appears, since ShowDialog blocks the test until the dialog closes. The language tests
 * build a document with a form's XmlElement constructor and read it back through XPath with Text.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Library;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
namespace Library.Tests
{
	public class LibraryTests
	{
		/// <summary>
		/// Exposes the protected OnKeyDown, so a test can send keys without focus or a message
		/// loop.
		/// </summary>
		private class Host : FormSignature
		{
			public void Press(Keys k)
			{
				this.OnKeyDown(new KeyEventArgs(k));
			}
		}
		static LibraryTests()
		{
			// Settings and the tablet feed of these tests stay in a folder of their own.
			string a = Path.Combine(Path.GetTempPath(),"LibraryTests");
			// Emptying the folder first means no settings or feed from an earlier run reach these
			// tests.
			if (Directory.Exists(a))
				Directory.Delete(a,true);
			Directory.CreateDirectory(a);
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME",a);
			Environment.SetEnvironmentVariable("WINTAB_FEED",Path.Combine(a,"feed.txt"));
		}
		private static void Feed(string text)
		{
			File.WriteAllText(Environment.GetEnvironmentVariable("WINTAB_FEED"),text);
		}
		private static void Pump()
		{
			// About 400 ms of message handling, which gives timer ticks time to run.
			for (int i=0;i<40;i++)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
		}
		/// <summary>
		/// Acts on the form named name once it opens, as a user would on a modal dialog.
		/// </summary>
		private static void OnOpen(string name,Action<Form> act)
		{
			System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
			t.Interval = 50;
			// A Windows Forms timer ticks on the UI thread, including inside the modal loop of
			// ShowDialog, so act runs while the dialog holds the test.
			t.Tick += delegate
			{
				Form f = Application.OpenForms[name];
				if (f != null)
				{
					// Stopping before act keeps it to a single run, even if act pumps messages.
					t.Stop();
					act(f);
				}
			};
			t.Start();
		}
		private static XmlElement NewRoot()
		{
			XmlDocument d = new XmlDocument();
			return((XmlElement)d.AppendChild(d.CreateElement("Language")));
		}
		private static string Text(XmlElement e,string path)
		{
			// A path that does not exist makes SelectSingleNode return null, so the test fails
			// with an exception.
			return(e.SelectSingleNode(path+"/@Text").Value);
		}

		[Fact]
		public void CertifyKeepsItsStateAndReopensWhereItWasLeft()
		{
			FormCertify f = new FormCertify();
			f.TheState = 2;
			Assert.Equal(2,f.TheState);
			// 3 lies outside the states 0, 1 and 2 and must throw.
			Assert.Throws<Exception>(() => f.TheState = 3);
			f.Show();
			f.Location = new Point(140,90);
			f.Close();
			// The second form is expected to open where the first was moved to before it closed.
			FormCertify g = new FormCertify();
			g.Show();
			Assert.Equal(new Point(140,90),g.Location);
			g.Close();
		}

		[Fact]
		public void StampSwitchReadsBackAndIsOffWithoutKey()
		{
			// The false argument lets the delete pass when the key is absent, so the read below
			// runs with no key.
			Registry.LocalMachine.DeleteSubKeyTree("Software\\Library",false);
			FormSignature f = new FormSignature();
			Assert.False(f.CanStamp);
			f.CanStamp = true;
			Assert.True(f.CanStamp);
			f.CanStamp = false;
			Assert.False(f.CanStamp);
		}

		[Fact]
		public void InitFileReadsMissingTokensFromParent()
		{
			string p = Path.GetTempFileName();
			InitFile a = new InitFile();
			a["FontName"] = "Serif";
			a.FileSave(p);
			InitFile b = new InitFile();
			b.FileLoad(p);
			InitFile c = new InitFile();
			c.Parent = b;
			Assert.True(c.Exists("FontName"));
			Assert.Equal("Serif",c.GetString("FontName"));
			c.TokenSet("FontName","Mono");
			Assert.Equal("Mono",c.GetString("FontName"));
			Assert.False(c.Exists("Missing"));
			Assert.Equal(string.Empty,c.GetString("Missing"));
		}

		[Fact]
		public void LanguageDocumentCarriesTheNestedDialogs()
		{
			XmlElement e = NewRoot();
			new FormSignature(e).Dispose();
			Assert.Equal("Signature Capture",Text(e,"FormSignature"));
			Assert.Equal("Clear",Text(e,"FormSignature/MenuMain/MainImage/MainImageClear"));
			Assert.Equal("No signature tablet was found.",Text(e,"FormSignature/TableMess/ErrDevice"));
			Assert.Equal("Enter the text.",Text(e,"FormSignature/LangDocument/FormStamp/TableMess/ErrText"));
			Assert.Equal("OK",Text(e,"FormSignature/LangDocument/FormStamp/LangDocument/FormMessageBox/PushOK"));
		}

		[Fact]
		public void AppliedTextsReachTheNestedDialogsAndTheRestStays()
		{
			XmlElement e = NewRoot();
			new FormSignature(e).Dispose();
			XmlNode n = e.SelectSingleNode("FormSignature/PushOK");
			// With PushOK's element gone, PullControl must leave the text set on the button below
			// as it is.
			n.ParentNode.RemoveChild(n);
			((XmlElement)e.SelectSingleNode("FormSignature")).SetAttribute("Text","Unterschrift");
			((XmlElement)e.SelectSingleNode("FormSignature/LangDocument/FormStamp/LabelText")).SetAttribute("Text","Name");
			FormSignature f = new FormSignature();
			f.Controls["PushOK"].Text = "Fine";
			LangManager.PullControl(e,f);
			Assert.Equal("Unterschrift",f.Text);
			Assert.Equal("Fine",f.Controls["PushOK"].Text);
			XmlElement a = NewRoot();
			LangManager.PushControl(a,f);
			// Pushing again must show the changed label inside the nested stamp dialog's entries,
			// next to a default that was not touched.
			Assert.Equal("Name",Text(a,"FormSignature/LangDocument/FormStamp/LabelText"));
			Assert.Equal("Font",Text(a,"FormSignature/LangDocument/FormStamp/LabelFont"));
		}

		[Fact]
		public void MessageBoxShowsTranslatedButtonsAndHandsBackTheChoice()
		{
			XmlElement e = NewRoot();
			new FormMessageBox(e).Dispose();
			((XmlElement)e.SelectSingleNode("FormMessageBox/PushCancel")).SetAttribute("Text","Abbrechen");
			string seen = null;
			OnOpen("FormMessageBox",delegate(Form f)
			{
				// Setup's caption wins over the form title, while the button keeps its translated
				// text.
				Assert.Equal("Caption",f.Text);
				seen = f.Controls["PushCancel"].Text;
				((Button)f.Controls["PushCancel"]).PerformClick();
			});
			DialogResult r = MyMessageBox.Show(null,"Sure?","Caption",
				MessageBoxButtons.OKCancel,MessageBoxIcon.Question,1.0F,e);
			Assert.Equal(DialogResult.Cancel,r);
			Assert.Equal("Abbrechen",seen);
		}

		[Fact]
		public void CaptureDrawsThePickedDeviceAndStartsOnItNextTime()
		{
			// The test expects the two device lines to become two Device menu items, with the
			// first checked.
			Feed("device 2000 1000 Alpha\ndevice 1000 1000 Beta\n100 900 1\n900 100 1\n900 100 0\n");
			FormSignature f = new FormSignature();
			f.Show();
			Pump();
			ToolStripMenuItem d = (ToolStripMenuItem)((MenuStrip)f.Controls["MenuMain"]).Items["MainDevice"];
			Assert.Equal(2,d.DropDownItems.Count);
			Assert.True(((ToolStripMenuItem)d.DropDownItems[0]).Checked);
			((Button)f.Controls["PushOK"]).PerformClick();
			// With the first device picked, OK is expected to give Cancel; after the second device
			// is picked, it gives OK.
			Assert.Equal(DialogResult.Cancel,f.DialogResult);
			d.DropDownItems[1].PerformClick();
			Pump();
			Assert.True(((ToolStripMenuItem)d.DropDownItems[1]).Checked);
			((Button)f.Controls["PushOK"]).PerformClick();
			Assert.Equal(DialogResult.OK,f.DialogResult);
			Assert.Equal(4.0F,(float)f.Signature.Width / f.Signature.Height,1);
			Assert.Equal(0,f.Signature.GetPixel(0,0).A);
			f.Close();
			FormSignature g = new FormSignature();
			g.Show();
			d = (ToolStripMenuItem)((MenuStrip)g.Controls["MenuMain"]).Items["MainDevice"];
			Assert.True(((ToolStripMenuItem)d.DropDownItems[1]).Checked);
			g.Close();
		}

		[Fact]
		public void StampWithoutDeviceGivesTheTextAndKeepsTheFont()
		{
			Feed("");
			Host f = new Host();
			f.CanStamp = true;
			f.Show();
			Assert.False(f.Controls["PushOK"].Enabled);
			string font = null;
			// Armed before Ctrl+F1 is pressed, so that it can act on the stamp dialog the press is
			// expected to open modally.
			OnOpen("FormStamp",delegate(Form s)
			{
				s.Controls["TextText"].Text = "Jane Doe";
				ComboBox c = (ComboBox)s.Controls["DropFontName"];
				c.SelectedIndex = c.Items.Count - 1;
				font = (string)c.SelectedItem;
				((Button)s.Controls["PushOK"]).PerformClick();
			});
			f.Press(Keys.F1 | Keys.Control);
			Assert.Equal(DialogResult.OK,f.DialogResult);
			Assert.Equal(4.0F,(float)f.Signature.Width / f.Signature.Height,1);
			f.Close();
			// A new stamp dialog is expected to come back with the font picked here.
			FormStamp g = new FormStamp();
			g.Show();
			Assert.Equal(font,g.FontName);
			g.Close();
		}

		[Fact]
		public void SignatureKeepsTheInkAloneAtTheRatio()
		{
			Bitmap b = new Bitmap(100,100);
			Graphics g = Graphics.FromImage(b);
			g.Clear(Color.White);
			Assert.Throws<Exception>(() => Imaging.Signature(b,Color.White,2.0F,0.65F));
			g.FillRectangle(Brushes.Black,10,40,41,11);
			g.Dispose();
			Bitmap a = Imaging.Signature(b,Color.White,2.0F,0.65F);
			// The ink is 41 by 11 and the ratio 2, so the width is max(41, ceil(22)) = 41 and the
			// height max(11, ceil(20.5)) = 21. The top is (int)(21 × 0.65 − 5.5) = 8, so the ink
			// fills rows 8 to 18, which holds (20,13), while row 0 stays transparent.
			Assert.Equal(new Size(41,21),a.Size);
			Assert.Equal(0,a.GetPixel(0,0).A);
			Assert.Equal(Color.Black.ToArgb(),a.GetPixel(20,13).ToArgb());
		}
	}
}
