using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace CydaRo.SDK.Links
{
	/// <summary>
	/// The cell link references of a cell, one for each <see cref="CellLinkRefListItem"/> of its parent.
	/// </summary>
	[Serializable]
	public sealed class CellLinkRefList : ChildObject
	{
		#region MemberVariables

		CellLinkRef[]				m_cellLinkRefs;
		CellLinkRefListItem[]		m_listItems;

		#endregion

		#region Construct

		public CellLinkRefList()
		{
		}

		public CellLinkRefList(ICellLinkRefListParent parent) : base(parent)
		{
		}

		#endregion

		#region Methods

		protected override void _OnDeserialized(StreamingContext context)
		{
			ICellLinkRefListParent parent = this.Parent as ICellLinkRefListParent;
			if (parent == null || m_listItems == null || m_cellLinkRefs == null)
				throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
		}

		private void SetArraySize()
		{
			int nCount = (m_listItems != null) ? m_listItems.Length : 0;
			if (m_cellLinkRefs == null || m_cellLinkRefs.Length != nCount)
			{
				m_cellLinkRefs = new CellLinkRef[nCount];
				for (int nLoop = 0; nLoop < nCount; nLoop++)
					m_cellLinkRefs[nLoop] = new CellLinkRef(this);
			}
		}

		public override void Clear()
		{
			base.Clear();
			SetArraySize();

			foreach (CellLinkRef linkRef in m_cellLinkRefs)
				linkRef.Clear();
		}

		public override void Copy(object o, bool bSet, bool bTotal)
		{
			CellLinkRefList list = o as CellLinkRefList;
			base.Copy(o, bSet, bTotal);
			SetArraySize();

			int nCount = Math.Min(Count, list.Count);
			for (int nLoop = 0; nLoop < nCount; nLoop++)
				this[nLoop].Copy(list[nLoop]);
		}

		public bool IsLinkUsed(ICellLink cellLink)
		{
			foreach (CellLinkRef linkRef in m_cellLinkRefs)
				if (linkRef.Link == cellLink)
					return true;
			return false;
		}

		public bool RemoveLink(ICellLink cellLink)
		{
			foreach (CellLinkRef linkRef in m_cellLinkRefs)
			{
				if (linkRef.Link == cellLink)
				{
					linkRef.Remove();
					return true;
				}
			}
			return false;
		}

		public bool SwapLink(ICellLink oldLink, ICellLink newLink)
		{
			bool bSwapped = false;
			foreach (CellLinkRef linkRef in m_cellLinkRefs)
			{
				if (linkRef.Link == oldLink)
				{
					linkRef.Link = newLink;
					bSwapped = true;
				}
			}
			return bSwapped;
		}

		#endregion

		#region Properties

		public int Count
		{
			get { return m_cellLinkRefs.Length; }
		}

		[XmlArray("CellLinkRefs")]
		[XmlArrayItem("CellLinkRef")]
		public CellLinkRef[] CellLinkRefs
		{
			get { return m_cellLinkRefs; }
			set
			{
				if (value == null)
					throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
				foreach (CellLinkRef linkRef in value)
				{
					if (linkRef == null)
						throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
					linkRef.Parent = this;
				}
				m_cellLinkRefs = value;
			}
		}

		public CellLinkRefListItem[] ListItems
		{
			get { return m_listItems; }
		}

		[ReadOnly(true)]
		public override object Parent
		{
			get { return base.Parent; }
			set
			{
				ICellLinkRefListParent parent = value as ICellLinkRefListParent;
				base.Parent = parent;
				m_listItems = (parent != null) ? parent.ListItems : null;
			}
		}

		[XmlIgnore]
		public CellLinkRef this[int nIndex]
		{
			get { return m_cellLinkRefs[nIndex]; }
			set
			{
				if (value == null)
					throw new PSSDKException(PSSDKExceptionCode.InvalidProperty);
				if (m_cellLinkRefs != null && nIndex >= 0 && nIndex < m_cellLinkRefs.Length)
				{
					m_cellLinkRefs[nIndex].Parent = null;
					m_cellLinkRefs[nIndex] = value;
					m_cellLinkRefs[nIndex].Parent = this;
				}
				else
					throw new PSSDKException(PSSDKExceptionCode.ObjectInit);
			}
		}

		#endregion
	}
}
