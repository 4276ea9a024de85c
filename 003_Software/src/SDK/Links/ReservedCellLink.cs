/*
 * A cell link with a fixed name that always reports itself as linked and in use. The setters for
 * Name, InUse and Linked discard their values, so only Color can change after construction.
 */
using System;
using System.Drawing;
using CydaRo.SDK.Messages;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Controls;

namespace CydaRo.SDK.Links
{
	[Serializable]
	public sealed class ReservedCellLink : WrappedCellLink
	{
		#region Premade

		#region MemberVariables
		/// <summary>
		/// Set only by the constructor, which stores the passed name as is.
		/// </summary>
		string						m_sName = string.Empty;
		/// <summary>
		/// Starts black, and the Color setter replaces it freely.
		/// </summary>
		private Color m_clr = Color.Black;
		#endregion

		#endregion

		#region Default

		public ReservedCellLink( string sName ) : base( )
		{		
			m_sName = sName;
		}

		#endregion

		#region Properties

		#region Static
		public override Color Color
		{
			get
			{
				return( m_clr );
			}
			set
			{
				m_clr = value;
			}
		}

		public override bool InUse
		{
			// Always In Use
			get
			{
				return( true );
			}
			set
			{
				// Can't turn off
			}
		}

		public override bool Linked
		{
			// Always Linked
			get
			{
				return( true );
			}
			set
			{
				// Can't Unlink
			}
		}

		public override string Name
		{
			get
			{
				return( m_sName );
			}
			set
			{
				// Can't Change
			}
		}

		#endregion

		#endregion
	};
}
