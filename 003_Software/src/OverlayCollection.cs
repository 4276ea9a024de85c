/*
 * Keeps an ordered list of Overlay objects for one pane parent and passes chart operations on to
 * them. Most loops act only on Enabled overlays, and drawing, sizing and hit-testing also skip
 * Hidden ones. CheckObjects or the Parent setter binds the collection to its parent. AllowHidden
 * and HasInstance read that parent, while GetUsage tolerates a missing one. Totals such as usage,
 * size, levels and value counts are built by adding each overlay's result into a caller-supplied
 * or local total. Value updates and scrolling hold the evaluation's lock for the whole pass.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;

using CydaRo.SDK.Analytics;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Links;
using CydaRo.SDK.Messages;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Resources;


namespace CydaRo.SDK.Plugins
{
    #region OverlayCollection
    [Serializable]
    public class OverlayCollection : PSList<Overlay>, IMessageHandler, IObjectParent<Overlay>
    {
        /// <summary>
        /// Set by CheckObjects or the Parent setter. CreateObject and InsertObject hand it on to
        /// the overlays they add.
        /// </summary>
        private IOverlayParent m_parent;

        //--------------------------------------------------------------------
        public OverlayCollection()
        {
        }

        public void AssignDataSourceIndex(int nSources)
        {
            // The apply-to-symbol flag is turned on only when there is more than one data source.
            // Disabled overlays keep their previous flag and index.
            bool bShow = (nSources > 1);

            int nCount = Count;
            Overlay o;
            for (int i = 0; i < nCount; i++)
            {
                o = this[i];
                if (o.Enabled)
                {
                    o.ShowApplyToSymbol = bShow;
                    o.AssignDataSourceIndex(nSources);
                }
            }

        }

        public void BeginDraw(IChartDraw draw)
        {
            // BeginDraw and EndDraw use the same Enabled and not Hidden filter, so each overlay
            // that begins drawing also ends it, as long as those flags do not change between the
            // two calls.
            int nCount = Count;
            Overlay o;
            for (int i = 0; i < nCount; i++)
            {
                o = this[i];
                if (o.Enabled && !o.Hidden)
                    o.BeginDraw(draw);
            }
        }

        /// <summary>
        /// Signals the end of drawing to every enabled, visible overlay.
        /// </summary> 
        public void EndDraw()
        {
            int nCount = Count;
            Overlay o;
            for (int i = 0; i < nCount; i++)
            {
                o = this[i];
                if (o.Enabled && !o.Hidden)
                    o.EndDraw();
            }
        }

        /// <summary>
        /// Get total size used by all overlays
        /// </summary>
        public void GetOverlaySize(IChartDraw draw, OverlaySize totalSize, int nPanePixels)
        {
            int nCount = Count;
            Overlay o;
            // Box-pane overlays are sized against the total height read once on entry, not against
            // the running total.
            int nTotalBarPixels = totalSize.TotalHeight;
            OverlaySize size = new OverlaySize();

            for (int i = 0; i < nCount; i++)
            {
                o = this[i];
                if (o.Enabled && !o.Hidden)
                {
                    if (o.PaneType == ChartPaneType.Box)
                    {
                        // A Box overlay starts from a fixed initial size spanning all bar pixels,
                        // while other overlays start from a size reset against the current total.
                        size.Init(0, 1, 1, nTotalBarPixels);
                    }
                    else
                    {
                        size.Clear(totalSize);
                    }

                    if (o.GetOverlaySize(size, draw))
                    {
                        // The half and stacked value counts are taken over from the overlay's
                        // result rather than summed. They are then zeroed in the temporary size so
                        // that Add does not add them to the total again.
                        totalSize.BottomHalfValues = size.BottomHalfValues;
                        totalSize.TopHalfValues = size.TopHalfValues;
                        totalSize.StackedValues = size.StackedValues;

                        size.BottomHalfValues = 0;
                        size.TopHalfValues = 0;
                        size.StackedValues = 0;
                        totalSize.Add(size);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the combined usage of all enabled overlays.
        /// </summary>
        public void GetOverlayUsage(int nPane, OverlayUsage totalUsage)
        {
            // The total is cleared first, so it reflects only this call. One scratch usage is
            // reused for every overlay.
            totalUsage.Clear();
            int nCount = Count;
            Overlay o;
            OverlayUsage usage = new OverlayUsage();
            for (int i = 0; i < nCount; i++)
            {
                o = this[i];
                if (o.Enabled)
                {
                    usage.Clear();
                    // Pane must be set after Clear because Clear resets it to -1, and
                    // OverlayUsage.GetOverlayUsage uses Pane as an array index.
                    usage.Pane = nPane;
                    o.GetOverlayUsage(usage);
                    totalUsage.Add(usage);
                }
            }
        }

        /// <summary>
        /// Update DataIndex for overlays
        /// </summary>
        /// <param name="usage"></param>
        public void UpdateDataIndex(Usage usage)
        {
            ISymbol defSymbol = usage.DefaultSymbol;
            int nCount = Count;
            Overlay o;
            for (int i = 0; i < nCount; ++i)
            {
                o = this[i];
                if (o.Enabled)
                    o.DataIndex = usage.GetSourceIndex(defSymbol, o.ActiveInterval);
            }
        }

        /// <summary>
        /// Test point against overlays
        /// </summary>
        /// <param name="pt">client coordinates of the point to test against</param>
        public HitTestMatch HitTestOverlays(IChartDraw draw, Point pt, out Overlay newOverlay)
        {
            newOverlay = null;

            int nCount = Count;
            if (nCount <= 0)
                return HitTestMatch.None;

            bool bBackground = false;
            HitTestMatch ht = HitTestMatch.None;
            HitTestMatch htBackground = HitTestMatch.None;
            Overlay o;
            // Overlays are tested from the highest index down, and Background overlays are only
            // noted in this pass. An Exact match returns at once. Each non-exact match overwrites
            // the candidate, so among several near hits the lowest index wins. For example, if
            // overlays 2 and 1 both give a near hit, overlay 1 is chosen.
            for (int i = nCount - 1; i >= 0; --i)
            {
                o = this[i];
                if (o.Enabled && !o.Hidden)
                {
                    if (o.Background)
                    {
                        bBackground = true;
                    }
                    else
                    {
                        ht = o.HitTest(draw, pt);
                        if (ht != HitTestMatch.None)
                        {
                            newOverlay = o;
                            if (ht == HitTestMatch.Exact)
                                return ht;
                            htBackground = ht;
                        }
                    }
                }
            }

            // then check the background overlays
            if (bBackground)
            {
                for (int i = nCount - 1; i >= 0; --i)
                {
                    o = this[i];
                    if (o.Enabled && !o.Hidden && o.Background)
                    {
                        ht = o.HitTest(draw, pt);
                        if (ht != HitTestMatch.None)
                        {
                            if (ht == HitTestMatch.Exact)
                            {
                                newOverlay = o;
                                return ht;
                            }
                            else if (htBackground == HitTestMatch.None)
                            {
                                htBackground = ht;
                                newOverlay = o;
                            }
                        }
                    }
                }
            }

            // Returns the best non-exact match, or None with newOverlay still null.
            return htBackground;
        }

        public bool Evaluate(Evaluation evaluation)
        {
            // Evaluation is not supported on the collection as a whole and always throws.
            throw new PSSDKException(PSSDKExceptionCode.NotSupported);
        }


        public void GetUsage(Usage usage)
        {
            // Without a parent there is no link, and the symbol index is neither changed nor
            // restored.
            IDataLink link = (m_parent != null ? m_parent.SelfDataLink : null);
            Usage minorUsage = new Usage(usage);
            // The link's default symbol index is saved so it can be restored after each overlay
            // has run with index 0.
            int nSymbolIndexSave = (link != null ? link.DefaultSymbolIndex : 0);

            int nCount = Count;
            Overlay overlay;
            int nSymbolIndex;
            for (int i = 0; i < nCount; i++)
            {
                overlay = this[i];
                if (overlay.Enabled)
                {
                    nSymbolIndex = 0;
                    // The index is written only when it differs, which avoids needless assignments
                    // on the link.
                    if (link != null && link.DefaultSymbolIndex != nSymbolIndex)
                        link.DefaultSymbolIndex = nSymbolIndex;

                    // Each overlay fills a separate Usage copied from the caller's. That Usage is
                    // added to the caller's total, then cleared before the next overlay.
                    overlay.GetUsage(minorUsage);
                    usage.Add(minorUsage);
                    minorUsage.Clear();
                }
            }

            if (link != null)
                link.DefaultSymbolIndex = nSymbolIndexSave;
        }

        #region IMessageHandler
        public Type SeriesType
        {
            get { return null; }
        }

        public MessageResult OnMessage(MessageCode code, MessageArgs m)
        {
            // Every overlay is asked in list order, including disabled ones. The first non-null
            // result stops the search, and null means no overlay handled the message.
            MessageResult result = null;
            int nCount = Count;
            Overlay overlay;
            for (int i = 0; i < nCount; i++)
            {
                overlay = this[i];
                result = overlay.OnMessage(code, m);
                if (result != null)
                    return result;
            }
            return null;
        }
        #endregion

        #region IObjectParent<Overlay>
        public void CheckObjects(IOverlayParent parent)
        {
            // m_parent is assigned before validation, so the collection stays bound to the new
            // parent even if an overlay is rejected.
            m_parent = parent;
            ChartPaneType pt = parent.PaneType;
            int nCount = Count;
            Overlay o;
            ChartPaneType ptOverlay;
            for (int i = 0; i < nCount; i++)
            {
                o = this[i];
                if (o == null)
                    throw new PSSDKException(PSSDKExceptionCode.InvalidObject);

                ptOverlay = o.PaneType;
                // Every overlay must have the parent's pane type or Auto. A null overlay or a
                // different type throws InvalidObject, and overlays before it in the list have
                // already been reparented.
                if (ptOverlay != pt)
                {
                    if (ptOverlay == ChartPaneType.Auto)
                        ptOverlay = pt;
                    else
                        throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
                }
                o.Parent = parent;
            }
        }

        public Overlay CreateObject(Overlay nextObject)
        {
            // The parent creates the overlay, and InsertObject places it relative to nextObject
            // and sets its parent.
            Overlay newObject = Parent.CreateOverlay();
            InsertObject(newObject, nextObject);
            return newObject;
        }

        public void ForEachObject(Action<Overlay> action)
        {
            ForEach(action);
        }

        public Overlay GetObject(int nObject)
        {
            // An out-of-range index returns null instead of throwing.
            return (nObject >= 0 && nObject < Count ? this[nObject] : null);
        }

        public int GetObjectIndex(Overlay o)
        {
            return IndexOf(o);
        }

        public void InsertObject(Overlay o, Overlay nextObject)
        {
            IOverlayParent parent = Parent;
            Insert(o, nextObject);
            o.Parent = parent;
        }

        public void MoveObject(Overlay overlay, Overlay nextOverlay)
        {
            // A move is a removal followed by reinsertion, so the overlay's parent is briefly null
            // and is then set again.
            RemoveObject(overlay);
            InsertObject(overlay, nextOverlay);
        }

        public int ObjectCount
        {
            get { return Count; }
        }

        public void RemoveObject(Overlay o)
        {
            Remove(o);
            o.Parent = null;
        }

        public void ReplaceObject(Overlay newOverlay, Overlay oldOverlay)
        {
            // The new overlay is inserted while the old one is still in the list, because the old
            // one is the anchor for the insert. Only then is the old one removed and unparented.
            InsertObject(newOverlay, oldOverlay);
            RemoveObject(oldOverlay);
        }

        public void SetObjectEnabled(Overlay o, bool bEnabled)
        {
            // Only the flag changes. Indices and usage are not recomputed here.
            o.Enabled = bEnabled;
        }
        #endregion

        /// <summary>
        /// Disabled overlays are checked too. The result is true as soon as any overlay uses the
        /// link.
        /// </summary>
        public bool IsDataLinkUsed(IDataLink link)
        {
            int nCount = Count;
            for (int i = 0; i < nCount; i++)
            {
                if (this[i].IsDataLinkUsed(link))
                    return true;
            }

            return false;
        }

        public bool IsObjectUsed(object o, bool bActiveOnly)
        {
            int nCount = Count;
            for (int i = 0; i < nCount; i++)
            {
                if (this[i].IsObjectUsed(o, bActiveOnly))
                    return true;
            }
            return false;
        }

        //-----------------------------
        public bool LinkTrackerItems(ref TrackerItem item, ref TrackerItem rootItem, TrackerItem topItem)
        {
            // Only enabled, active overlays take part. Each can replace item through the ref
            // argument. rootItem is set to the first non-null item only if the caller passed null.
            // The result is true if any resulting item is topItem.
            bool bFoundMaster = false;
            int nCount = Count;
            Overlay overlay;
            for (int i = 0; i < nCount; i++)
            {
                overlay = this[i];
                if (overlay.Enabled && !overlay.NotActive)
                {
                    overlay.LinkTrackerItems(ref item);
                    if (item != null)
                    {
                        if (rootItem == null)
                            rootItem = item;
                        if (topItem == item)
                            bFoundMaster = true;
                    }
                }
            }

            return bFoundMaster;
        }

        //-- Properties -----------------------------------------------------------

        public bool AllowHidden
        {
            // Requires a parent to have been set.
            get { return m_parent.AllowHidden; }
        }

        /// <summary>
        /// Default range for this collection of overlays.
        /// </summary>
        public OverlayRange DefaultRange
        {
            // Returns Default if any enabled, visible overlay has a range type other than None.
            // Otherwise, including for an empty list, it returns VisibleBars.
            get
            {
                int nCount = Count;
                Overlay overlay;

                for (int i = 0; i < nCount; i++)
                {
                    overlay = this[i];
                    if (overlay.Enabled && !overlay.Hidden && overlay.RangeType != OverlayRange.None)
                        return OverlayRange.Default;
                }

                return OverlayRange.VisibleBars;
            }
        }

        public bool HasInstance
        {
            get { return m_parent.HasInstance; }
        }

        public bool IsEnabled
        {
            get
            {
                int nCount = Count;
                Overlay overlay;
                for (int i = 0; i < nCount; i++)
                {
                    overlay = this[i];
                    if (overlay.Enabled)
                        return true;
                }
                return false;
            }
        }

        public bool IsSelected
        {
            get
            {
                return Selected != null;
            }
        }

        public int Levels
        {
            get
            {
                // The result is at least 1, even for an empty list. Otherwise it is the largest
                // Levels of the enabled overlays, so levels of 2 and 3 give 3.
                int nLevel = 1;
                int nNewLevel;
                int nCount = Count;
                Overlay overlay;

                for (int i = 0; i < nCount; i++)
                {
                    overlay = this[i];
                    if (overlay != null && overlay.Enabled)
                    {
                        nNewLevel = overlay.Levels;
                        if (nLevel < nNewLevel)
                            nLevel = nNewLevel;
                    }
                }

                return nLevel;
            }
        }

        [System.ComponentModel.ReadOnly(true)]
        public IOverlayParent Parent
        {
            get { return m_parent; }
            set { m_parent = value; }
        }

        public Overlay Selected
        {
            // Returns the first enabled overlay flagged as selected. A selected but disabled
            // overlay is ignored, and IsSelected relies on the same scan.
            get
            {
                int nCount = Count;
                Overlay overlay;
                for (int i = 0; i < nCount; i++)
                {
                    overlay = this[i];
                    if (overlay.Enabled && overlay.Selected)
                        return overlay;
                }
                return null;
            }
        }

        public bool Sortable
        {
            get
            {
                int nCount = Count;
                Overlay overlay;
                for (int i = 0; i < nCount; i++)
                {
                    overlay = this[i];
                    if (overlay != null && overlay.Enabled && overlay.Sortable)
                        return true;
                }
                return false;
            }
        }


        //-- Methods -----------------------------------------------------------
        public int ValuesCount
        {
            get
            {
                // Sums ValuesCount over enabled overlays only. This matches the overlays that
                // AssignValueIndices numbers.
                int nCount = Count;
                int nValues = 0;
                Overlay overlay;
                for (int i = 0; i < nCount; i++)
                {
                    overlay = this[i];
                    if (overlay.Enabled)
                        nValues += overlay.ValuesCount;
                }

                return nValues;
            }

        }

        /// <summary>
        /// Unlike most members, this updates the instance of every overlay, including disabled
        /// ones.
        /// </summary>
        public void UpdateInstances()
        {
            int nCount = Count;
            Overlay overlay;
            for (int i = 0; i < nCount; i++)
            {
                overlay = this[i];
                overlay.UpdateInstance();
            }
        }

        /// <summary>
        /// Assigns value indices to the enabled overlays, starting at nValueBase.
        /// </summary>
        public void AssignValueIndices(ref int nValueBase)
        {

            // Each enabled overlay advances nValueBase past its own values. Later overlays get the
            // following indices, and the caller receives the next free index.
            int nCount = Count;
            Overlay overlay;
            for (int i = 0; i < nCount; i++)
            {
                overlay = this[i];
                if (overlay.Enabled)
                    overlay.AssignValuesIndex(ref nValueBase);
            }
        }

        public void ScrollValues(IDisplayInfo displayInfo, BarScroll barScroll, int nNewBars)
        {
            // The finally block releases the evaluation lock even if an overlay throws while
            // scrolling.
            Evaluation ev = displayInfo.Evaluation;
            try
            {
                ev.EnterLock();

                int nCount = Count;
                Overlay overlay;
                for (int i = 0; i < nCount; i++)
                {
                    overlay = this[i];
                    if (overlay.Enabled)
                        overlay.ScrollBars(displayInfo, barScroll, nNewBars);
                }
            }
            finally
            {
                ev.ExitLock();
            }

        }
        public void UpdateValues(IDisplayInfo displayInfo, int nChangedBars)
        {
            // Same locking as ScrollValues. Every enabled overlay recomputes the changed bars
            // while the evaluation is locked.
            Evaluation ev = displayInfo.Evaluation;
            try
            {
                ev.EnterLock();

                int nCount = Count;
                Overlay overlay;
                for (int i = 0; i < nCount; i++)
                {
                    overlay = this[i];
                    if (overlay.Enabled)
                        overlay.UpdateBars(displayInfo, nChangedBars);
                }
            }
            finally
            {
                ev.ExitLock();
            }
        }
    }
    #endregion
}
