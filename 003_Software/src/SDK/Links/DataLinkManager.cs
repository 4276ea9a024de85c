using System;
using CydaRo.SDK.Messages;
using CydaRo.SDK.Objects;

namespace CydaRo.SDK.Links
{
	/// <summary>
	/// Keeps the data links of a workspace that are in use and open for linking, by name.
	/// </summary>
	public sealed class DataLinkManager : ISettableObject
	{
		#region Member Variables

		private PSList<IDataLink> m_links = new PSList<IDataLink>(true);

		#endregion

		#region Construction

		public DataLinkManager()
		{
		}

		#endregion

		#region ISettableObject Members

		public void Clear()
		{
			m_links.Clear();
		}

		public object Clone(bool bSet, bool bTotal)
		{
			DataLinkManager result = PSReflection.CreateInstance(GetType()) as DataLinkManager;
			result.Copy(this, bSet, bTotal);
			return result;
		}

		public void Copy(object o, bool bSet, bool bTotal)
		{
			DataLinkManager linkManager = o as DataLinkManager;
			if (bTotal)
				m_links = linkManager.m_links.Clone(bSet, true);
		}

		#endregion

		#region Methods

		// registers the link while it is in use and linked, removes it otherwise
		public void CheckDataLink(IDataLink link)
		{
			if (link.InUse && link.Linked)
				AddLink(link);
			else
				RemoveLink(link);
		}

		// the link was renamed from sOldName
		public void CheckDataLink(IDataLink link, string sOldName)
		{
			if (m_links.IndexOf(link) < 0)
			{
				CheckDataLink(link);
				return;
			}

			string sName = link.Name;
			if (string.IsNullOrEmpty(sName))
				throw new PSSDKException(PSSDKExceptionCode.InvalidString);

			IDataLink find = Find(sName);
			if (find != null && find != link)
				throw new PSSDKException(find is ReservedDataLink ? PSSDKExceptionCode.NameReserved : PSSDKExceptionCode.NameNotUnique, sName);

			PSSDK.BroadcastMessage(MessageCode.UpdateDataLink, new ObjectRenamedMessageArgs(link, sName, sOldName));
		}

		// the link was linked or unlinked
		public void CheckWrapping(IDataLink link)
		{
			CheckDataLink(link);
			PSSDK.BroadcastMessage(MessageCode.UpdateDataLink, new ObjectMessageArgs(link));
		}

		public IDataLink Find(string sName)
		{
			if (!string.IsNullOrEmpty(sName))
			{
				if (string.Compare(DataLink.Default.Name, sName, true) == 0)
					return DataLink.Default;

				if (string.Compare(DataLink.Active.Name, sName, true) == 0)
					return DataLink.Active;

				int nCount = m_links.Count;
				for (int i = 0; i < nCount; i++)
				{
					IDataLink link = m_links[i];
					if (string.Compare(link.Name, sName, false) == 0)
						return link;
				}
			}
			return null;
		}

		public void RemoveAll()
		{
			for (int i = m_links.Count - 1; i >= 0; --i)
				m_links[i].InUse = false;

			m_links.Clear();
		}

		public void Swap(IDataLink oldLink, IDataLink newLink)
		{
			if (oldLink == newLink || oldLink == null)
				return;

			PSSDK.BroadcastMessage(MessageCode.SwapDataLink, new SwapObjectMessageArgs(oldLink, newLink));

			if (oldLink.Linked)
			{
				oldLink.Linked = false;
				if (newLink != null)
					newLink.Linked = true;
			}
		}

		private void AddLink(IDataLink link)
		{
			if (m_links.IndexOf(link) >= 0)
				return;

			string sName = link.Name;
			if (string.IsNullOrEmpty(sName))
				throw new PSSDKException(PSSDKExceptionCode.InvalidString);

			IDataLink find = Find(sName);
			if (find != null)
				throw new PSSDKException(find is ReservedDataLink ? PSSDKExceptionCode.NameReserved : PSSDKExceptionCode.NameNotUnique, sName);

			m_links.Add(link);
		}

		private void RemoveLink(IDataLink link)
		{
			int i = m_links.IndexOf(link);
			if (i >= 0)
			{
				m_links.RemoveAt(i);
				PSSDK.BroadcastMessage(MessageCode.RemoveDataLink, new ObjectMessageArgs(link));
			}
		}

		#endregion

		#region Properties

		public int Count
		{
			get { return m_links.Count; }
		}

		public IDataLink this[int nLink]
		{
			get
			{
				if (nLink >= 0 && nLink < Count)
					return m_links[nLink];
				return null;
			}
		}

		#endregion
	}
}
