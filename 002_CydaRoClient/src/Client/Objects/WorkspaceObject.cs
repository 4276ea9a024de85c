/*
 * Models a workspace: a named object that owns an ordered list of window objects, a two-slot
 * reference list (slot 0 a provider, slot 1 a symbol list), a data link owner carrying the
 * workspace's provider, symbol list, symbol and interval, and display settings such as link and
 * market-session colours. Init is the hub that rebuilds state. It sets the data link to one item
 * of each kind, pushes the reference list, symbol and interval into it, and asks every window to
 * update its link. When the workspace is active, it also recolours the active and default links
 * and broadcasts UpdateDataLink. Deserialization, Copy with bSet, object-change messages,
 * DataSource changes and Active toggles all lead into Init. Clear or deserialization must have
 * created the reference list and window list first, because many members index them directly.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using CydaRo.SDK;
using CydaRo.Base;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Messages;
using CydaRo.SDK.Links;
using CydaRo.Client.CellTables;

namespace CydaRo.Client.Objects
{
    /// <summary>
    /// Acts as parent both for its windows and for its reference list. It answers messages by
    /// handing out its data link, by reporting whether it uses an object, and by re-running Init
    /// when a related object changes.
    /// </summary>
    [Serializable]
    public sealed class WorkspaceObject : NamedObject, IDataLinkOwnerParent, ILinkOwnerParent, IObjectRefListParent, IWorkspaceObject, IObjectParent<IWindowObject>
    {
        // Prototype values            
        private const WorkspaceStyle c_styleDefault = WorkspaceStyle.None;
        /// <summary>
        /// Used by Clear and whenever SymbolText is set to null or empty; the symbol object itself
        /// is resolved later by the Symbol getter.
        /// </summary>
        private const string c_sSymbolDefaultText = "AXP";
        /// <summary>
        /// Init gives every kind of item a count of 1, so the single slot of each kind sits at this
        /// index, which is also made the default.
        /// </summary>
        private const int c_nDefaultObjectIndex = 0;
        private const int c_nExprLevelsDefault = 2;
        private const int c_nMaxUndoStepsDefault = 32;
        
        /// <summary>
        /// Defines the reference slots in order: slot 0 holds a provider and slot 1 a symbol list.
        /// DataSource reads slot 0, while DefaultMarket and the SetActive message use slot 1. The
        /// ObjectRefList setter rejects any list whose count differs from this array's length.
        /// </summary>
        private static readonly ObjectRefListItem[] c_objectRefListItems =
        {
            new ObjectRefListItem(ObjectType.Provider, new TypeStyles((long)DataProviderStyle.Active, 0, (long)DataProviderStyle.Active),
                LinkResolution.Provider),
            new ObjectRefListItem(ObjectType.SymbolList, TypeStyles.Full, LinkResolution.SymbolList)
        };

        private Color m_clrActive;
        private Color m_clrDefault;
        private Color m_clrMarketAfterSession;
        private Color m_clrMarketBeforeSession;
        private Color m_clrMarketClosedSession;
        private Color m_clrMarketRegularSession;
        /// <summary>
        /// Link owner whose Parent must be this workspace; deserialization throws otherwise, and
        /// Init writes counts, defaults, symbol and interval into it.
        /// </summary>
        private DataLinkOwner m_dataLink;
        private Interval m_interval;
        private int m_nExprLevels;
        private int m_nMaxUndoSteps;        
        private ObjectRefList m_objectRefList;
        /// <summary>
        /// Resolved symbol; while it is null, the Symbol getter looks it up from m_sSymbolText
        /// through the data link and caches the result here.
        /// </summary>
        private ISymbol m_symbol;
        private string m_sSymbolText;
        /// <summary>
        /// Bit flags; the Active bit is runtime state that the WorkspaceStyle property hides on
        /// read and clears on write.
        /// </summary>
        private WorkspaceStyle m_style;       
        /// <summary>
        /// Windows in display order; each entry is expected to be a WindowObject whose Parent is
        /// this workspace while it stays in the list.
        /// </summary>
        private PSList<IWindowObject> m_windows;

        // Other properties
        private CellLinkManager m_cellLinkManager = new CellLinkManager();
        private CellSpacing m_cellSpacing = new CellSpacing();
        private DataLinkManager m_dataLinkManager = new DataLinkManager();

        #region Public Methods
        //============================================================
        // WorkspaceObject
        //============================================================
        public WorkspaceObject()
        {
            // Creates the link owner first; the SelfDataLink setter makes this workspace its
            // Parent, which _OnDeserialized later checks.
            SelfDataLink = new DataLinkOwner(this);
        }
#endregion

        #region Properties
        public CellLinkManager CellLinkManager
        {
            get { return m_cellLinkManager; }
        }

        public DataLinkManager DataLinkManager
        {
            get { return m_dataLinkManager; }
        }

        #endregion

        #region Interface Implementations

        #region IDataLinkOwnerParent

        // --> None

        #endregion

        #region ILinkOwnerParent Members
        public String OwnerName
        {
            // The owner name reported to links is the type name, not the workspace's own name.
            get { return ObjectTypeName; }
        }

        #endregion

        #region IMessageHandler Members
        //==================================================================
        public override MessageResult OnMessage(MessageCode code, MessageArgs m)
        {
            // Stays null for codes not handled here and for IsObjectUsed queries that find no use,
            // so the caller gets no result in those cases.
            MessageResult result = null;
            switch (code)
            {
                case MessageCode.GetDataLink:                   
                        // Hands out the workspace's own link owner so callers can attach to its
                        // provider, symbol list, symbol and interval.
                        result = new DataLinkMessageResult(SelfDataLink);
                    break;

                case MessageCode.IsObjectUsed:
                {
                    IsObjectUsedMessageArgs args = m as IsObjectUsedMessageArgs;
                    INamedObject o = args.Object as INamedObject;
                    // The workspace counts as using itself whatever its state. Otherwise it defers
                    // to IsObjectUsed, which honours ActiveOnly, so an inactive workspace reports
                    // no use when only active users are asked for.
                    if (object.ReferenceEquals(o, this) ||
                        IsObjectUsed(o, args.ActiveOnly))
                    {
                        result = PSSDK.TrueResult;
                    }
                    break;
                }

                case MessageCode.ObjectChanged:
                {
                    ObjectChangedMessageArgs args = m as ObjectChangedMessageArgs;
                    INamedObject o = args.Object as INamedObject;
                    if (o != null)
                    {
                        // A change to this workspace, or to anything it references even while
                        // inactive, rebuilds its links through Init so provider, symbol and
                        // interval stay current.
                        if (object.ReferenceEquals(o, this) ||
                            IsObjectUsed(o, false))
                        {
                            Init();
                        }
                    }

                    break;
                }

                case MessageCode.ObjectRenamed:
                {
                    ObjectRenamedMessageArgs args = m as ObjectRenamedMessageArgs;
                    INamedObject o = args.Object as INamedObject;
                    // Renaming this workspace needs no update here. Renames of other objects are
                    // passed on with the old name so stored references keep matching.
                    if (o != null && o != this &&
                        m_objectRefList != null)
                    {
                        m_objectRefList.UpdateObjectName(o, args.OldName);
                    }
                    break;
                }

                case MessageCode.SetActive:
                {
                    // On activation, slot 1 of the reference list (the symbol list) is pushed into
                    // the data link again.
                    if (Active)
                    {
                        m_objectRefList.UpdateObject(1, m_dataLink);
                    }
                    break;
                }
            }

            return result;
        }
        #endregion

        #region INamedObject Members

        protected override void _OnDeserialized(StreamingContext c)
        {
            base._OnDeserialized(c);
            // Rejects a stream that has neither a resolved symbol nor symbol text, that lacks the
            // spacing or the windows, or whose link owner or reference list is not parented to
            // this workspace. Only after these checks can Init dereference them.
            if ((m_symbol == null && String.IsNullOrEmpty(m_sSymbolText)) ||
                (m_cellSpacing == null) ||
                (m_dataLink == null || m_dataLink.Parent != this) ||
                (m_objectRefList == null || m_objectRefList.Parent != this) ||
                m_windows == null)
            {                
                throw new PSSDKException(PSSDKExceptionCode.InvalidParameter);
            }

            Init();
        }

        protected override bool PerformDisposeOperation()
        {
            // State is released only when the base dispose reports success. Setting Active false
            // first runs SetActive(false) and Init while m_dataLink is still set, so this order
            // must be kept.
            bool bResult = base.PerformDisposeOperation();
            if (bResult)
            {
                Active = false;
                m_dataLink = null;
                m_cellLinkManager = null;
                m_dataLinkManager = null;
            }

            return bResult;
        }

        #endregion

        #region IObjectParent Members
        //==========================================================
        public IWindowObject CreateObject(IWindowObject nextObject)
        {
            // Asks the library for a fresh window object, with null passed for its other
            // arguments, and inserts it before nextObject.
            IWindowObject newObject = PSSDK.ObjectLibrary.CreateObject(null, ObjectType.Window, null) as IWindowObject;
            InsertObject(newObject, nextObject);
            return newObject;
        }
        //==========================================================

        public void ForEachObject(Action<IWindowObject> action)
        {
            // The count is captured before the loop. An exception thrown by the action for one
            // window is shown through ShowError and does not stop the remaining windows.
            for (int i = 0, n = m_windows.Count; i < n; i++)
            {
                try
                {
                    IWindowObject o = m_windows[i];
                    action(o);
                }
                catch (Exception le)
                {
                    PSSDK.ShowError(le);
                }
            }
        }

        public IWindowObject GetObject(int nObject)
        {
            // Indexes the list directly, so nObject must lie between 0 and ObjectCount minus 1.
            return m_windows[nObject];
        }

        public int GetObjectIndex(IWindowObject o)
        {
            return m_windows.IndexOf(o);
        }

        //===========================================================
        public void InsertObject(IWindowObject o, IWindowObject nextObject)
        {
            WindowObject w = o as WindowObject;
            WindowObject next = nextObject as WindowObject;
            // The position is given by the window that should follow, not by an index. The cast
            // result is dereferenced to set Parent, so a WindowObject is required.
            m_windows.Insert(w, next);
            // Parent is set after insertion, making this workspace the window's owner for as long
            // as it stays in the list.
            w.Parent = this;
        }

        public void MoveObject(IWindowObject o, IWindowObject oNext)
        {
            // Removing first lets a window be moved relative to any other window; RemoveObject
            // clears Parent and InsertObject sets it again.
            RemoveObject(o);
            InsertObject(o, oNext);
        }

        public int ObjectCount
        {
            get
            {
                return m_windows.Count;
            }
        }

        public void RemoveObject(IWindowObject o)
        {
            WindowObject w = o as WindowObject;
            // Windows not in the list are ignored, so a second removal, or the removal of a window
            // owned elsewhere, leaves its Parent untouched.
            if (w != null && m_windows.Contains(w))
            {
                m_windows.Remove(w);
                w.Parent = null;
            }
        }

        public void ReplaceObject(IWindowObject oNew, IWindowObject oOld)
        {             
            // Inserts the new window just before the old one and then removes the old one, so the
            // new window takes over its position and the old window's Parent is cleared.
            InsertObject(oNew, oOld);
            RemoveObject(oOld);
        }

        #endregion

        #region IObjectRefListParent Members

        //==========================================================
        public void SetObjectEnabled(IWindowObject o, bool bEnabled)
        {}

        //==========================================================
        public ObjectRefListItem[] ListItems
        {
            get { return c_objectRefListItems; }
        }

        //==========================================================
        public ObjectRefList ObjectRefList
        {
            get { return m_objectRefList; }
            set
            {
                // The list must have exactly one entry per item in c_objectRefListItems (two),
                // because slots 0 and 1 are read by index elsewhere.
                if (value == null || value.Count != c_objectRefListItems.Length)
                {
                    throw new PSSDKException(PSSDKExceptionCode.InvalidParameter);
                }

                m_objectRefList = value;
                // Adopting the list makes this workspace its Parent, which deserialization
                // requires.
                m_objectRefList.Parent = this;
            }
        }


        #endregion

        #region ISettableObject Members
        //=================================================
        public override void Clear()
        {
            // Some elements needed by base Clear function
            if (m_objectRefList == null)
            {
                // Going through the setters rather than the fields validates the list count and
                // gives the new reference list this workspace as Parent.
                ObjectRefList = new ObjectRefList(this);
            }

            if (m_windows == null)
            {
                // With an empty list, the Windows setter only checks for null and stores it.
                Windows = new PSList<IWindowObject>();
            }
            
            base.Clear();
            //
            // Clear all data
            //
            m_clrActive = Color.Blue;
            m_clrMarketAfterSession = Color.DarkBlue;
            m_clrMarketBeforeSession = Color.Cyan;
            m_clrMarketClosedSession = Color.White;
            m_clrDefault = Color.Black;
            m_clrMarketRegularSession = Color.Blue;
            m_interval = new Interval(IntervalUnits.Minutes, 1);
            m_nExprLevels = 2;
            m_nMaxUndoSteps = 32;
            m_sSymbolText = c_sSymbolDefaultText;
            m_style = c_styleDefault;
            // Dropping the resolved symbol while resetting the text means the next Symbol read
            // looks up the default ticker text again.
            m_symbol = null;

            m_cellLinkManager.Clear();
            m_cellSpacing.Clear();
            m_dataLinkManager.Clear();

            m_objectRefList.Clear();                       
            // Walks backwards so each removal does not shift the windows still to be visited; each
            // removed window has its Parent cleared, as RemoveObject does.
            for (int i = m_windows.Count - 1; i >= 0; i--)
            {
                WindowObject w = m_windows[i] as WindowObject;
                m_windows.Remove(w);
                w.Parent = null;
            }
            m_windows.SetCapacity(0);
        }
        //=================================================
        public override void Copy(object o, bool bSet, bool bTotal)
        {
            // The fields below are read straight from w, so o is expected to be a WorkspaceObject.
            WorkspaceObject w = o as WorkspaceObject;            
            base.Copy(o, bSet, bTotal);

            //
            // Copy all data
            //
            m_clrActive = w.m_clrActive;
            m_clrMarketAfterSession = w.m_clrMarketAfterSession;
            m_clrMarketBeforeSession = w.m_clrMarketBeforeSession;
            m_clrMarketClosedSession = w.m_clrMarketClosedSession;
            m_clrDefault = w.m_clrDefault;
            m_clrMarketRegularSession = w.m_clrMarketRegularSession;
            m_interval = w.m_interval;
            m_nExprLevels = w.m_nExprLevels;
            m_nMaxUndoSteps = w.m_nMaxUndoSteps;
            m_sSymbolText = w.m_sSymbolText;
            m_style = w.m_style;
            m_symbol = w.m_symbol;

            // Cell spacing is copied into the existing instance every time. The link managers,
            // reference list and windows are replaced by clones only when bTotal is set, so a
            // partial copy keeps this workspace's own windows and links.
            m_cellSpacing.Copy(w.m_cellSpacing, bSet, true);
            if (bTotal)
            {                
                m_cellLinkManager = w.m_cellLinkManager.Clone(bSet, true) as CellLinkManager;
                m_dataLinkManager = w.m_dataLinkManager.Clone(bSet, true) as DataLinkManager;
                // Assigning the clones through the ObjectRefList and Windows setters reparents
                // them to this workspace and gives each window this workspace's library.
                ObjectRefList = w.m_objectRefList.Clone(bSet, true) as ObjectRefList;
                Windows = w.m_windows.Clone(bSet, true);
            }

            // When bSet is true, Init rebuilds the links from the copied provider, symbol and
            // interval.
            if (bSet)
            {
                Init();
            }
        }

        #endregion

        #region Public Methods

        //================================================
        public IWindowObject CreateWindow(IWindowObject template, IWindowObject nextWindow)
        {
            // The new window is a full clone of the template; the template stays where it is and
            // the copy is inserted before nextWindow.
            WindowObject newWindow = template.Clone(true, true) as WindowObject;            
            InsertObject(newWindow, nextWindow);
            return newWindow;
        }

        public IMarketObject DefaultMarket
        {
            get
            {
                // Reads slot 1 of the reference list; if that slot does not hold a symbol list,
                // the result is null.
                ISymbolListObject l = m_objectRefList.GetObject(1, false) as ISymbolListObject;
                if (l != null)
                {
                    return l.DefaultMarket;
                }

                return null;
            }
        }

        //=============================================
        public void ClearLinks()
        {            
            // The null checks let this run after PerformDisposeOperation has nulled the managers.
            if (m_cellLinkManager != null)
            {
                m_cellLinkManager.RemoveAll();
            }

            if (m_dataLinkManager != null)
            {
                m_dataLinkManager.RemoveAll();
            }
        }

        //=============================================
        public void SetActive(bool bActive)
        {
            if (m_dataLink != null)
            {
                m_dataLink.InUse = bActive;
            }

            if (m_windows != null)
            {
                bool bInit = false;
                for (int i = 0, n = m_windows.Count; i < n; i++)
                {
                    WindowObject window = m_windows[i] as WindowObject;
                    window.SetActive(bActive);
                    // When activating, any window whose link does not already have the workspace
                    // link as its base triggers a single Init afterwards, and Init updates every
                    // window's link. For example, with three windows of which one is linked
                    // elsewhere, all three are activated and Init runs once.
                    if (bActive && !object.ReferenceEquals(
                            window.SelfDataLink.BaseLink, m_dataLink))
                    {
                        bInit = true;
                    }
                }

                if (bInit)
                {
                    Init();
                }
            }            
        }

        // Initialize Workspace's links
        private void Init()
        {
            // Each kind of item gets exactly one slot, at index 0, and that slot is also the
            // default.
            m_dataLink.IntervalCount = 1;
            m_dataLink.ProviderCount = 1;
            m_dataLink.SymbolCount = 1;
            m_dataLink.SymbolListCount = 1;

            m_dataLink.DefaultIntervalIndex = c_nDefaultObjectIndex;
            m_dataLink.DefaultProviderIndex = c_nDefaultObjectIndex;
            m_dataLink.DefaultSymbolIndex = c_nDefaultObjectIndex;
            m_dataLink.DefaultSymbolListIndex = c_nDefaultObjectIndex;

            // The reference list supplies the provider and symbol list; it can be missing before
            // Clear or deserialization creates it.
            if (m_objectRefList != null)
            {
                m_objectRefList.UpdateLink(m_dataLink);
            }
            
            // Reading Symbol here can resolve the symbol text through the data link configured
            // just above, so this step follows UpdateLink.
            m_dataLink.SetSymbol(c_nDefaultObjectIndex, Symbol);
            m_dataLink.SetInterval(c_nDefaultObjectIndex, m_interval);

            // Update window links to workspace's links
            if (m_windows != null)
            {
                // Windows are updated only after the workspace link is complete, so they pick up
                // its new state.
                for (int i = 0, n = m_windows.Count; i < n; i++)
                {
                    WindowObject window = m_windows[i] as WindowObject;
                    window.UpdateLink();
                }
            }

            // Update DataLink colors
            if (Active)
            {
                // Only an active workspace recolours the shared Active and Default links and
                // broadcasts UpdateDataLink with its own link owner; an inactive workspace changes
                // nothing outside itself.
                IDataLink linkActive = DataLink.Active;
                linkActive.Color = m_clrActive;

                IDataLink linkDefault = DataLink.Default;
                linkDefault.Color = m_clrDefault;

                PSSDK.BroadcastMessage(MessageCode.UpdateDataLink, new ObjectMessageArgs(m_dataLink));
            }
        }

        #endregion

        //============================================
        public override bool IsObjectUsed(object o, bool bActiveOnly)
        {
            // With bActiveOnly set, an inactive workspace reports no use at all before any
            // reference or window is checked.
            if (bActiveOnly && !this.Active)
            {
                return false;
            }

            // OwnerReferenceList
            if (m_objectRefList != null && m_objectRefList.IsObjectUsed(o, bActiveOnly))
            {
                return true;
            }

            // Workspace Windows
            if (m_windows != null)
            {
                for (int i = 0, n = m_windows.Count; i < n; i++)
                {
                    WindowObject w = m_windows[i] as WindowObject;
                    // A window counts as a use both when it is the object itself and when it uses
                    // the object in turn.
                    if (object.ReferenceEquals(o, w) ||
                        w.IsObjectUsed(o, bActiveOnly))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        #endregion

        #region Read/Write Attributes

        [XmlIgnore]
        public Color CellSelectionColor
        {
            // The cell-spacing and selection properties are XmlIgnore views onto m_cellSpacing,
            // which is serialized as a whole through CellSpacing.
            get { return m_cellSpacing.SelectionColor; }
            set { m_cellSpacing.SelectionColor = value; }
        }

        //=============================================
        public CellSpacing CellSpacing
        {
            get { return m_cellSpacing; }
            set
            {
                // Null is rejected because the wrapper properties and Clear dereference
                // m_cellSpacing directly.
                if (value == null)
                {
                    throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
                }
                m_cellSpacing = value;
            }
        }

        [XmlIgnore]
        public int CellSpacingSize
        {
            get { return m_cellSpacing.Spacing; }
            set { m_cellSpacing.Spacing = value;}
        }

        [XmlIgnore]
        public bool ShowCellLinks
        {
            get { return m_cellSpacing.ShowLinks; }
            set { m_cellSpacing.ShowLinks = value; }
        }

        [XmlIgnore]
        public bool ShowCellSelection
        {
            get { return m_cellSpacing.ShowSelection; }
            set { m_cellSpacing.ShowSelection = value; }
        }

        [XmlIgnore]
        public bool Use3DCellSpacing
        {
            get { return m_cellSpacing.Use3D; }
            set { m_cellSpacing.Use3D = value; }
        }

        //=================================================
       [DefaultValue(typeof(Color), "Blue")]
        public Color ActiveLinkColor
        {
            // The DefaultValue attributes on these colours match the values Clear assigns.
            get { return m_clrActive; }
            set { m_clrActive = value; }
        }

        //=================================================
        [DefaultValue(typeof(Color), "Black")]
        public Color DefaultLinkColor
        {
            get { return m_clrDefault; }
            set { m_clrDefault = value; }
        }

        //=================================================
        [DefaultValue(typeof(Color), "DarkBlue")]
        public Color MarketAfterSessionColor
        {
            get { return m_clrMarketAfterSession; }
            set { m_clrMarketAfterSession = value; }
        }

        //========================================================        
        [DefaultValue(typeof(Color), "Cyan")]
        public Color MarketBeforeSessionColor
        {
            get { return m_clrMarketBeforeSession; }
            set { m_clrMarketBeforeSession = value; }
        }

        //================================================
        [DefaultValue(typeof(Color), "White")]
        public Color MarketClosedSessionColor
        {
            get { return m_clrMarketClosedSession; }
            set { m_clrMarketClosedSession = value; }
        }

        //==================================================
        [DefaultValue(typeof(Color), "Blue")]
        public Color MarketRegularSessionColor
        {
            get { return m_clrMarketRegularSession; }
            set { m_clrMarketRegularSession = value; }
        }

        //==================================================
        public override string DefaultName
        {
            get { return global::A.IH.sWorkspace; }
        }

        //===================================================
        // [] DataSource
        //===================================================
        [XmlIgnore]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IProviderObject DataSource
        {
            // The provider lives in reference slot 0; anything other than a provider there reads
            // as null.
            get { return m_objectRefList.GetObject(0, false) as IProviderObject; }
            
            set
            {
                ObjectRef oRef = m_objectRefList[0];
                // Init runs only when the slot really changes, because it rebuilds every window
                // link and can broadcast.
                if (oRef.Object != value)
                {
                    oRef.Object = value;
                    Init();
                }
            }
        }

        //==================================================
        [DefaultValue(c_nExprLevelsDefault)]
        public int ExprLevels
        {
            get { return m_nExprLevels; }
            set { m_nExprLevels = value; }
        }

        //===================================================
        public bool InLibrary
        {
            get
            {
                // True only when the parent is a NamedGroup; an object with any other parent, or
                // none, is not in the library.
                return (this.Parent as NamedGroup != null);
            }
        }

        //=====================================================
        
        public Interval Interval
        {
            get { return m_interval; }
            // Setting the interval does not run Init, so the new value reaches the data link on
            // the next Init.
            set { m_interval = value;}
        }

        //===================================================
        [XmlIgnore]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override global::A.ObjectLibrary Library
        {
            get { return base.Library; }
            set
            {
                // Each window gets the same library, matching what the Windows setter does when it
                // adopts windows.
                base.Library = value;
                if (m_windows != null)
                {
                    for (int i = 0, n = m_windows.Count; i < n; i++)
                    {
                        WindowObject w = m_windows[i] as WindowObject;
                        w.Library = value;
                    }
                }
            }
        }

        //===================================================
        [DefaultValue(c_nMaxUndoStepsDefault)]
        public int MaxUndoSteps
        {
            get { return m_nMaxUndoSteps; }
            set { m_nMaxUndoSteps = value; }
        }

        //===================================================
        public override ObjectType ObjectType
        {
            get { return ObjectType.Workspace; }
        }        
        
        //==================================================
        public override string ObjectTypeName
        {
            get { return global::A.IH.sWorkspace; }
        }

        //====================================================
        [ReadOnly(true)]
        public override object Parent
        {
            get { return base.Parent; }
            set
            {
                // The base setter is called only on a real change.
                if (base.Parent != value)
                {
                    base.Parent = value;
                }
            }
        }

        //===================================================
        [DefaultValue((String)null)]
        public DataLinkOwner SelfDataLink
        {
            get
            {
                return m_dataLink;
            }
            set
            {
                DataLinkOwner ownerLink = value;
                // Refuses a null owner or one that is already Linked, then adopts it by making
                // this workspace its Parent.
                if (ownerLink == null || ownerLink.Linked)
                {
                    throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
                }
                m_dataLink = ownerLink;
                m_dataLink.Parent = this;
            }
        }

        //==================================================
        //     Symbol
        //==================================================

        [XmlIgnore]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ISymbol Symbol
        {
            get
            {
                // The lookup is lazy and cached. A failed lookup leaves m_symbol null, so it is
                // tried again on the next read.
                if (m_symbol == null && !String.IsNullOrEmpty(m_sSymbolText))
                {
                    m_symbol = m_dataLink.FindSymbol(m_sSymbolText) as ISymbol;
                }

                return m_symbol;
            }
            set
            {
                m_symbol = value;
            }
        }

        //===================================================
        [DefaultValue(c_sSymbolDefaultText)]
        public String SymbolText
        {
            get
            {
                if (m_symbol != null)
                {
                    // A resolved symbol takes precedence over stored text, so after a successful
                    // lookup this reports the symbol's ticker.
                    return m_symbol.Ticker;
                }

                return m_sSymbolText; 
            }
            set
            {
                // Null or empty text falls back to the default ticker text, so this setter does
                // not store an empty value.
                if (!String.IsNullOrEmpty(value))
                {
                    m_sSymbolText = value;
                }
                else
                {
                    m_sSymbolText = c_sSymbolDefaultText;
                }
            }
        }

        //==================================================
        [XmlArray("Windows"), XmlArrayItem("Window")]
        public PSList<IWindowObject> Windows
        {
            get
            {
                return m_windows;
            }
            set
            {
                if (value == null)
                {
                    throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
                }

                global::A.ObjectLibrary lib = this.Library;
                // Every window is validated and adopted before the list replaces m_windows,
                // receiving this workspace's library and parent; any entry that is not a
                // WindowObject throws.
                for (int i = 0, n = value.Count; i < n; i++)
                {
                    WindowObject w = value[i] as WindowObject;
                    if (w == null)
                    {
                        throw new PSSDKException(PSSDKExceptionCode.InvalidParameter);
                    }
                    w.Library = lib;
                    w.Parent = this;
                }

                m_windows = value;
            }
        }

        [XmlIgnore]
        public bool Active
        {
            get { return (m_style & WorkspaceStyle.Active) != 0; }
            set
            {
                // On deactivation, the link and windows are switched off before Init runs. On
                // activation, Init rebuilds the links with the Active bit already set, so it
                // recolours and broadcasts, before the windows are switched on.
                if (Active != value)
                {
                    SetState(WorkspaceStyle.Active, value);
                    if (!value) SetActive(false);
                    Init();
                    if (value) SetActive(true);
                }
            }
        }

        [XmlIgnore]
        public bool EmptyUndoOnSave
        {
            get { return (m_style & WorkspaceStyle.EmptyUndoOnSave) != 0; }
            set { SetState(WorkspaceStyle.EmptyUndoOnSave, value); }
        }
        
        [XmlIgnore]
        public bool LimitExprLevels
        {
            get { return (m_style & WorkspaceStyle.LimitExprLevels) != 0; }
            set { SetState(WorkspaceStyle.LimitExprLevels, value); }
        }

        [XmlIgnore]
        public bool LimitUndoSteps
        {
            get { return (m_style & WorkspaceStyle.LimitUndoSteps) != 0; }
            set { SetState(WorkspaceStyle.LimitUndoSteps, value); }
        }

        //========================================
        [ReadOnly(true)]
        public WorkspaceStyle PrivateStyle
        {
            // Exposes the raw flags, including Active, and bypasses both SetState and the
            // activation steps of the Active setter.
            get { return m_style; }
            set { m_style = value; }
        }

        //================================
        private void SetState(WorkspaceStyle flags, bool bSet)
        {
            if (bSet)
            {
                // For example, if m_style holds only LimitUndoSteps, SetState(Active, true) adds
                // Active, and a following SetState(LimitUndoSteps, false) leaves only Active.
                m_style |= flags;
            }
            else
            {
                m_style &= ~flags;
            }
        }

        //==============================================================
        [DefaultValue(c_styleDefault)]
        public WorkspaceStyle WorkspaceStyle
        {
            get
            {
                // saved without the active state, which stays as it is
                return m_style & ~WorkspaceStyle.Active;
            }
            set
            {
                m_style = value;
                // Assigning a style, as deserialization does, leaves the workspace inactive
                // whatever bits the value carries; activation has to go through Active.
                SetState(WorkspaceStyle.Active, false);
            }
        }
        #endregion
        
        #region INamedObject Members

        internal override void CopyContent(NamedObject original, bool bSet)
        {
            // Active is saved and restored around the base copy, even if it throws. The Active
            // setter does work only when the copy changed the bit.
            bool bActive = Active;
            try
            {
                base.CopyContent(original, bSet);
            }
            finally
            {
                Active = bActive;
            }
        }
        #endregion
    }
}
