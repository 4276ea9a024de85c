using System;
using CydaRo.SDK.Drawing;
using System.Windows.Forms;
using A;
using CydaRo.Client.Objects;
using CydaRo.SDK.Links;
using CydaRo.SDK.Objects;

namespace CydaRo.Client.CellTables
{
	#region public class CellContainerInfo
	/// <summary>
	/// <para>
	/// Holds a reference to a parent interface to support any cell drawer 
	/// requests for information about its parent.</para>
	/// </summary>
	[Serializable()]
	public class CellContainerInfo
	{
		#region Private Data

		/// <summary>
		/// Base link for the container used, to determine if it's necessary to
		/// re-request values from the platform.
		/// </summary>
		private IDataLink m_baseDataLink;

		/// <summary>
		/// <para>
		/// The one and only <see cref="CellSpacing"/> object.</para>
		/// </summary>
		private CellSpacing m_cellSpacing = new CellSpacing();

		/// <summary>
		/// The parent <see cref="IPluginCellParent"/> reference.
		/// </summary>
		private IPluginCellParent m_parent;

		/// <summary>
		/// Parenting workspace object.
		/// </summary>
		private IWorkspaceObject m_workspace;

		#endregion

		#region Constructor(s)
		/// <summary>
		/// <para>
		/// Initializes a new instance of the <see cref="CellContainerInfo"/> 
		/// class.</para>
		/// </summary>
		public CellContainerInfo()
		{
		}

		/// <summary>
		/// <para>
		/// Initializes a new instance of the <see cref="CellContainerInfo"/> 
		/// class.</para>
		/// </summary>
		/// <param name="parent">
		/// <para>
		/// The parent <see cref="IPluginCellParent"/>.</para>
		/// </param>
		public CellContainerInfo(IPluginCellParent parent)
		{
			// The parent may be null; ForceItemDraw, SetFocusItem and ParentControl then do
			// nothing or return null.
			m_parent = parent;
		}

		#endregion

		#region Public Members

		/// <summary>
		/// <para>
		/// Forces a cell to request a new idea of itself based upon the 
		/// current container's idea of what the cell is.</para>
		/// </summary>
		/// <param name="ci">
		/// <para>
		/// The <see cref="CellItem"/> to completely revalidate.</para>
		/// </param>
		public void ForceItemDraw(CellItem ci)
		{
			// Without a parent the request is dropped silently.
			if (m_parent != null)
				m_parent.ForceItemDraw(ci);
		}

		/// <summary>
		/// Makes the specified <see cref="CellItem"/> the parent's focus item.
		/// </summary>
		/// <param name="ci">The cell item to focus, or <b>null</b>.</param>
		public void SetFocusItem(CellItem ci)
		{
			// Without a parent the focus change is dropped silently.
			if (m_parent != null)
				m_parent.FocusItem = ci;
		}

		/// <summary>
		/// <para>
		/// Invalidates the area for a cell, based on the state of the collection
		/// that is hosting the cellarea.</para>
		/// </summary>
		/// <param name="bGetData">
		/// <para>
		/// Determines if cached cell data should be requested.</para>
		/// </param>
		/// <param name="mult">
		/// <para>
		/// The cell multiplication factor to use for invalidation.</para>
		/// </param>
		public void InvalidateCells(bool bGetData, CellMult mult)
		{
			((IPluginCellParent)m_parent).InvalidateCells(
				bGetData, mult);
		}

        /// <summary>
        /// <para>
        /// Invalidates the area for a cell, based on the state of the 
        /// collection that is hosting the cellarea.</para>
        /// </summary>
        /// <param name="bGetData">
        /// <para>
        /// Determines if cached cell data should be requested.</para>
        /// </param>
        /// <param name="mults">
        /// <para>
        /// The cell multiplication factors to use for 
        /// invalidation.</para>
        /// </param>
        public void InvalidateCells(bool bGetData, CellMultPair mults)
        {
            ((IPluginCellParent)m_parent).InvalidateCells(
                bGetData, mults);
        }

		/// <summary>
		/// <para>
		/// Gets the base <see cref="CydaRo.SDK.Links.IDataLink"/> 
		/// for the current container.</para>
		/// </summary>
		public IDataLink BaseDataLink
		{
			get
			{
				// Per the field's purpose, callers compare this link to decide whether values must
				// be requested again from the platform.
				return m_baseDataLink;
			}
			set
			{
				m_baseDataLink = value;
			}
		}

		/// <summary>
		/// <para>
		/// Gets the one and only <see cref="CellSpacing"/> object for 
		/// the container.</para>
		/// </summary>
		/// <value>
		/// <para>
		/// A <see cref="CellSpacing"/> object.</para>
		/// </value>
		public CellSpacing CellSpacing
		{
			get
			{
				// An attached WorkspaceObject owns the spacing. The local instance is used only
				// when Workspace is null or is some other IWorkspaceObject type.
				WorkspaceObject wo = m_workspace as WorkspaceObject;
				if (wo != null)
					return wo.CellSpacing;

				// Created with the object, so this property never returns null.
				return m_cellSpacing;
			}
		}

		/// <summary>
		/// <para>
		/// Gets or sets the parent <see cref="IPluginCellParent"/> 
		/// object.</para>
		/// </summary>
		/// <value>
		/// <para>
		/// The parent <see cref="IPluginCellParent"/>.</para>
		/// </value>
		public IPluginCellParent Parent
		{
			get
			{
				return m_parent;
			}
			set
			{
				m_parent = value;
			}
		}

		/// <summary>
		/// <para>
		/// Gets the parent <see cref="Control"/> object corresponding to the
		/// parent <see cref="IPluginCellParent"/> object.</para>
		/// </summary>
		/// <value>
		/// <para>
		/// The parent <see cref="Control"/> object reference.</para>
		/// </value>
		public Control ParentControl
		{
			get
			{
				// Null when no parent is set.
				return m_parent != null ? m_parent.Control : null;
			}
		}

		/// <summary>
		/// <para>
		/// Gets or sets the parenting workspace object, which may be the 
		/// same as the <see cref="Parent"/> or <b>null</b>.</para>
		/// </summary>
		public IWorkspaceObject Workspace
		{
			get
			{
				// May be the same object as Parent, or null. It decides which object supplies
				// CellSpacing.
				return m_workspace;
			}
			set
			{
				m_workspace = value;
			}
		}

		#endregion
	}
	#endregion
}
