/*
 * Lays out a strip of chart nodes side by side (Row), stacked (Column), or as a single node
 * filling the strip. Each child carries relative width and height units; DrawNode turns them into
 * pixel rectangles by dividing the strip's rectangle in proportion. DividerDrag rewrites the units
 * of two neighbours when their shared border is dragged. SetStripType keeps the strip type
 * consistent with the child count, deserialization checks it, and SwitchOrientation flips Row and
 * Column inside an undo step before laying out again.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using CydaRo.SDK;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Undo;
using CydaRo.SDK.Messages;

namespace CydaRo.Client.Charting
{
	/// <summary>ChartStrip
	/// 
	/// Strip layout - contain two or more ChartNodes and size them to fit themselves into this strip
	/// </summary>
	[Serializable]
	public class ChartStrip : ChartPanel, IUndoParent
	{
		/// <summary>
		/// Current layout mode; Clear sets it to Empty.
		/// </summary>
		private ChartStripType m_stripType;
		
		//============================================================
		// Constructors
		//============================================================
		public ChartStrip()
		{
		}

		public ChartStrip(ChartNode parent) : base(parent)
		{
		}

		//============================================================
		// Methods
		//============================================================
		public override MessageResult OnMessage(MessageCode code, MessageArgs m)
		{
			return base.OnMessage (code, m);
		}

		protected override void _OnDeserialized(StreamingContext context)
		{
			// An Empty strip must have no children and any other type needs at least one;
			// otherwise loading fails with a validation error.
			base._OnDeserialized (context);

			switch(m_stripType)
			{
				case ChartStripType.Empty:
					if(ChildCount > 0)
					{
						throw new PSSDKException(PSSDKExceptionCode.ValidationError);
					}
					break;

				default:
					if(ChildCount == 0)
					{
						throw new PSSDKException(PSSDKExceptionCode.ValidationError);
					}
					break;
			}
		}

		public bool IsStripCompatible(ChartStripType newType)
		{
			// A strip can take Column unless it is already Row, and Row unless it is already
			// Column; any other requested type is reported incompatible.
			switch(newType)
			{
				case ChartStripType.Column:
					return m_stripType != ChartStripType.Row;

				case ChartStripType.Row:
					return m_stripType != ChartStripType.Column;

				default:
					return false;
			}
		}

		public ChartStrip Clone(ChartNode newParent)
		{
			// The copy is built with this strip as its constructor argument and gets this strip's
			// ContainerInfo, then the inherited Clone(cs, newParent) does the rest.
			ChartStrip cs = new ChartStrip(this);
			cs.ContainerInfo = ContainerInfo;
			Clone(cs, newParent);

			return cs;
		}

		public void SetStripType(ChartStripType newType)
		{
			// The requested type applies only with two or more children; one child forces Single
			// and none forces Empty, whatever was asked. ChartNeedsFixing is raised in every case.
			int nCount = ChildCount;
			if(nCount > 1)
			{
				m_stripType = newType;
			}
			else if(nCount == 1)
			{
				m_stripType = ChartStripType.Single;
			}
			else
			{
				m_stripType = ChartStripType.Empty;
			}

			ChartNeedsFixing = true;
		}

		public void CreateStripFromTopChild(ChartNode newChild, ChartNode oldChild, ChartStripType newType)
		{
			// Adopts newChild, gives it this strip's container info, hands both nodes to the
			// inherited Clone, then derives the type from the resulting child count.
			newChild.Parent = this;
			newChild.ContainerInfo = ContainerInfo;
			Clone(newChild, oldChild);
			SetStripType(newType);
		}

		public override void Clear()
		{
			base.Clear ();
			m_stripType = ChartStripType.Empty;
		}

		public override void Copy(object o, bool bSet, bool bTotal)
		{
			ChartStrip cs = o as ChartStrip;

			base.Copy (o, bSet, bTotal);
			m_stripType = cs.m_stripType;
		}

		public override void DrawNode(IChartDraw w, Rectangle where) 
		{
			base.DrawNode (w, where) ;
		 
			// Children are drawn only when the strip has a first node.
			ChartNode cn = FirstNode;
			if(cn != null)
			{
				int nChildren = ChildCount;
				List<ChartNode> lChildren = Children;

				switch (m_stripType)
				{	  
					case ChartStripType.Row:
					{
						// The sum of all width units is the denominator for each child's share.
						float fWidth=0f;
						for(int x=0; x<nChildren; x++)
						{
							ChartNode cc = (ChartNode)lChildren[x];
							fWidth += cc.WidthUnits;
						}

						Rectangle bckg = where ;
						int iSpareWidth = (int) bckg.Width ;
						float fAvailWidth = (float) iSpareWidth ;
						float fCalcWidth;
						// each chart must have at least one unit of width, otherwise the the
						// desired layout will not be possible.
						float fNodeWidth ;
						int nLast = nChildren-1;
						int next_div_start = bckg.Left;
						for(int x=0; x<nChildren; x++)
						{
							ChartNode cc = (ChartNode)lChildren[x];
							fNodeWidth = cc.WidthUnits ;
							// Each share is taken of the full strip width, not of what remains,
							// and truncation to int leaves pixels over. Example: width 100 with
							// three children of 1 unit gives 33, 33 and 33, leaving 1 spare pixel.
							fCalcWidth = fNodeWidth * fAvailWidth / fWidth ;
							int x_delta =(int) fCalcWidth ;

							// Caps the share so the running total never passes the strip width.
							if (x_delta > iSpareWidth)
							{
								// on small displays there may not be any spare room for the remaining ChartNodes' divisions
								x_delta = iSpareWidth;
							}
		
							iSpareWidth = iSpareWidth - x_delta;

							// The last child takes every leftover pixel, so in the example it gets
							// 34 and the children tile exactly 100 pixels.
							if(x == nLast)
							{
								// Last chart adjust
								x_delta = x_delta + (int) iSpareWidth;
							}
		
							// Children are placed left to right from the strip's left edge, all
							// sharing the strip's top and height.
							bckg.X = next_div_start;
							bckg.Width = x_delta;
							next_div_start += x_delta;
							cc.DrawNode(w, bckg) ;
						}
						break;
					}

					case ChartStripType.Column:
					{
						float fHeight=0f;
						for(int x=0; x<nChildren; x++)
						{
							ChartNode cc = (ChartNode)lChildren[x];
							fHeight += cc.HeightUnits;
						}

						Rectangle brect = where ;
						int iSpareHeight = (int) brect.Height ;
						float fAvailHeight = (float) iSpareHeight ;
						float fCalcHeight;
						// each chart must have at least one unit of height, otherwise the the
						// desired layout will not be possible.
						float fNodeHeight ;
						int nLast = nChildren-1;
						int next_div_start = brect.Top;
						for(int x=0; x<nChildren; x++)
						{
							ChartNode cc = (ChartNode)lChildren[x];
							fNodeHeight = cc.HeightUnits ;
							// Same proportional split as Row, applied to heights and stacked
							// downward from the top edge.
							fCalcHeight = fNodeHeight * fAvailHeight / (float) fHeight ;
							int x_delta = (int) fCalcHeight ;

							if (x_delta > iSpareHeight)
							{	
								// on small displays there may not be any spare room for the remaining ChartNodes' divisions
								x_delta = iSpareHeight;
							}
	
							iSpareHeight = iSpareHeight - x_delta;
							if(x == nLast)
							{
								// Last chart adjust
								x_delta = x_delta + iSpareHeight;
							}
		
							brect.Y = next_div_start;
							brect.Height = x_delta;
							next_div_start += x_delta;
							cc.DrawNode(w, brect) ;
						}
						break;
					}

					case ChartStripType.Single:
						// A lone node fills the whole strip and its units are reset to 1 by 1.
						cn.WidthUnits = 1;
						cn.HeightUnits = 1;
						cn.DrawNode(w, where);
						break;
 			
					default:
						// Empty and any other type have no drawing path here.
						throw new PSSDKException(PSSDKExceptionCode.NotImplemented);
				}
			}
		}

		public bool DividerDrag(ChartNode src, ChartNode target, ChartSizeType sizeType, Point mousePosition) 
		{
			// a divider is a shared border between 2 nodes
			List<ChartNode> lChildren = Children;

	 		// The pixel bounds of the two nodes map the mouse position back into unit space.
	 		Rectangle rSrc = src.Bounds;
			Rectangle rTarget = target.Bounds;

			float fSrcWidth = src.WidthUnits;
			float fSrcHeight = src.HeightUnits;
			float fDstWidth = target.WidthUnits;
			float fDstHeight = target.HeightUnits;

			// combined size of the two charts
			float fTotalWidth = fSrcWidth + fDstWidth ;
			float fTotalHeight = fSrcHeight + fDstHeight ;
			bool bCalc = false;

			ChartSizeType cT = sizeType;
			switch (cT) 
			{		

 				case ChartSizeType.Bottom: 
				case ChartSizeType.Top:
					// The drag counts only when the pointer lies strictly inside the two nodes'
					// combined span and is not on the current border; otherwise false is returned
					// and no units change.
					if ((mousePosition.Y > rSrc.Top)
							&& (mousePosition.Y < rTarget.Bottom - 1)
							&& (mousePosition.Y != rSrc.Bottom))
						{

						// total height of the two charts
						float fTotalHeightRaw = rSrc.Height + rTarget.Height;
						float fSrcRawHeight = (float) (mousePosition.Y - rSrc.Top) ;

						// The source gets its pixel fraction of the combined unit height. Example:
						// heights 100 and 100, units 1 and 1, mouse 50 below the source top gives
						// 50*2/200 = 0.5 for the source and 1.5 for the target, so the unit total
						// stays 2.
						fSrcHeight = fSrcRawHeight*fTotalHeight/(fTotalHeightRaw) ;
						fDstHeight = fTotalHeight - fSrcHeight ;
						bCalc = true;
					}
					break;

				case ChartSizeType.Left: 
				case ChartSizeType.Right:
					if((mousePosition.X > rSrc.Left)
							&& (mousePosition.X < rTarget.Right - 1)
							&& (mousePosition.X != rSrc.Right))
					{
						// total width of the two charts
						float fTotalWidthRaw = rSrc.Width + rTarget.Width;
						float fSrcRawWidth = (float) (mousePosition.X - rSrc.Left) ;

						// Same mapping horizontally; the sum of the two width units is preserved.
						fSrcWidth = fSrcRawWidth * fTotalWidth / (fTotalWidthRaw) ;
						fDstWidth = fTotalWidth - fSrcWidth ;
						bCalc = true;
					}
					break;

				default:
					throw new PSSDKException(PSSDKExceptionCode.NotImplemented);
			}

			// Both dimensions are written back; the dimension not dragged keeps its original
			// values.
			if (bCalc)
			{
				src.WidthUnits = fSrcWidth ;
				src.HeightUnits = fSrcHeight ;
				target.WidthUnits = fDstWidth ;
				target.HeightUnits = fDstHeight ;
			}

			return bCalc;
	    }

 		/// <summary>
 		/// Only Row and Column strips have an orientation to flip.
 		/// </summary>
 		public bool bCanSwitchOrientation()
 		{
 			return ((m_stripType == ChartStripType.Row) || (m_stripType == ChartStripType.Column)) ;
		}

 		public void SwitchOrientation()
 		{
			bool bFixup = false;
			ObjectUndo ou = null;
			try
			{
				// Undo recording starts before the type changes.
				ou = ObjectUndo.Start(this, this, global::A.IH.sChartSwitchOrientation, false, false);

				if(m_stripType == ChartStripType.Row)
				{
					// Any type other than Row becomes Row.
					m_stripType = ChartStripType.Column ;
				}
				else
				{
					m_stripType = ChartStripType.Row ;
				}

 				bFixup = true;
   			}
			finally
			{
				// Runs even if starting the undo or the switch throws; bFixup is true only when
				// the switch completed, and layout is refreshed in both cases.
				SetUndo(ou, bFixup, true);
				PerformLayout();
			}
 		}

		//============================================================
		// Properties
		//============================================================
		public override string Name
		{
			get
			{
				return global::A.IH.sChartStrip;
			}
		}

		public ChartStripType StripType
		{
			get
			{
				return m_stripType;
			}
			set
			{
				m_stripType = value;
			}
		}
	}
}
