using System;

using CydaRo.SDK;
using CydaRo.SDK.Undo;
using CydaRo.Client;
using CydaRo.Client.CellTables;

namespace A
{
  /// <summary>
  /// Undo of a resize between two neighbouring nodes of a cell strip.
  /// </summary>
  public class CellSizeUndo : BaseUndo
  {
    CellSizeInfo m_sizeInfo;

    public CellSizeUndo( AllowUndoType nAllowUndo ) : base( nAllowUndo )
    {
    }

    //--------------------------------------------------------------------

    public override void GetInfo(bool bNew)
    {
      CellStrip cs = Object as CellStrip;
      if (null != cs && null != m_sizeInfo)
      {
        if (bNew)
        {
          m_sizeInfo.Left = m_sizeInfo.CurrentNode.Units;
          m_sizeInfo.Right = m_sizeInfo.NextNode.Units;
        }
        return;
      }

      throw new PSSDKException( PSSDKExceptionCode.InvalidObject );
    }

    //--------------------------------------------------------------------

    public override void SetInfo(bool bNew)
    {
      NotifyObjectChange();

      ICellTable pg = Parent as ICellTable;
      CellStrip cs = Object as CellStrip;

      if (null != cs && null != pg)
      {
        pg.EndEdit( bNew, this );
        NotifyObjectUpdate();
      }
      else throw new PSSDKException( PSSDKExceptionCode.InvalidObject );
    }

    //--------------------------------------------------------------------

    public static CellSizeUndo BeginUndo(CellStrip cs, ICellTable eg, string strLabel,
      CellNode currentNode, CellNode nextNode, CellSizeType sizeType)
    {
      if (null == cs)
        return null;

      AllowUndoType nAllowUndo = Allow( eg );

      if (AllowUndoType.None == nAllowUndo)
        return null;

      CellSizeUndo result = null;

      try
      {
        result = new CellSizeUndo( nAllowUndo );

        result.m_sizeInfo = new CellSizeInfo( currentNode, nextNode, sizeType );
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

    public CellSizeInfo SizeInfo { get { return m_sizeInfo; } }
  }
}
