using System;


using System.ComponentModel;

using System.Diagnostics;

using System.Drawing;

using System.Runtime.Serialization;

using System.Windows.Forms;
using System.Xml.Serialization;

using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Drawing;

using CydaRo.SDK.Links;

using CydaRo.SDK.Messages;

using CydaRo.SDK.Plugins;

using CydaRo.Client.Objects;

using CydaRo.SDK.Objects;
using CydaRo.SDK.Undo;

using A;

namespace CydaRo.Client.CellTables
{
  /// <summary>
  /// Cell Item class
  /// </summary>
  [Serializable]
  public class CellItem : CellNode, ICellPluginContainer, IPluginParent
  {
    #region Constructor

    public CellItem()
    {
    }

    //-------------------------------------------------------------------

    public CellItem(CellNode cn) : base(cn)
    {
    }

    #endregion

    #region Methods

    public override void Draw(CellDrawInfo e)
    {
      Graphics gr = e.Graphics;

      Rectangle rt = Bounds;
      Rectangle rc = InsideBounds;

      CellSpacing sp = CellSpacing;

      while (null != sp)
      {
        int nSize = sp.Spacing;

        if (nSize <= 0)
          break;

        if ((rc.Top >= rc.Bottom) || (rc.Left >= rc.Right))
        {
          gr.FillRectangle( sp.FillBrush, rt );
          break;
        }

        bool bUse3D = sp.Use3D;

        bool bSelect = sp.ShowSelection &&  Selected;

        if (bUse3D || bSelect)
        {
          nSize--;
          Rectangle rtX = Rectangle.Inflate( rc, 1, 1 );

          if (bSelect)
            Canvas.DrawFrame( gr, sp.SelectionBrush, rtX, new Point( 1, 1 ) );
          else Canvas.DrawFrame( gr, sp.ShadowBrush, sp.HighlightBrush, rtX );

          if (bUse3D && (0 < nSize))
          {
            nSize--;
            rtX.Inflate( 1, 1 );
            Canvas.DrawFrame( gr, sp.DarkShadowBrush, sp.LightHighlightBrush, rtX );
          }

          Canvas.DrawFrame( gr, sp.FillBrush, rt, rtX );
        }
        else Canvas.DrawFrame( gr, sp.FillBrush, rt, rc );

        if (sp.ShowLinks)
        {
          if (null != m_cell)
          {
            e.CellBounds = rt;
          }
        }

        break;
      }

      if ((rc.Top < rc.Bottom) && (rc.Left < rc.Right))
      {
        if ((null == m_cell) || (null == m_cell.Control))
          Canvas.FillRectangle( gr, CydaRo.SDK.Plugins.CellDraw.ErrorColor, rc );
      }

      e.RestoreClip();
      e.Graphics.ExcludeClip(rt);
    }

    #endregion

    #region ICellPluginContainer Members
    
    //--------------------------------------------------------------------
    
    [ReadOnly( true )]
    public ICellPlugin Cell
    {
      get
      {
        return (null != m_cell) ? (m_cell.Cell as CellPlugin) : null;
      }
      set
      {
        CellPlugin cell = value as CellPlugin;

        if (null == m_cell)
        {
          if (null == cell)
            return;

          CloneObject();
        }
        else
        {
          UnlinkCell( cell );
        }

        m_cell.Cell = cell;
        UpdateCell();
      }
    }

    //-------------------------------------------------------------------
    
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
    [XmlIgnore]
    [Browsable(false)]
    public ICellUserControl CellControl
    {
      get
      {
        return ( null != m_cell ) ? m_cell.Control : null;
      }
    }
    
    //-------------------------------------------------------------------

    public Control Control
    {
      get
      {
        Control c = ParentControl;

        return c;
      }
    }

    //-------------------------------------------------------------------

    public void UpdateUI(Plugin plugin)
    {
      CellContainerInfo ci = ContainerInfo;
      if (null == ci)
        return;

      IPluginCellParent sd = ci.Parent;

      if(null != sd)
        sd.InvalidateItem(this);
    }

    //-------------------------------------------------------------------

