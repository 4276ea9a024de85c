using System;


using CydaRo.SDK;
using CydaRo.SDK.Undo;
using CydaRo.Client;
using CydaRo.Client.CellTables;

namespace A
{
  public class CellMoveUndo : BaseUndo
  {
    PSList<CellNodeTriple> m_arItemChanges = new PSList<CellNodeTriple>();

    public CellMoveUndo( AllowUndoType nAllowUndo ) : base( nAllowUndo )
    {
    }

    //--------------------------------------------------------------------

    public override void GetInfo(bool bNew)
    {
      CellStrip cs = Object as CellStrip;
      if (null != cs)
        return;

      throw new PSSDKException( PSSDKExceptionCode.InvalidObject );
    }

    //--------------------------------------------------------------------

    public CellNodeTriple this[ int id ]
    {
      get
      {
        return m_arItemChanges[ id ];
      }
    }

    //--------------------------------------------------------------------

    public override void SetInfo(bool bNew)
    {
      NotifyObjectChange();

      ICellTable pg = Parent as ICellTable;
      CellStrip cs = Object as CellStrip;

      if (null != cs && null != pg)
      {
        pg.BeginEdit( bNew, this );
        NotifyObjectUpdate();
      }
      else throw new PSSDKException( PSSDKExceptionCode.InvalidObject );
    }

    //--------------------------------------------------------------------

    public void AddItem(CellNode itmParent, CellNode itmNew, CellNode itmChange)
    {
      CellNodeTriple item = new CellNodeTriple( itmParent, itmNew, itmChange );
      m_arItemChanges.Add( item );
    }

    //--------------------------------------------------------------------

    public static CellMoveUndo BeginUndo(CellStrip cs, ICellTable eg, string strLabel)
    {
      if (null == cs)
        return null;

      AllowUndoType nAllowUndo = Allow( eg );

      if (AllowUndoType.None == nAllowUndo)
        return null;

      CellMoveUndo result = null;

      try
      {
        result = new CellMoveUndo( nAllowUndo );

        result.Object = cs;
        result.Parent = eg;
        result.MenuText = strLabel;

        result.Begin();
      }
      catch (Exception e)
      {
        result = null;

        if (!IgnoreError)
          throw e;
      }

      return result;
    }

    //--------------------------------------------------------------------

    public int UndoCount { get { return m_arItemChanges.Count; } }
  }
}
