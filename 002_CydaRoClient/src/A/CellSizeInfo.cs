using System.Drawing;

using CydaRo.Client;
using CydaRo.Client.CellTables;

namespace A
{
  /// <summary>
  /// The units of two neighbouring cell nodes before and after a resize.
  /// </summary>
  public class CellSizeInfo
  {
    CellNode m_currentNode;
    CellNode m_nextNode;
    CellSizeType m_sizeType;
    SizeF m_currentStartUnits;
    SizeF m_nextStartUnits;
    SizeF m_left;
    SizeF m_right;

    public CellSizeInfo(CellNode currentNode, CellNode nextNode, CellSizeType sizeType)
    {
      m_currentNode = currentNode;
      m_nextNode = nextNode;
      m_sizeType = sizeType;
      m_currentStartUnits = m_left = currentNode.Units;
      m_nextStartUnits = m_right = nextNode.Units;
    }

    //--------------------------------------------------------------------

    public CellNode CurrentNode { get { return m_currentNode; } }

    public CellNode NextNode { get { return m_nextNode; } }

    public CellSizeType SizeType { get { return m_sizeType; } }

    public SizeF CurrentStartUnits { get { return m_currentStartUnits; } }

    public SizeF NextStartUnits { get { return m_nextStartUnits; } }

    public SizeF Left
    {
      get { return m_left; }
      set { m_left = value; }
    }

    public SizeF Right
    {
      get { return m_right; }
      set { m_right = value; }
    }
  }
}
