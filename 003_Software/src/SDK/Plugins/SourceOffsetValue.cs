/*
 * Abstract value plugin that holds a list of source child plugins and a bar offset. Clear makes
 * sure the list exists, resets the offset to 0 and fills default sources by child count. GetUsage
 * adds the children's usage to its own, widened by the offset. GetText puts the children's texts
 * and the offset text into the subclass's TextFormat. Copy clones the child list only on a total
 * copy, and Evaluate is not supported.
 */
using System;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Messages;
using CydaRo.SDK.Objects;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace CydaRo.SDK.Plugins
{
	#region SourceOffsetValue
	[Serializable]
	public abstract class SourceOffsetValue : ValuePlugin, IPluginListParent
	{
		#region Construction

		#region Default
		public SourceOffsetValue( ) :
			base( )
		{
			// ListItems is abstract, so the subclass getter runs here before that subclass's
			// constructor body, and its result is discarded.
			PluginListItem[] items = this.ListItems; // Force Plugin Creation
		}

		#endregion

		#endregion

		#region Members

		#region InterfaceMembers

		#region IPlugin

		#region Functions
		public override bool Evaluate( Evaluation evaluation )
		{
			throw new PSSDKException( PSSDKExceptionCode.NotSupported );
		}

		public override void GetUsage( Usage usage )
		{
			// Sets this plugin's own usage, adds the child usage, then widens the overlap by
			// UsageLength bars; for example, Offset 3 adds 4 bars. It reports one self result and
			// adds one to the total.
			usage.SetUsage( -1, this.UsageStyle, 1, 1, 1 );
			m_pluginList.GetUsage( usage );
			usage.AddOverlapMaxBars( -1, this.UsageLength );
			usage.SelfResults = 1;
			usage.AddTotalResults( 1 );
		}

		#endregion
		#endregion

		#endregion

		#region ImplicitInterfaceMembers

		#region ISourceOffsetValue

		#region Methods

		protected override void _OnDeserialized( StreamingContext context )
		{
			base._OnDeserialized( context );
			// After deserialization the list must exist and its parent must be this plugin.
			if ( m_pluginList == null ||  m_pluginList.Parent != this )
				throw new PSSDKException( PSSDKExceptionCode.InvalidObject );
		}

		#endregion

		#endregion

		#region ISourceOffsetValueParent

		#region Methods

		public virtual void SetDefaultSources( )
		{
			PluginList childPlugins = this.ChildPlugins;
			// The defaults depend only on the child count. Counts 6 to 8 throw NotSupported, and
			// any other count outside 1 to 5 throws InvalidType.
			int nCount = m_pluginList.Count;
			switch( nCount )
			{
				// Default = Close
				case 1:
					m_pluginList.SetPlugin( 0, PluginItems.CloseValue );
					break;
				// Default = open & close
				case 2:
					m_pluginList.SetPlugin( 0, PluginItems.OpenValue );
					m_pluginList.SetPlugin( 1, PluginItems.CloseValue );
					break;
				// Default = close, hi, lo
				case 3:
					m_pluginList.SetPlugin( 0, PluginItems.CloseValue );
					m_pluginList.SetPlugin( 1, PluginItems.HighValue );
					m_pluginList.SetPlugin( 2, PluginItems.LowValue );
					break;
				// Default = open, hi, lo, close
				case 4:
					m_pluginList.SetPlugin( 0, PluginItems.OpenValue );
					m_pluginList.SetPlugin( 1, PluginItems.HighValue );
					m_pluginList.SetPlugin( 2, PluginItems.LowValue );
					m_pluginList.SetPlugin( 3, PluginItems.CloseValue );
					break;
				// Default = open, hi, lo, close, volume
				case 5:
					m_pluginList.SetPlugin( 0, PluginItems.OpenValue );
					m_pluginList.SetPlugin( 1, PluginItems.HighValue );
					m_pluginList.SetPlugin( 2, PluginItems.LowValue );
					m_pluginList.SetPlugin( 3, PluginItems.CloseValue );
					m_pluginList.SetPlugin( 4, PluginItems.VolumeValue );
					break;

				case 6:
				case 7:
				case 8:
					throw new PSSDKException( PSSDKExceptionCode.NotSupported );

				default:
					throw new PSSDKException( PSSDKExceptionCode.InvalidType );
			}
		}

		#endregion

		#region Functions

		#endregion

		#region Properties

		#region StaticVariables

		public PluginList ChildPlugins
		{
			get
			{
				return m_pluginList;
			}
			set
			{
				// Null is rejected, and the assigned list is reparented to this plugin.
				if ( value == null )
					throw new PSSDKException( PSSDKExceptionCode.InvalidObject );
				m_pluginList = value;
				m_pluginList.Parent = this;
			}
		}


		#endregion

		#endregion

		#endregion

		#region IClearable
		public override void Clear()
		{
			// The list is created here when missing because SetDefaultSources reads its Count.
			// Clear therefore throws when the list has a count outside 1 to 5.
			if ( m_pluginList == null )
				m_pluginList = new PluginList( this );
			base.Clear();
			m_nOffset = 0;
			SetDefaultSources();
		}
		#endregion
		#region ICloneable
		public override void Copy(object o, bool bSet, bool bTotal)
		{
			// The source must be a SourceOffsetValue. The offset is copied every time. The child
			// list is deep-cloned only when bTotal is set; otherwise this plugin keeps its own
			// list.
			SourceOffsetValue valOffset = o as SourceOffsetValue;
			base.Copy (o, bSet, bTotal);
			m_nOffset = valOffset.m_nOffset;
			if ( bTotal )
				this.ChildPlugins = valOffset.m_pluginList.Clone( bSet, true ) as PluginList;
		}
		#endregion

		#region Members
		#region Abstract
		public abstract PluginListItem[] ListItems
		{
			get;
		}

		/// <summary>
		/// GetText formats with the child texts as {0} to {n-1} and the offset text as {n}, where n
		/// is the child count.
		/// </summary>
		protected abstract string TextFormat
		{
			get;
		}

		#endregion
		#region Static
		[ XmlIgnore ]
		public Plugin this[ int nIndex ]
		{
			get
			{
				return m_pluginList[ nIndex ];
			}
			set
			{
				m_pluginList[ nIndex ] = value;
			}
		}

		public int Offset
		{
			get
			{
				return( m_nOffset );
			}
			set
			{
				// Accepts 0 to 9999, so the value is never negative and Math.Abs in UsageLength
				// leaves it unchanged.
				if ( value < 0 || value > 9999 )
					throw new PSSDKException( PSSDKExceptionCode.PropertyRange );
				m_nOffset = value;
			}
		}

		public virtual int UsageLength
		{
			get
			{
				return( Math.Abs( Offset ) + 1 );
			}
		}

		public virtual UsageStyle UsageStyle
		{
			get
			{
				return( UsageStyle.None );
			}
		}
		#endregion

		#endregion
		#region MemberVariables

		public const long SourceStyle = 15L;

		int							m_nOffset;
		PluginList					m_pluginList;

		#endregion

        public override Controls.IPluginForm CreateForm()
        {
            return new SourceOffsetValueForm( this );
        }

        public override string GetText(int nLevel, int nTotalLevels, bool bAllowWrap)
        {
			PluginList pluginList = this.ChildPlugins;
            string s = string.Empty;
			// Below the last level, the children are described at the next level; at or past it,
			// the condensed placeholder text is returned.
			if ( nLevel < nTotalLevels )
			{
				int nCount = m_pluginList.Count;
				string s1 = pluginList.GetText( 0, nLevel + 1, nTotalLevels, false );
                string s2 = string.Empty;
                string s3 = string.Empty;
				string s4 = string.Empty;
                string s5 = string.Empty;
                string s6 = string.Empty;
				string s7 = string.Empty;
                string s8 = string.Empty;
				// For counts 1 to 8, child i is fetched only when the count is above i, and the
				// unused strings stay empty.
				if ( nCount != 1 )
				{
					s2 = pluginList.GetText( 1, nLevel + 1, nTotalLevels, false );
					if ( nCount != 2 )
					{
						s3 = pluginList.GetText( 2, nLevel + 1, nTotalLevels, false );
						if ( nCount != 3 )
						{
							s4 = pluginList.GetText( 3, nLevel + 1, nTotalLevels, false );
							if ( nCount != 4 )
							{
								s5 = pluginList.GetText( 4, nLevel + 1, nTotalLevels, false );
								if ( nCount != 5 )
								{
									s6 = pluginList.GetText( 5, nLevel + 1, nTotalLevels, false );
									if ( nCount != 6 )
									{
										s7 = pluginList.GetText( 6, nLevel + 1, nTotalLevels, false );
										if ( nCount != 7 )
										{
											s8 = pluginList.GetText( 7, nLevel + 1, nTotalLevels, false );
										}
									}
								}
							}
						}
					}
				}

				string sFormat = this.TextFormat;
				string sOffset = ValuePlugin.GetOffsetText( m_nOffset ); 
				// Example: with 2 children the call is Format(TextFormat, s1, s2, offsetText). A
				// count above 8 throws InvalidType.
				switch( nCount )
				{
					case 1:
						s = string.Format( sFormat, s1, sOffset );
						break;
					case 2:
						s = string.Format( sFormat, s1, s2, sOffset );
						break;
					case 3:
						s = string.Format( sFormat, s1, s2, s3, sOffset );
						break;
					case 4:
						s = string.Format( sFormat, s1, s2, s3, s4, sOffset );
						break;
					case 5:
						s = string.Format( sFormat, s1, s2, s3, s4, s5, sOffset );
						break;
					case 6:
						s = string.Format( sFormat, s1, s2, s3, s4, s5, s6, sOffset );
						break;
					case 7:
						s = string.Format( sFormat, s1, s2, s3, s4, s5, s6, s7, sOffset );
						break;
					case 8:
						s = string.Format( sFormat, s1, s2, s3, s4, s5, s6, s7, s8, sOffset );
						break;

					default:
						throw new PSSDKException( PSSDKExceptionCode.InvalidType );
				}
			}
			else
                s = PSSDK.Condensed;
			return( s );
        }
		#endregion
		#endregion

	};
	#endregion
}
