using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using CydaRo.SDK;
using CydaRo.SDK.Messages;
using CydaRo.SDK.Objects;
using A;

namespace CydaRo.Client.Objects
{
	[Serializable]
	public abstract class NamedObject : ChildObject, IComparable<NamedObject>, INamedObject, ILockObject, IMessageHandler, ISettableObject
	{
		public const int InvalidId = -1;

		private static NamedLock s_idLock = new NamedLock(DK.A(1));

		private static int s_nextId = -1;

		private ObjectLibrary m_objectLibrary;

		private int m_nID = -1;

		private string m_sDescription;

		private string m_sName;

		private string m_sShortName;

		private NamedObjectStyle m_style;

		private NamedObject m_systemObject;

		public int CompareName(string name)
		{
			return string.Compare(this.m_sName, name, true);
		}

		public int CompareTo(NamedObject other)
		{
			return string.Compare(this.m_sName, other.m_sName, true);
		}

		protected NamedObject()
		{
			this.AssignId();
		}

		protected NamedObject(object parent) : base(parent)
		{
			this.AssignId();
		}

		public override string LockName
		{
			get
			{
				return this.Name;
			}
		}

		public virtual MessageResult OnMessage(MessageCode code, MessageArgs m)
		{
			return null;
		}

		[DefaultValue("")]
		public string Description
		{
			get
			{
				return this.m_sDescription;
			}
			set
			{
				this.m_sDescription = value;
			}
		}

		public virtual bool Group
		{
			get
			{
				return false;
			}
		}

		public virtual long InstanceStyle
		{
			get
			{
				return 0L;
			}
		}

		public void LoadFrom(INamedObject template, bool bSet)
		{
			NamedObject other = template as NamedObject;
			this.CopyContent(other, bSet);
			this.Modified = true;
			PSSDK.Modified = true;
			PSSDK.BroadcastMessage(MessageCode.ObjectModified, new ObjectChangedMessageArgs(this, true));
		}

		public string MenuText
		{
			get
			{
				ObjectLibrary kG = this.m_objectLibrary;
				if (kG == null)
				{
					kG = ClientEnvironment.ObjectManager;
				}
				return PSString.JoinSpace(this.m_sName, kG.GetObjectTypeName(this.ObjectType));
			}
		}

		public string Name
		{
			get
			{
				return this.m_sName;
			}
			set
			{
				this.m_sName = AC.D(value);
			}
		}

		public string NestedName
		{
			get
			{
				StringBuilder stringBuilder = new StringBuilder();
				NamedObject namedObject = this;
				stringBuilder.Append(namedObject.m_sName);
				while (true)
				{
					namedObject = (namedObject.Parent as NamedObject);
					if (namedObject == null || namedObject == this.m_objectLibrary)
					{
						break;
					}
					stringBuilder.Insert(0, Path.DirectorySeparatorChar);
					stringBuilder.Insert(0, namedObject.m_sName);
				}
				return stringBuilder.ToString();
			}
		}

		[DefaultValue("")]
		public string ShortName
		{
			get
			{
				return this.m_sShortName;
			}
			set
			{
				this.m_sShortName = value;
			}
		}

		private void AssignId()
		{
			NamedLock obj;
			Monitor.Enter(obj = NamedObject.s_idLock);
			try
			{
				this.m_nID = NamedObject.s_nextId++;
				if (this.m_nID == -1)
				{
					this.m_nID = NamedObject.s_nextId++;
				}
			}
			finally
			{
				Monitor.Exit(obj);
			}
		}

		public override void Clear()
		{
			base.Clear();
			this.m_sDescription = string.Empty;
			this.m_sName = this.DefaultName;
			this.m_sShortName = string.Empty;
			this.m_style = NamedObjectStyle.None;
			this.m_systemObject = null;
		}

		public override object Clone(bool bSet, bool bTotal)
		{
			ObjectLibrary kG;
			if (this.m_objectLibrary != null)
			{
				kG = this.m_objectLibrary;
			}
			else
			{
				kG = ClientEnvironment.ObjectManager;
			}
			NamedObject namedObject = kG.NewObject(this.ObjectType);
			namedObject.Copy(this, bSet, bTotal);
			return namedObject;
		}

		public override void Copy(object o, bool bSet, bool bTotal)
		{
			NamedObject namedObject = o as NamedObject;
			base.Copy(o, bSet, bTotal);
			this.Library = namedObject.Library;
			this.m_sName = namedObject.m_sName;
			this.m_sDescription = namedObject.m_sDescription;
			this.m_sShortName = namedObject.m_sShortName;
			this.m_style = namedObject.m_style;
			this.m_systemObject = namedObject.m_systemObject;
		}

		public void UpdateInGroup(string name)
		{
			NamedGroup namedGroup = base.Parent as NamedGroup;
			if (namedGroup == null)
			{
				if (this.m_objectLibrary == null)
				{
					throw new PSSDKException(PSSDKExceptionCode.ObjectInit);
				}
				namedGroup = this.m_objectLibrary;
			}
			namedGroup.CheckName(this, name);
		}

