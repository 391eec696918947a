using System;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Xml;
using Library;
namespace Example
{
	/// <summary>
	/// A host's part and no more: it shows the library's dialogs and prints what they hand back.
	///   [--lang FILE] certify 0|1|2   FormCertify at that state
	///   stamp [on|off]                sets CanStamp, then prints it
	///   [--lang FILE] sign OUT.png    CanOpen, then FormSignature; saves its Signature
	///   lang-write FILE               the language document of FormCertify and FormSignature
	/// With --lang, the texts of FILE are applied to the form before it shows.
	/// </summary>
	public class Program
	{
		private static XmlDocument Lang = null;
		private static void Apply(Form f)
		{
			if (Lang != null)
				LangManager.PullControl(Lang.DocumentElement,f);
		}
		[STAThread]
		public static int Main(string[] args)
		{
			int a = 0;
			if ((args.Length > 1) && (args[0] == "--lang"))
			{
				Lang = new XmlDocument();
				Lang.Load(args[1]);
				string[] b = new string[args.Length - 2];
				Array.Copy(args,2,b,0,b.Length);
				args = b;
			}
			switch (args[0])
			{
				case "certify":
					FormCertify c = new FormCertify();
					c.TheState = int.Parse(args[1]);
					Apply(c);
					Console.WriteLine("DialogResult={0}",c.ShowDialog());
					Console.WriteLine("TheState={0}",c.TheState);
					break;
				case "stamp":
					FormSignature t = new FormSignature();
					if (args.Length > 1)
						t.CanStamp = (args[1] == "on");
					Console.WriteLine("CanStamp={0}",t.CanStamp);
					break;
				case "sign":
					FormSignature s = new FormSignature();
					Apply(s);
					if (s.CanOpen(null))
					{
						Console.WriteLine("DialogResult={0}",s.ShowDialog());
						if (s.Signature != null)
						{
							s.Signature.Save(args[1],ImageFormat.Png);
							Console.WriteLine("Saved {0}",args[1]);
						}
					}
					else
					{
						Console.WriteLine("CanOpen=False");
						a = 1;
					}
					break;
				case "lang-write":
					XmlDocument d = new XmlDocument();
					d.AppendChild(d.CreateElement("Language"));
					new FormCertify(d.DocumentElement).Dispose();
					new FormSignature(d.DocumentElement).Dispose();
					d.Save(args[1]);
					Console.WriteLine("Wrote {0}",args[1]);
					break;
			}
			return(a);
		}
	}
}
