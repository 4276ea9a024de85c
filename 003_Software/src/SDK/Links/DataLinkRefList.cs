/*
 * Keeps one DataLinkRef for each list item that the parent IDataLinkRefListParent supplies, and
 * pushes each ref's link into a data link as the item asks. Setting Parent copies the parent's
 * ListItems into this object. SetArraySize then resizes the refs array to match the item count.
 * Clear and Copy both resize before they touch any element. UpdateLink walks the refs and items
 * side by side. For each item, its LinkResolution picks which setter on the target data link gets
 * the ref's link, at the item's Index.
 */
using System;
using System.ComponentModel;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Controls;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace CydaRo.SDK.Links
{
	/// <summary>
	/// Defines a compound Symbol | SymbolList | Period | Provider link reference  hierarchy.
	/// </summary>
	[Serializable]
	public sealed class DataLinkRefList : ChildObject
	{
		#region MemberVariables

		/// <summary>
		/// Runs parallel to m_listItems: the ref at index i belongs to item i, and UpdateLink
		/// indexes both arrays with the same counter.
		/// </summary>
		DataLinkRef[]				m_dataLinkRefs;
		/// <summary>
		/// Filled from the parent's ListItems each time Parent is set, and null when there is no
		/// parent.
		/// </summary>
		DataLinkRefListItem[]		m_listItems;

		#endregion

		#region Construct

		/// <summary>
		/// Constructor. Does NOT Initialize Object.
		/// </summary>
		public DataLinkRefList (
			)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="parent">Parent of DataLinkRef object</param>
		public DataLinkRefList (
			IDataLinkRefListParent parent) : base( parent )
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="parent">The parent of this Object</param>
		/// <param name="dataLinkRefs">The link references of this object</param>
		public DataLinkRefList (
			IDataLinkRefListParent parent,
			DataLinkRef[] dataLinkRefs )
		{
			// Parent is set before Clear because the Parent setter fills m_listItems, and
			// SetArraySize sizes the refs array from that.
			this.Parent = parent;
			m_dataLinkRefs = dataLinkRefs;
			// If the supplied array's length differs from a non-zero item count, Clear replaces it
			// with fresh refs; otherwise the supplied refs are kept and cleared.
			Clear( );
		}

		#endregion

		#region Methods
		/// <summary>
		/// Rejects a deserialized list that lacks a parent, list items or refs, so the index loops
		/// below can rely on all three.
		/// </summary>
		protected override void _OnDeserialized( StreamingContext context )
		{
			IDataLinkRefListParent parent = this.Parent as IDataLinkRefListParent;
			if ( parent == null || m_listItems == null || m_dataLinkRefs == null )
				throw new PSSDKException( PSSDKExceptionCode.InvalidObject );
		}

		/// <summary>
		/// Example: with 3 items and 2 refs, the array is replaced by 3 new DataLinkRef objects
		/// parented to this, and the old refs are dropped. Equal lengths keep the existing refs.
		/// With no items, or zero items, the array is left as it is.
		/// </summary>
		private void SetArraySize( )
		{
			int nCount = ( m_listItems != null ) ? m_listItems.Length : 0;
			if ( nCount > 0 )
			{
				if ( m_dataLinkRefs == null || m_dataLinkRefs.Length != nCount )
				{
					m_dataLinkRefs = new DataLinkRef[ nCount ];
					for ( int nLoop = 0; nLoop < nCount; nLoop++ )
						m_dataLinkRefs[ nLoop ] = new DataLinkRef( this );
				}
			}
		}

		#endregion

		#region Implicit

		#region IClearable
		/// <summary>
		/// The base is cleared first, then the array is resized, then each ref is cleared in place.
		/// </summary>
		public override void Clear()
		{
			base.Clear();
			SetArraySize( );

			// Clear array elements
			foreach ( DataLinkRef linkRef in m_dataLinkRefs )
				linkRef.Clear( );
		}
		#endregion
		#region ICloneable
		/// <summary>
		/// After the base copy, the refs are resized to this list's own item count, then copied one
		/// by one by index from the source, which must be a DataLinkRefList holding at least Count
		/// refs.
		/// </summary>
		public override void Copy(object o, bool bSet, bool bTotal)
		{
			DataLinkRefList drList = o as DataLinkRefList;
			base.Copy (o, bSet, bTotal);
			SetArraySize( );

			int nCount = this.Count;
			for ( int nLoop = 0; nLoop < nCount; nLoop++ )
				this[ nLoop ].Copy( drList[ nLoop ] );
		}
		#endregion

		#endregion

		#region Properties
		#region Static
		/// <summary>
		/// Counts the refs array, not the list items.
		/// </summary>
		public int Count
		{
			get
			{
				return( m_dataLinkRefs.Length );
			}
		}

        [XmlArray("DataLinkRefs")]
        [XmlArrayItem("DataLinkRef")]
		public DataLinkRef[] DataLinkRefs
		{
			get
			{
				return m_dataLinkRefs;
			}
			set
			{
				// Only a non-empty array with no null entries is accepted. Every element is
				// reparented to this before the array is stored, and its length is not checked
				// against the items.
				if ( value == null || value.Length <= 0 )
					throw new PSSDKException( PSSDKExceptionCode.InvalidObject );
				foreach ( DataLinkRef dlRef in value )
				{
					if ( dlRef == null )
						throw new PSSDKException( PSSDKExceptionCode.InvalidObject );
					dlRef.Parent = this;
				}
				m_dataLinkRefs = value;
			}
		}

		internal DataLinkManager	LinkManager
		{
			get
			{
				// Resolved through the parent on every read, and null when there is no suitable
				// parent.
				IDataLinkRefListParent parent = this.Parent as IDataLinkRefListParent;
				if ( parent != null )
					return parent.DataLinkManager;
				return null;
			}
		}

		public DataLinkRefListItem[] ListItems
		{
			get
			{
				return m_listItems;
			}
		}

		[ReadOnly( true )]
		public override object		Parent
		{
			get
			{
				return base.Parent;
			}
			set
			{
				// A value that is not an IDataLinkRefListParent stores null as the base parent and
				// clears the items.
				IDataLinkRefListParent parent = value as IDataLinkRefListParent;
				base.Parent = parent;
				if ( parent != null )
				{
					m_listItems = parent.ListItems; // Don't worry about defaults vs instance
				}
				else
					m_listItems = null;
			}
		}
		#endregion
		#region Methods

		[XmlIgnore()]
		public DataLinkRef this[ int nIndex ]
		{
			get
			{
				return m_dataLinkRefs[ nIndex ];
			}
			set	
			{
				// A null value throws InvalidProperty, and a missing array or an out-of-range
				// index throws ObjectInit. Otherwise the old ref is detached before the new one is
				// stored and parented to this.
				if ( value == null )
					throw new PSSDKException( PSSDKExceptionCode.InvalidProperty );
				if ( m_dataLinkRefs != null && nIndex >= 0 && nIndex < m_dataLinkRefs.Length )
				{
					m_dataLinkRefs[ nIndex ].Parent = null;
					m_dataLinkRefs[ nIndex ] = value;
					m_dataLinkRefs[ nIndex ].Parent = this;
				}
				else
					throw new PSSDKException( PSSDKExceptionCode.ObjectInit );
			}
		}

		/// <summary>
		/// Compares by reference and stops at the first match.
		/// </summary>
		public bool IsLinkUsed ( IDataLink dataLink )
		{
			foreach ( DataLinkRef linkRef in m_dataLinkRefs )
				if ( linkRef.Link == dataLink )
					return true;
			return false;
		}

		/// <summary>
		/// Only the first ref holding the link is removed; the result is false when none holds it.
		/// </summary>
		public bool RemoveLink ( IDataLink dataLink )
		{
			foreach ( DataLinkRef linkRef in m_dataLinkRefs )
			{
				if ( linkRef.Link == dataLink )
				{
					linkRef.Remove( );
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Only the first ref holding oldLink is switched to newLink.
		/// </summary>
		public bool SwapLink ( IDataLink oldLink, IDataLink newLink )
		{
			foreach ( DataLinkRef linkRef in m_dataLinkRefs )
			{
				if ( linkRef.Link == oldLink )
				{
					linkRef.Link = newLink;
					return true;
				}
			}
			return false;
		}

		public void UpdateLink ( IDataLink dataLink )
		{
			// The items array must be at least as long as the refs array. An unknown
			// LinkResolution throws InvalidType after the earlier items have already been applied.
			for ( int nIndex = 0; nIndex < m_dataLinkRefs.Length; nIndex++ )
			{
				DataLinkRef linkRef = m_dataLinkRefs[ nIndex ];
				DataLinkRefListItem listItem = m_listItems[ nIndex ];
				switch( listItem.LinkResolution )
				{
					case LinkResolution.None:
						break;
						// Set user selected interval
					case LinkResolution.Interval:
						dataLink.SetIntervalLink( listItem.Index, linkRef.Link );
						break;

						// Set established provider
					case LinkResolution.Provider:
						dataLink.SetProviderLink( listItem.Index, linkRef.Link );
						break;

					case LinkResolution.Symbol:
						dataLink.SetSymbolLink( listItem.Index, linkRef.Link );
						break;

					case LinkResolution.SymbolList:
						dataLink.SetSymbolListLink( listItem.Index, linkRef.Link );
						break;

					default:
						throw new PSSDKException( PSSDKExceptionCode.InvalidType );
				}
			}
		}
		#endregion
		#endregion

		#region Explicit Members

		#endregion
	}
}