		public void TrySetName(string name)
		{
			this.UpdateInGroup(AC.D(name));
		}

		public void OnAddObject(object data)
		{
			ObjectLibrary library = this.m_objectLibrary;
			if (library == null)
			{
				library = ClientEnvironment.ObjectManager;
			}
			if (library != null)
			{
				library.NotifyObjectAdded(this, data);
			}
		}

		public string GetDisplayName(bool includeType)
		{
			string text;
			if (!string.IsNullOrEmpty(this.m_sShortName))
			{
				text = this.m_sShortName;
			}
			else
			{
				text = this.m_sName;
			}
			if (includeType)
			{
				string objectTypeName = this.ObjectTypeName;
				text = objectTypeName + PSString.WrapParenQuotes(text);
			}
			return text;
		}

		public abstract string DefaultName
		{
			get;
		}

		public abstract bool IsObjectUsed(object o, bool bActiveOnly);

		public virtual bool CanAccept(ObjectType type, object o, TypeStyles styles)
		{
			return false;
		}

		public abstract ObjectType ObjectType
		{
			get;
		}

		public abstract string ObjectTypeName
		{
			get;
		}

		public virtual NamedObjectList Children
		{
			get
			{
				return null;
			}
		}

		public virtual int ChildCount
		{
			get
			{
				return 0;
			}
		}

		public int ID
		{
			get
			{
				return this.m_nID;
			}
		}

		[XmlIgnore]
		public virtual ObjectLibrary Library
		{
			get
			{
				return this.m_objectLibrary;
			}
			set
			{
				this.m_objectLibrary = value;
			}
		}

		public string NestedPath
		{
			get
			{
				NamedObject namedObject = base.Parent as NamedObject;
				if (namedObject == null || namedObject == this.m_objectLibrary)
				{
					return string.Empty;
				}
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.Append(namedObject.m_sName);
				while (true)
				{
					namedObject = (namedObject.Parent as NamedObject);
					if (namedObject == null || namedObject == this.m_objectLibrary)
					{
						break;
					}
					stringBuilder.Insert(0, Path.DirectorySeparatorChar);
					stringBuilder.Insert(0, namedObject.m_sName);
				}
				return stringBuilder.ToString();
			}
		}

		public string RelativePath
		{
			get
			{
				return AC.B(this.NestedName + ObjectLibrary.FileExtension);
			}
		}

		[XmlIgnore]
		public virtual NamedObject SystemObject
		{
			get
			{
				return this.m_systemObject;
			}
			set
			{
				this.m_systemObject = value;
			}
		}

		public virtual int TotalChildCount
		{
			get
			{
				return 0;
			}
		}

		public bool HasStyle(NamedObjectStyle style)
		{
			return (this.m_style & style) == style;
		}

		public bool HasStyle(NamedObjectStyle style, bool recursive)
		{
			if (this.HasStyle(style))
			{
				return true;
			}
			if (recursive)
			{
				NamedObjectList children = this.Children;
				if (children != null)
				{
					int i = 0;
					int count = children.Count;
					while (i < count)
					{
						NamedObject namedObject = children[i];
						if (namedObject.HasStyle(style, recursive))
						{
							return true;
						}
						i++;
					}
				}
			}
			return false;
		}

		[XmlIgnore]
		public bool Loaded
		{
			get
			{
				return (this.m_style & NamedObjectStyle.Loaded) != 0;
			}
			set
			{
				this.SetStyle(NamedObjectStyle.Loaded, value);
			}
		}

		[XmlIgnore]
		public bool Modified
		{
			get
			{
				return (this.m_style & NamedObjectStyle.Modified) != 0;
			}
			set
			{
				this.SetStyle(NamedObjectStyle.Modified, value);
			}
		}

		public void SetStyle(NamedObjectStyle style, bool set)
		{
			if (set)
			{
				this.m_style |= style;
				return;
			}
			this.m_style &= ~style;
		}

		public void SetStyle(NamedObjectStyle style, bool set, bool recursive)
		{
			this.SetStyle(style, set);
			if (recursive)
			{
				NamedObjectList children = this.Children;
				if (children != null)
				{
					int i = 0;
					int count = children.Count;
					while (i < count)
					{
						NamedObject namedObject = children[i];
						namedObject.SetStyle(style, set, recursive);
						i++;
					}
				}
			}
		}

		[XmlIgnore]
		public bool System
		{
			get
			{
				return (this.m_style & NamedObjectStyle.System) != 0;
			}
			set
			{
				this.SetStyle(NamedObjectStyle.System, value);
			}
		}

		internal virtual void CopyContent(NamedObject source, bool bSet)
		{
			ObjectLibrary library = source.Library;
			object parent = source.Parent;
			string name = source.Name;
			NamedObject systemObject = source.SystemObject;
			source.Library = this.Library;
			source.Parent = base.Parent;
			source.Name = this.Name;
			source.SystemObject = this.SystemObject;
			this.Copy(source, bSet, true);
			source.Library = library;
			source.Parent = parent;
			source.Name = name;
			source.SystemObject = systemObject;
		}
	}
}