    [Browsable( false )]
    [XmlIgnore]
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
    public CellPlugin ActiveCell
    {
      get
      {
        CellContainerInfo ci = ContainerInfo;

        IPluginCellParent sd = ci.Parent;

        if (null != sd)
        {
          CellItem ci2 = sd.FocusItem;
          if (null != ci2)
            return ci2.Cell as CellPlugin;
        }

        return null;
      }
      set
      {
        CellContainerInfo ci = ContainerInfo;

        IPluginCellParent sd = ci.Parent;

        sd.FocusItem = this;
      }
    }

    //-------------------------------------------------------------------

    public void EditCell(CellPlugin cell)
    {
      EditCell();
    }

    //-------------------------------------------------------------------

    public CellPlugin GetNearestCell(CellPlugin cell, CellPluginStyle style)
    {
      if (null != cell)
      {
        CellStrip cs = Parent as CellStrip;

        CellPlugin result;

        if (null != cs)
        {
          result = cs.GetCellPlugin( style, this, true, true );
          if (null != result)
            return result;
        }

        CellContainerInfo ci = ContainerInfo;

        IPluginCellParent sd = ci.Parent;

        if(null != sd)
          return sd.CreatePlugin(this, style);
      }

      return null;
    }

    //-------------------------------------------------------------------

    public void ShowCellContextMenu(CellPlugin cell, Point pt)
    {
      CellContainerInfo ci = ContainerInfo;

      IPluginCellParent sd = ci.Parent;

      sd.ShowContextMenu(pt);
    }

    //-------------------------------------------------------------------

    #endregion

    #region ILockObject Members

    public override string LockName
    {
      get
      {
        return Name;
      }
    }

    #endregion

    #region Message System Support

    public override MessageResult OnMessage(
      MessageCode code, MessageArgs args )
    {
      MessageResult mr = null;

      if (null != m_cell)
      {
        mr = m_cell.OnMessage( code, args );

        if (MessageCode.ControlLoaded == code)
        {
          CellPlugin cp = Cell as CellPlugin;

          if ((null != cp) && (cp.HasDisplayInfo))
            Update();
        }
      }

      return mr;
    }

    #endregion

    #region IDisposable Members

    ~CellItem()
    {
      UnlinkCell( null );
    }

    #endregion

    #region INotifyDeserializing Members

    protected override void _OnDeserialized(StreamingContext context)
    {
      base._OnDeserialized(context);

      if ((null == m_cell) || (null == m_cell.Cell))
        throw new PSSDKException( PSSDKExceptionCode.InternalError );

      m_bChangeControl = true;

      SetupCell();
    }

    #endregion

    #region ICellPluginContainer Support

    //-------------------------------------------------------------------

    public void CloneObject()
    {
      CellObject = PSSDK.ObjectLibrary.CreateObject(
        null, ObjectType.Cell, null ) as CellObject;
    }

    //-------------------------------------------------------------------

    public void SetCellObject(PluginItem cell)
    {
      if (null == cell)
        cell = PluginItems.ChartCell;

      PSSDK.PluginManager.SetPlugin( this, 0, cell );
    }

    public Plugin GetChildPlugin(PluginType pluginType, long lInstanceStyle)
    {
      if (null != m_cell)
        return m_cell.GetChildPlugin( pluginType, lInstanceStyle );

      return null;
    }

    public TypeStyles GetChildStyles(int nIndex)
    {
      if (0 == nIndex)
        return CellStyles;

      throw new PSSDKException( PSSDKExceptionCode.InvalidIndex );
    }

    public PluginType GetChildType(int nIndex)
    {
      if (0 == nIndex)
        return PluginType.Cell;

      throw new PSSDKException( PSSDKExceptionCode.InvalidIndex );
    }

    public TypeStyles GetInheritedStyles( 
      PluginType pluginType, int nIndex)
    {
      if (PluginType.Provider == pluginType)
        return new TypeStyles(
          0L, 0x1C00000000000000L, 0L);

      return TypeStyles.Empty;
    }

    public Plugin GetPlugin(int nIndex)
    {
      if (0 == nIndex)
        return Cell as CellPlugin;

      throw new PSSDKException( PSSDKExceptionCode.InvalidIndex );
    }

    public override string Name
    {
      get
      {
        string strName = CellName;
        if (!String.IsNullOrEmpty(strName))
          return PSString.JoinSpace(strName, IH.sCell);

        return IH.sCell;
      }
    }

