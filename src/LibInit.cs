using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
namespace Library
{
	public class AssemblyInfo
	{
		/// <summary>
		/// The user's folder where the forms keep their .Init files, ending in a separator; it is
		/// made when missing.
		/// </summary>
		public string RPath
		{
			get
			{
				string a = Path.Combine(Environment.GetFolderPath(
					Environment.SpecialFolder.ApplicationData),
					typeof(AssemblyInfo).Assembly.GetName().Name);
				Directory.CreateDirectory(a);
				return(a+Path.DirectorySeparatorChar);
			}
		}
	}
	/// <summary>
	/// Tokens kept as key=value lines in a plain file. A token missing here is read from Parent.
	/// </summary>
	public class InitFile
	{
		private Dictionary<string,string> Tokens;
		public InitFile Parent;
		public InitFile()
		{
			this.Tokens = new Dictionary<string,string>();
			this.Parent = null;
		}
		public void FileLoad(string path)
		{
			this.Tokens.Clear();
			if (File.Exists(path))
			{
				foreach (string l in File.ReadAllLines(path))
				{
					int i = l.IndexOf('=');
					if (i > 0)
						this.Tokens[l.Substring(0,i)] = l.Substring(i+1);
				}
			}
		}
		public void FileSave(string path)
		{
			List<string> a = new List<string>();
			foreach (KeyValuePair<string,string> t in this.Tokens)
				a.Add(t.Key+"="+t.Value);
			File.WriteAllLines(path,a.ToArray());
		}
		public bool Exists(string key)
		{
			return(this.Tokens.ContainsKey(key) ||
				((this.Parent != null) && this.Parent.Exists(key)));
		}
		public string GetString(string key)
		{
			string a = string.Empty;
			if (this.Tokens.ContainsKey(key))
				a = this.Tokens[key];
			else if (this.Parent != null)
				a = this.Parent.GetString(key);
			return(a);
		}
		public void TokenSet(string key,string value)
		{
			this.Tokens[key] = value;
		}
		public string this[string key]
		{
			set{this.TokenSet(key,value);}
		}
		/// <summary>
		/// Moves the form to its saved position; with none saved it stays where it is.
		/// </summary>
		public void FormLoad(Form f)
		{
			if (this.Exists("Left") && this.Exists("Top"))
				f.Location = new Point(int.Parse(this.GetString("Left")),
					int.Parse(this.GetString("Top")));
		}
		public void FormSave(Form f)
		{
			this.TokenSet("Left",f.Left.ToString());
			this.TokenSet("Top",f.Top.ToString());
		}
	}
}
