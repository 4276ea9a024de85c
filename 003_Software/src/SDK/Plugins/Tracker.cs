using System;
using System.Xml.Serialization;
using CydaRo.SDK.Links;

namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// Keeps the tracked bar and a linked list of tracker items, and hands scrolling and bar
	/// changes to the owner only while the target reports tracking.
	/// </summary>
	public class Tracker
	{
		#region Fields

		private ITrackerTarget mctTarget = null;
		private ITrackerOwner mctOwner = null;
		private IDisplayInfo mdiDisplay;
		private DisplayInfoTrackerItem mtiDisplay;
		private int mintBar = 0;
		private TrackerItem mtiRoot = null;
		private TrackerItem mtiFirst = null;
		private DateTime mtimBar = DateTime.MinValue;
		
		/// <summary>
		/// Indicates that no value cell width has been set.
		/// </summary>
		public const int BadWidth = (-1);
		/// <summary>
		/// Stays BadWidth (-1) until set; UpdateTracking resets it to BadWidth each time it finds
		/// an owner.
		/// </summary>
		private int mintDefaultValueWith = BadWidth;
		
		#endregion
		#region Construction
		
		/// <summary>
		/// Initializes an instance of the Tracker class.
		/// </summary>
		public Tracker() : base()
		{
		}
		
		/// <summary>
		/// Initializes an instance of the Tracker class.
		/// </summary>
		public Tracker(bool bDisplayTracker) : this()
		{
			if(bDisplayTracker)
			{
				// Only with bDisplayTracker does a display item exist; UpdateTracking then always
				// puts it first in the list.
				mtiDisplay = new DisplayInfoTrackerItem();
			}
		}
		
		#endregion
		#region Methods

		/// <summary>
		/// Determines whether the display can be scrolled.
		/// </summary>
		public bool CanScroll(ScrollType scrollType)
		{
			if(IsTracking)
			{
				ITrackerOwner owner = TrackerOwner;
				if(owner != null)
				{
					return owner.CanScroll(scrollType);
				}
			}
			return false;
		}

		/// <summary>
		/// Scrolls the display.
		/// </summary>
		public void DoScroll(ScrollType scrollType)
		{
			if(IsTracking)
			{
				ITrackerOwner owner = TrackerOwner;
				if(owner != null)
				{
					owner.DoScroll(scrollType);
				}
			}
		}

		// Sets the tracked bar and updates the display
		public void SetBar(int nBar, DateTime timBar)
		{
            // Repeated calls with an unchanged bar and time do nothing. The fields still change
            // when there is no owner.
            if (mintBar != nBar || mtimBar != timBar)
            {
                mintBar = nBar;
                mtimBar = timBar;

                ITrackerOwner owner = TrackerOwner;
                if (owner != null)
                {
                    owner.SetBar(nBar, timBar);
                }
            }
		}
		
		#endregion
		#region Properties

		/// <summary>
		/// Gets/sets the default width of a value cell.
		/// </summary>
		public int DefaultValueWidth
		{
			get
			{
				return mintDefaultValueWith;
			}
			set
			{
				mintDefaultValueWith = value;
			}
		}
		
		public IDisplayInfo DisplayInfo
		{
			get
			{
				return mdiDisplay;
			}
			set
			{
				mdiDisplay = value;
			}
		}
		
		/// <summary>
		/// Returns true if tracking is enabled, false otherwise
		/// </summary>
		public bool IsTracking
		{
			get
			{
				return mctTarget != null && mctTarget.IsTracking;
			}
		}
		
		public int Bar
		{
			get
			{
				return mintBar;
			}
		}
		
		public DateTime BarTime
		{
			get
			{
				return mtimBar;
			}
		}
		
		public TrackerItem RootItem
		{
			get
			{
				return mtiRoot;
			}
			set
			{
				mtiRoot = value;
			}
		}

		/// <summary>
		/// Gets/sets the target.
		/// </summary>
		public ITrackerTarget Target
		{
			get
			{
				return mctTarget;
			}
			set
			{
				mctTarget = value;
			}
		}

		public CydaRo.SDK.Plugins.CellPlugin TargetCell
		{
			get
			{
				return mctTarget as CellPlugin;
			}
		}
		
		public TrackerItem TopItem
		{
			get
			{
				return mtiFirst;
			}
			set
			{
				mtiFirst = value;
			}
		}
		
		public ICellLink TrackerCellLink
		{
			get
			{
				if(mctTarget != null)
					return mctTarget.TrackerCellLink;
				return null;
			}
		}
		
		public ITrackerOwner TrackerOwner
		{
			get
			{
				ITrackerOwner owner = null;
				ICellLink link = TrackerCellLink;
				
				if(link != null)
				{
					// The default link resolves to the owner cached by Target_Changed; any other
					// link needs its cell to implement ITrackerOwner, else the result is null.
					if(link == CellLink.Default)
						owner = mctOwner;
					else
						owner = link.Cell as ITrackerOwner;
				}
				
				return owner;
			}
		}
		
		#endregion
		#region Methods
		
		public bool HasItemStyle(TrackerItemStyle style)
		{
			// The walk starts at TopItem, so items before it are not checked.
			for(TrackerItem item = TopItem; item != null; item = item.Next)
			{
				if(item.IsStyle(style))
					return true;
			}
			return false;
		}

		public void RemoveItem(TrackerItem item)
		{
			item.RemoveFromTracker();
			
			if(mctTarget != null)
				mctTarget.UpdateTracker();
		}
		
		public void ShowItemParent(TrackerItem item, bool bShow)
		{
			item.ShowParent = bShow;
			
			if(mctTarget != null)
				mctTarget.UpdateTracker();
		}

		private void Target_Changed()
		{
			CellPlugin cell = TargetCell;
			if(cell != null)
			{
				mctOwner = cell.GetNearestCell(CellPluginStyle.Tracker) as ITrackerOwner; // TrackerOwner
			}
			else
				mctOwner = null;
		}
		
		/// <summary>
		/// Sets up the Tracker for display on the screen.
		/// </summary>
		public void UpdateTracking()
		{
			// Check tracking is enabled first - the user may have turned it off
			bool bTracking = IsTracking;
			ITrackerOwner to = null;
			ITrackerTarget tt = null;
			if(bTracking)
			{
				// Must run before TrackerOwner is read, because the default link returns the
				// cached owner this refreshes.
				Target_Changed();

				to = TrackerOwner;
				tt = Target;
			}

			if(bTracking && to != null && tt != null && mdiDisplay != null)
			{
				bool bCurrent = false;
				TrackerItem last = null;
				TrackerItem root = null;
				TrackerItem itemTop = mtiFirst;
				
				// Special items
				if(mtiDisplay != null)
				{
					// The display item is reused on every rebuild, so its old links are cleared
					// before it becomes root and last.
					mtiDisplay.Next = null;
					mtiDisplay.Previous = null;
					last = mtiDisplay;
					if(root == null)
						root = last;
					if(itemTop == last)
						bCurrent = true;
				}

				// Chart items
				if(tt.LinkTrackerItems(ref last, ref root, itemTop))
					bCurrent = true;
				
				mtiRoot = root;

				// If the old top item is no longer linked, the view falls back to the root.
				if(!bCurrent)
					mtiFirst = root;
			}
			else
			{
				mtiRoot = null;
				mtiFirst = null;
			}
			
			if(to != null) // TrackerOwner
			{
				// The width is reset before the owner receives this tracker, so the owner sees
				// BadWidth.
				mintDefaultValueWith = BadWidth;
					
				to.Tracker = this;
			}
		}

		#endregion
	}
}
