/*
 * Keeps a registry of cell links with unique names and keeps it in step with each link's InUse and
 * Linked flags, adding or dropping links as those flags change. Find checks the shared default
 * link before the registry, so the default link's name can never be registered. Removals, renames
 * and swaps are broadcast through PSSDK.
 */
using System;
using CydaRo.SDK.Messages;
using CydaRo.SDK.Objects;

namespace CydaRo.SDK.Links
{
  public sealed class CellLinkManager : ISettableObject
  {
    
    #region Variables
    
    private PSList<ICellLink> m_links = new PSList<ICellLink>(true);
#endregion
    #region Functions

    public CellLinkManager()
    {
    }

    public void Clear()
    {
      m_links.Clear();
    }

    public object Clone(bool bSet, bool bTotal)
    {
      CellLinkManager result = PSReflection.CreateInstance(GetType()) as CellLinkManager;
      result.Copy(this, bSet, bTotal);
      return result;
    }

    /// <summary>
    /// Only a total copy replaces the registry, with a clone of the source's list; with bTotal
    /// false this manager keeps its own links.
    /// </summary>
    public void Copy(object o, bool bSet, bool bTotal)
    {
      CellLinkManager linkManager = o as CellLinkManager;

      if (bTotal)
      {
        m_links = linkManager.m_links.Clone(bSet, true);
      }
    }

    /// <summary>
    /// A link already in the list is ignored; otherwise its name must be non-empty and free, and a
    /// clash with a ReservedCellLink is reported as NameReserved rather than NameNotUnique.
    /// </summary>
    internal void AddLink(ICellLink link)
    {
      if (m_links.IndexOf(link) >= 0)
      {
        return;
      }

      string sName = link.Name;

      if (string.IsNullOrEmpty(sName))
      {
        throw new PSSDKException(PSSDKExceptionCode.InvalidString);
      }

      ICellLink find = Find(sName);

      if (find != null)
      {
        if (find is ReservedCellLink)
        {
          throw new PSSDKException(PSSDKExceptionCode.NameReserved, sName);
        }
        else
        {
          throw new PSSDKException(PSSDKExceptionCode.NameNotUnique, sName);
        }
      }

      m_links.Add(link);
    }

    /// <summary>
    /// Only validates and stores nothing: the link is expected to carry its new name already, so a
    /// match on the link itself is allowed.
    /// </summary>
    internal void ChangeLinkName(ICellLink link, string sNewName)
    {
      if (m_links.IndexOf(link) < 0)
      {
        return;
      }

      if (string.IsNullOrEmpty(sNewName))
      {
        throw new PSSDKException(PSSDKExceptionCode.InvalidString);
      }

      ICellLink find = Find(sNewName);

      if (find != null && find != link)
      {
        throw new PSSDKException(PSSDKExceptionCode.NameNotUnique, sNewName);
      }
    }

    /// <summary>
    /// The default link matches ignoring case, registered links only by exact case; for example,
    /// with "Sum" registered, Find("sum") returns null.
    /// </summary>
    public ICellLink Find(string sName)
    {
      if (!string.IsNullOrEmpty(sName))
      {
        ICellLink link = CellLink.Default;

        if (string.Compare(link.Name, sName, true) == 0)
        {
          return link;
        }

        ICellLink l;
        int nCount = m_links.Count;

        for (int i = 0; i < nCount; i++)
        {
          l = m_links[i];

          if (string.Compare(l.Name, sName, false) == 0)
          {
            return l;
          }
        }
      }
      return null;
    }

    internal void RemoveLink(ICellLink link)
    {
      int i = m_links.IndexOf(link);

      if (i >= 0)
      {
        m_links.RemoveAt(i);
        PSSDK.BroadcastMessage(MessageCode.RemoveCellLink,
                               new ObjectMessageArgs(link));
      }
    }

    /// <summary>
    /// Registers a link that is both in use and linked and drops any other, so the list follows
    /// those two flags.
    /// </summary>
    public void Unlink(ICellLink link)
    {
      if (link.InUse && link.Linked)
      {
        AddLink(link);
      }
      else
      {
        RemoveLink(link);
      }
    }

    /// <summary>
    /// An unregistered link just goes through Unlink and no rename message is sent; a registered
    /// one has its current name checked before the update carries the new and old names.
    /// </summary>
    public void Replace(ICellLink link, string sOldName)
    {
      if (m_links.IndexOf(link) < 0)
      {
        Unlink(link);
        return;
      }

      ChangeLinkName(link, link.Name);
      PSSDK.BroadcastMessage(MessageCode.UpdateCellLink,
                             new ObjectRenamedMessageArgs(link, link.Name, sOldName));
    }

    public void Swap(ICellLink link)
    {
      Unlink(link);
      PSSDK.BroadcastMessage(MessageCode.UpdateCellLink, new ObjectMessageArgs(link));
    }

    /// <summary>
    /// Unlike RemoveLink, this marks every link as not in use and sends no RemoveCellLink message.
    /// </summary>
    public void RemoveAll()
    {
      int nCount = m_links.Count;
      ICellLink link;

      for (int i = (nCount - 1); i >= 0; --i)
      {
        link = m_links[i];
        link.InUse = false;
      }

      m_links.Clear();
    }

    /// <summary>
    /// The swap is broadcast before the flags change; Linked moves to newLink only when oldLink
    /// held it, and a null newLink just unlinks the old one.
    /// </summary>
    public void Swap(ICellLink oldLink, ICellLink newLink)
    {
      if (oldLink == newLink || oldLink == null)
      {
        return;
      }

      PSSDK.BroadcastMessage(MessageCode.SwapCellLink, new SwapObjectMessageArgs(oldLink, newLink));

      if (oldLink.Linked)
      {
        oldLink.Linked = false;

        if (newLink != null)
        {
          newLink.Linked = true;
        }
      }
    }
    #endregion
    #region Properties

    public int Count
    {
      get { return m_links.Count; }
    }

    /// <summary>
    /// Out-of-range indexes yield null instead of throwing.
    /// </summary>
    public ICellLink this[int nLink]
    {
      get
      {
        if (nLink >= 0 && nLink < Count)
        {
          return m_links[nLink];
        }
        return null;
      }
    }
    #endregion
  }
}