    public INamedObject NamedParent
    {
      get
      {
        return m_cell;
      }
    }

    public void SetPlugin(int nIndex, Plugin plugin )
    {
      if (0 == nIndex)
      {
        CellPlugin cell = plugin as CellPlugin;

        if (null != cell)
          Cell = cell;
        else throw new PSSDKException( PSSDKExceptionCode.InvalidIndex );

        return;
      }

      throw new PSSDKException( PSSDKExceptionCode.InvalidIndex );
    }

    #endregion

    #region class member functions

    /// <summary>
    /// Clear the item
    /// </summary>
    public override void Clear()
    {
      base.Clear();

      m_cell = null;
    }

    public override void Copy(object o, bool bSet, bool bTotal )
    {
      CellItem src = o as CellItem;

      base.Copy( o, bSet, bTotal );

      if (bTotal)
      {
        CellObject = (null != src.m_cell) ? src.m_cell.Clone(
          bSet, true ) as CellObject : null;
      }
    }

    public void ChangeObject(object o)
    {
    }

    public void UpdateObject(object o)
    {
      SetBounds(Bounds);
    }

    internal override void SetChildrenPath(bool bLink)
    {
      if (null != m_cell)
        m_cell.UpdateAllLinks(bLink);
    }

    public override bool GetBinaryData(object o, bool bSubObjects)
    {
      return (null != m_cell) ? m_cell.IsObjectUsed( o, bSubObjects ) : false;
    }

    #endregion

    #region Properties
    
    [XmlIgnore]
    public override IDataLink BaseDataLink
    {
      get
      {
        return base.BaseDataLink;
      }
      set
      {
        base.BaseDataLink = value;
        CellPlugin cp = Cell as CellPlugin;

        if (null != cp)
          cp.BaseDataLink = value;
      }
    }
    
    //-------------------------------------------------------------------
    
    [Browsable(false)]
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
    [XmlIgnore]
    public override IWorkspaceObject Workspace
    {
      get
      {
        return base.Workspace;
      }
      set
      {
        base.Workspace = value;
        CellPlugin cp = Cell as CellPlugin;

        if (null != cp)
        {
          cp.Workspace = value;
          // A cell taken out of the workspace (its window closed, the workspace put away) lets go of its control and data.
          if (null == value)
            LinkCell = false;
        }
      }
    }
    
    //-------------------------------------------------------------------

    public ICellObject CellObject
    {
      get
      {
        return m_cell;
      }
      set
      {
        if (null != m_cell)
        {
          UnlinkCell( (null != value) ? value.Cell as CellPlugin : null );
          m_cell.Parent = null;
        }

        m_cell = value as CellObject;

        if (null != m_cell)
        {
          m_cell.Parent = this;
          m_bChangeControl = true;
        }
      }
    }

    public TypeStyles CellStyles
    {
      get { return TypeStyles.Full; }
    }

    public string CellName
    {
      get
      {
        CellPlugin cp = Cell as CellPlugin;

        if (null != cp)
          return cp.Name;

        return string.Empty;
      }
    }

    public override CellSpacing CellSpacing
    {
      get
      {
        CellSpacing cs = base.CellSpacing;

        if (null != cs)
        {
          if ((0 >= cs.Spacing) || (!HasSibling))
            cs = null;
        }

        return cs;
      }
    }

    internal bool LinkCell
    {
      set
      {
        CellPlugin cp = Cell as CellPlugin;

        if (null != cp)
        {
          if (value && (null != ParentControl))
          {
            Debug.Assert( null != ParentControl );

            cp.PluginContainer = this;
            cp.UpdateSize();

            cp.Workspace = Workspace;
            cp.BaseDataLink = BaseDataLink;
          }
          else
          {
            cp.PluginContainer = null;

            cp.Workspace = null;
            cp.BaseDataLink = null;
          }

          SetChildrenPath(value);
        }
      }
    }

    #endregion
    #region Updates

    public void Activate()
    {
      CellPlugin cp = Cell as CellPlugin;
      if (null != cp)
        cp.Activate();
    }

