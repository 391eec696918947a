using System;
using System.Windows.Forms;
using System.Xml;
namespace Library
{
	/// <summary>
	/// Texts by key: &lt;StringTable&gt;&lt;Key Text="..." /&gt;&lt;/StringTable&gt; gives this["Key"]. A key
	/// that the table lacks reads as empty.
	/// </summary>
	public class StringTable
	{
		public XmlDocument Document;
		public StringTable(string xml)
		{
			this.Document = new XmlDocument();
			this.Document.LoadXml(xml);
		}
		public string this[string key]
		{
			get
			{
				string a = string.Empty;
				XmlElement e = this.Document.DocumentElement[key];
				if (e != null)
					a = e.GetAttribute("Text");
				return(a);
			}
		}
	}
	/// <summary>
	/// The hidden control that holds a form's StringTable, so that its texts travel with the form's.
	/// </summary>
	public class CtrlStringTable : Control
	{
		public StringTable Table;
	}
	/// <summary>
	/// The hidden control that holds the language document of the forms that a form opens.
	/// </summary>
	public class CtrlLangDocument : Control
	{
		public XmlDocument Document;
		public CtrlLangDocument()
		{
			this.Document = new XmlDocument();
			this.Document.AppendChild(this.Document.CreateElement("Language"));
		}
		/// <summary>
		/// Each form's XmlElement constructor writes its default texts under the root.
		/// </summary>
		public void Add(Type[] forms)
		{
			foreach (Type t in forms)
				((Form)Activator.CreateInstance(t,
					new object[]{this.Document.DocumentElement})).Dispose();
		}
	}
	public class LangManager
	{
		/// <summary>
		/// Writes c's texts into a new child of e named c.Name: its Text, its named child controls',
		/// a MenuStrip's items, a CtrlStringTable's entries and a CtrlLangDocument's document.
		/// </summary>
		public static void PushControl(XmlElement e,Control c)
		{
			XmlElement x = PushText(e,c.Name,c.Text);
			XmlDocument d = DocumentOf(c);
			if (d != null)
				PushXml(x,d);
			if (c is MenuStrip)
				PushItems(x,((MenuStrip)c).Items);
			foreach (Control k in c.Controls)
				if (k.Name.Length > 0)
					PushControl(x,k);
		}
		/// <summary>
		/// The document that a CtrlStringTable or a CtrlLangDocument carries; null for others.
		/// </summary>
		private static XmlDocument DocumentOf(Control c)
		{
			XmlDocument a = null;
			if (c is CtrlStringTable)
				a = ((CtrlStringTable)c).Table.Document;
			if (c is CtrlLangDocument)
				a = ((CtrlLangDocument)c).Document;
			return(a);
		}
		private static XmlElement PushText(XmlElement e,string name,string text)
		{
			XmlElement x = e.OwnerDocument.CreateElement(name);
			x.SetAttribute("Text",text);
			e.AppendChild(x);
			return(x);
		}
		private static void PushItems(XmlElement e,ToolStripItemCollection items)
		{
			foreach (ToolStripItem i in items)
			{
				if ((i.Name.Length > 0) && (i is ToolStripMenuItem))
					PushItems(PushText(e,i.Name,i.Text),
						((ToolStripMenuItem)i).DropDownItems);
			}
		}
		private static void PushXml(XmlElement e,XmlDocument d)
		{
			foreach (XmlNode n in d.DocumentElement.ChildNodes)
				e.AppendChild(e.OwnerDocument.ImportNode(n,true));
		}
		/// <summary>
		/// Sets c's texts from the child of e named c.Name, as PushControl wrote them; what the
		/// element lacks stays as it was.
		/// </summary>
		public static void PullControl(XmlElement e,Control c)
		{
			XmlElement x = e[c.Name];
			if (x != null)
			{
				if (x.HasAttribute("Text"))
					c.Text = x.GetAttribute("Text");
				XmlDocument d = DocumentOf(c);
				if (d != null)
					PullXml(x,d);
				if (c is MenuStrip)
					PullItems(x,((MenuStrip)c).Items);
				foreach (Control k in c.Controls)
					PullControl(x,k);
			}
		}
		private static void PullItems(XmlElement e,ToolStripItemCollection items)
		{
			foreach (ToolStripItem i in items)
			{
				XmlElement x = e[i.Name];
				if ((x != null) && (i is ToolStripMenuItem))
				{
					if (x.HasAttribute("Text"))
						i.Text = x.GetAttribute("Text");
					PullItems(x,((ToolStripMenuItem)i).DropDownItems);
				}
			}
		}
		/// <summary>
		/// Each child of e replaces the root's child of the same name in d.
		/// </summary>
		private static void PullXml(XmlElement e,XmlDocument d)
		{
			foreach (XmlNode n in e.ChildNodes)
			{
				XmlNode a = d.ImportNode(n,true);
				XmlNode o = d.DocumentElement[n.Name];
				if (o != null)
					d.DocumentElement.ReplaceChild(a,o);
				else
					d.DocumentElement.AppendChild(a);
			}
		}
	}
}
