/*
 * Wraps a NamedObject in a Windows Forms tree node and exposes the object's name, short name,
 * description, menu text and type, with the setters writing straight through to the wrapped
 * object.
 */
using System.Windows.Forms;

using CydaRo;
using CydaRo.Client.Objects;
using CydaRo.SDK;
using CydaRo.SDK.Objects;

namespace CydaRo.Client.Views {
  public class NamedObjectTreeNode : TreeNode {
    private NamedObject m_namedObject;

    /// <summary>
    /// Only stores the object; the tree node's own Text is not set here.
    /// </summary>
    public NamedObjectTreeNode(NamedObject namedObject) {
      m_namedObject=namedObject;
    }
    
    public string Description {
      get {
        return m_namedObject.Description;
      }
      set {
        m_namedObject.Description=value;
      }
    }

    public string MenuText {
      get {
        return m_namedObject.MenuText;
      }
    }

    public NamedObject NamedObject {
      get {
        return m_namedObject;
      }
    }
    
    public string ObjectName {
      get {
        return m_namedObject.Name;
      }
      set {
        m_namedObject.Name=value;
      }
    }
    
    /// <summary>
    /// Falls back to ObjectType.Named when no object is wrapped. The other accessors read the
    /// object without this check.
    /// </summary>
    public ObjectType ObjectType {
      get {
        if(m_namedObject!=null)
          return m_namedObject.ObjectType;
        return ObjectType.Named;
      }
    }

    public string ShortName {
      get {
        return m_namedObject.ShortName;
      }
      set {
        m_namedObject.ShortName = value;
      }
    }
  }
}