    public void EditCell()
    {
      bool bOK = false;
      IUndo um = null;

      Control ctl = Control;

      IPluginEditParent epp = ctl as IPluginEditParent;

      try
      {
        um = epp.StartPropertyUndo( Cell,
          String.Format(IH.sCellSettings, Name));

        IPluginManager pm = PSSDK.PluginManager;

        bOK = pm.EditPlugin( ctl, this,
          0, true,
          pm.GetPluginTypeName(PluginType.Cell) );
      }
      finally
      {
        epp.FinishPropertyUndo(um, bOK, true);

        UpdateCell();
      }
    }

    public void SetCell(ICellObject o)
    {
      if (null == m_cell)
        CloneObject();
      else UnlinkCell( null );

      m_cell.LoadFrom(o, true);
      UpdateCell();
    }

    public void CellKeyDown(KeyEventArgs e)
    {
      CellPlugin cp = Cell as CellPlugin;

      if (null != cp)
        cp.OnKeyDown(e);
    }

    public void CellMouseClick(MouseEventArgs e)
    {
      CellPlugin cp = Cell as CellPlugin;

      if (null != cp)
        cp.OnMouseClick(e);
    }

    public void CellMouseDoubleClick(MouseEventArgs e)
    {
      CellPlugin cp = Cell as CellPlugin;

      if (null != cp)
        cp.OnMouseDoubleClick(e);
    }

    //-------------------------------------------------------------------

    public void CellMouseDown(MouseEventArgs e)
    {
      CellPlugin cp = Cell as CellPlugin;

      if (null != cp)
        cp.OnMouseDown(e);
    }

    //-------------------------------------------------------------------

    public void CellMouseEnter(EventArgs e)
    {
      CellPlugin cp = Cell as CellPlugin;

      if (null != cp)
        cp.OnMouseEnter( e );
    }

    //-------------------------------------------------------------------

    public void CellMouseLeave(EventArgs e)
    {
      CellPlugin cp = Cell as CellPlugin;

      if (null != cp)
        cp.OnMouseLeave(e);
    }

    //-------------------------------------------------------------------

    public void CellMouseMove(MouseEventArgs e)
    {
      CellPlugin cp = Cell as CellPlugin;

      if (null != cp)
        cp.OnMouseMove(e);
    }

    //-------------------------------------------------------------------

    public void CellMouseUp(MouseEventArgs e)
    {
      CellPlugin cp = Cell as CellPlugin;

      if (null != cp)
        cp.OnMouseUp(e);
    }

    //-------------------------------------------------------------------

    public override void SetBounds(Rectangle bounds)
    {
      base.SetBounds(bounds);

      SetupCell();
    }
    
    #endregion
    #region Privates

    private void UnlinkCell(CellPlugin cp)
    {
      CellPlugin cpx = Cell as CellPlugin;

      if ((null != cpx) && (cpx != cp))
      {
        ICellUserControl cuc = m_cell.Control as ICellUserControl;
        Control ctl = cuc as Control;
        if ((null == cuc) || (null == ctl) || ctl.IsDisposed || (null == cp) ||
          (cpx.Type != cp.Type))
        {
          m_bChangeControl = true;
        }
        else
        {
          cp.Control = cuc;
          cuc.Cell = cp;

          cpx.Control = null;
          m_bActive = (ActiveCell == cpx);
        }

        LinkCell = false;
      }
    }

    private bool m_bActive = false;
    private bool m_bChangeControl = false;
    private CellObject m_cell;

    //-------------------------------------------------------------------

    public void SetupCell()
    {
      CellPlugin cp = Cell as CellPlugin;
      if (null == cp)
        return;

      cp.Size(InsideBounds);

      LinkCell = true;

      if (m_bChangeControl)
      {
        TableNeedsFixing = true;

        m_bChangeControl = false;
      }

      cp.Size(InsideBounds);

      ICellUserControl cuc = m_cell.Control;
      Control ctl = cuc as Control;

      if (null != ctl)
      {
        if (ctl.Visible)
          cuc.InvalidateCell(false);
      }
      else Update();
    }

    internal void UpdateCell()
    {
      CellPlugin cp = Cell as CellPlugin;
      if ((null != cp) && cp.Initialized)
      {
        if (m_bActive)
        {
          ActiveCell = cp;
          m_bActive = false;
        }

        SetupCell();
        cp.UpdateCell();
        Activate();

        UpdateUI(cp);
      }
    }
    #endregion
  }

}
