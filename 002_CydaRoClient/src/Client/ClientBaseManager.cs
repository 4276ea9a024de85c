using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Windows.Forms;
using CydaRo.SDK;
using CydaRo.SDK.Plugins;

namespace A
{
	/// <summary>The client's IBaseManager: clipboard copies of objects, value encoding and key and message forwarding.</summary>
	public sealed class ClientBaseManager : DisposableObject, IBaseManager
	{
		private object m_formatterParent=null;
		private int m_nFormatterChild=0;
		private byte[] m_cacheData=null;
		private object m_cacheObject=null;
		public string Decode(string sValue)
		{
			if(string.IsNullOrEmpty(sValue))
			{
				return string.Empty;
			}
			try
			{
				return Encoding.UTF8.GetString(Convert.FromBase64String(sValue));
			}
			catch(FormatException)
			{
				return sValue;
			}
		}
		public void DoKeyPress(Control control,Keys key)
		{
			if(control == null)
			{
				return;
			}
			control.Focus();
			TextBoxBase oText=control as TextBoxBase;
			char c=KeyChar(key);
			if(oText != null && c != '\0')
			{
				oText.SelectedText=c.ToString();
			}
		}
		public string Encode(string sValue)
		{
			if(string.IsNullOrEmpty(sValue))
			{
				return string.Empty;
			}
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(sValue));
		}
		public object GetClipboardData(object parent,DataFormats.Format format,string sFormatName,Version version,bool bUseCache)
		{
			byte[] data=Clipboard.GetData(format.Name) as byte[];
			if(data == null)
			{
				return null;
			}
			if(bUseCache && m_cacheData != null && SameData(data,m_cacheData))
			{
				return m_cacheObject;
			}
			object o=null;
			EnterLock();
			try
			{
				using(MemoryStream oStream=new MemoryStream(data))
				{
					BinaryReader oReader=new BinaryReader(oStream);
					string sName=oReader.ReadString();
					Version oVersion=new Version(oReader.ReadString());
					if(sName == sFormatName && oVersion.Major == version.Major && oVersion.Minor <= version.Minor)
					{
						m_formatterParent=parent;
						m_nFormatterChild=0;
						BinaryFormatter oFormatter=new BinaryFormatter();
						oFormatter.Binder=new ClipboardBinder();
						o=oFormatter.Deserialize(oStream);
					}
				}
			}
			catch(Exception e)
			{
				throw new PSSDKException(PSSDKExceptionCode.CantPaste,e);
			}
			finally
			{
				m_formatterParent=null;
				ExitLock();
			}
			m_cacheData=data;
			m_cacheObject=o;
			return o;
		}
		public object GetFormatterParentObject(object o)
		{
			if(m_formatterParent != null)
			{
				return m_formatterParent;
			}
			return App.Interop.XmlGraphSerializer.GetParentFor(o);
		}
		public bool HasClipboardData(DataFormats.Format format)
		{
			try
			{
				return Clipboard.ContainsData(format.Name);
			}
			catch
			{
				return false;
			}
		}
		public bool PumpMessage(Control control)
		{
			Application.DoEvents();
			if(control != null && control.IsDisposed)
			{
				return true;
			}
			return PSSDK.InShutdown;
		}
		public void SetClipboardData(object o,DataFormats.Format format,string sFormatName,Version version)
		{
			ChildObject oChild=o as ChildObject;
			object oParent=(oChild != null) ? oChild.Parent : null;
			try
			{
				if(oChild != null)
				{
					oChild.Parent=null;
				}
				using(MemoryStream oStream=new MemoryStream())
				{
					BinaryWriter oWriter=new BinaryWriter(oStream);
					oWriter.Write(sFormatName ?? string.Empty);
					oWriter.Write(version.ToString());
					oWriter.Flush();
					new BinaryFormatter().Serialize(oStream,o);
					Clipboard.SetData(format.Name,oStream.ToArray());
				}
			}
			catch(Exception e)
			{
				throw new PSSDKException(PSSDKExceptionCode.CantCopy,e);
			}
			finally
			{
				if(oChild != null)
				{
					oChild.Parent=oParent;
				}
			}
			m_cacheData=null;
			m_cacheObject=null;
		}
		protected override bool PerformDisposeOperation()
		{
			bool bDone=base.PerformDisposeOperation();
			if(bDone)
			{
				m_cacheData=null;
				m_cacheObject=null;
			}
			return bDone;
		}
		public int FormatterChildIndex
		{
			get
			{
				if(m_formatterParent != null)
				{
					return m_nFormatterChild++;
				}
				return App.Interop.XmlGraphSerializer.CurrentIndex;
			}
		}
		private static bool SameData(byte[] a,byte[] b)
		{
			if(a.Length != b.Length)
			{
				return false;
			}
			for(int i=0;i < a.Length;i++)
			{
				if(a[i] != b[i])
				{
					return false;
				}
			}
			return true;
		}
		private static char KeyChar(Keys key)
		{
			Keys code=key & Keys.KeyCode;
			bool bShift=(key & Keys.Shift) == Keys.Shift;
			if(code >= Keys.A && code <= Keys.Z)
			{
				char c=(char)('a' + (code - Keys.A));
				return bShift ? char.ToUpperInvariant(c) : c;
			}
			if(code >= Keys.D0 && code <= Keys.D9 && !bShift)
			{
				return (char)('0' + (code - Keys.D0));
			}
			if(code >= Keys.NumPad0 && code <= Keys.NumPad9)
			{
				return (char)('0' + (code - Keys.NumPad0));
			}
			switch(code)
			{
			case Keys.OemMinus:
			case Keys.Subtract:
				return '-';
			case Keys.OemPeriod:
			case Keys.Decimal:
				return '.';
			case Keys.Oemplus:
			case Keys.Add:
				return '+';
			case Keys.Space:
				return ' ';
			}
			return '\0';
		}
		/// <summary>Reads only types of the program's and its plug-ins' assemblies.</summary>
		private sealed class ClipboardBinder : SerializationBinder
		{
			public override Type BindToType(string sAssemblyName,string sTypeName)
			{
				foreach(Assembly oAssembly in AppDomain.CurrentDomain.GetAssemblies())
				{
					if(oAssembly.FullName == sAssemblyName && (oAssembly.GetName().Name.StartsWith("CydaRo") || Attribute.IsDefined(oAssembly,typeof(PluginProviderAttribute))))
					{
						return null;
					}
				}
				throw new SerializationException(sTypeName);
			}
		}
	}
}
