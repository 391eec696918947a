using System;
using Microsoft.Win32;
namespace Library
{
	public enum WorkRegType
	{
		Global
	}
	public enum WorkRegMode
	{
		Read,
		Write
	}
	/// <summary>
	/// A walk down the registry from the program's key: Read opens what is there, Write creates
	/// what is missing.
	/// </summary>
	public class WorkRegKey
	{
		public WorkRegType Type;
		public WorkRegMode Mode;
		public RegistryKey Key;
		public WorkRegKey(WorkRegType t,WorkRegMode m)
		{
			this.Type = t;
			this.Mode = m;
			this.Key = null;
		}
		internal RegistryKey Open(RegistryKey k,string name)
		{
			RegistryKey a;
			if (this.Mode == WorkRegMode.Write)
				a = k.CreateSubKey(name);
			else
				a = k.OpenSubKey(name);
			return(a);
		}
		/// <summary>
		/// Steps into the subkey name; false, staying where it was, when Read finds none.
		/// </summary>
		public bool StepIn(string name)
		{
			RegistryKey k = this.Open(this.Key,name);
			if (k != null)
			{
				this.Key.Close();
				this.Key = k;
			}
			return(k != null);
		}
		public void Close()
		{
			if (this.Key != null)
				this.Key.Close();
			this.Key = null;
		}
	}
	public class WorkReg
	{
		/// <summary>
		/// Opens the program's key for w: Global is Software\Library on the machine's hive. False
		/// when Read finds no key.
		/// </summary>
		public static bool KeyRoot(WorkRegKey w)
		{
			w.Key = w.Open(Registry.LocalMachine,
				"Software\\"+typeof(WorkReg).Assembly.GetName().Name);
			return(w.Key != null);
		}
	}
	public class MyConvert
	{
		/// <summary>
		/// A missing value (null) is false; a stored True or False, as a string or not, reads back.
		/// </summary>
		public static bool ToBoolean(object o)
		{
			return(Convert.ToBoolean(o));
		}
	}
}
