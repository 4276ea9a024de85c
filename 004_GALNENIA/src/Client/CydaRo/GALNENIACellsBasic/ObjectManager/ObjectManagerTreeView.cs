using System;
using System.Windows.Forms;

using A;
using CydaRo.Client.Objects;
using CydaRo.Client.Views;
using CydaRo.SDK;
using CydaRo.SDK.Undo;

namespace GALNENIA.Cells.Basic.ObjectManager
{
    /// <summary>
    /// The object library as a tree: a node for each group and object, kept in step with the
    /// library; the Delete key removes the selected object, with an undo step.
    /// </summary>
    internal class ObjectManagerTreeView : TreeView, IObjectUndoParent
    {
        private ObjectLibrary m_library;

        public ObjectManagerTreeView()
        {
            ImageList = new ImageList();
            HideSelection = false;
        }

        public ObjectLibrary ObjectTypeInfo
        {
            get { return m_library; }
            set { m_library = value; }
        }

        public NamedObjectTreeNode SelectedObjectNode
        {
            get { return SelectedNode as NamedObjectTreeNode; }
        }

        public NamedObjectTreeNode ObjectNode
        {
            get { return SelectedObjectNode; }
            set
            {
                SelectedNode = value;
                if (value != null)
                    value.EnsureVisible();
            }
        }

        public void DisplayObjects()
        {
            BeginUpdate();
            Nodes.Clear();
            NamedObjectTreeNode root = NewNode(m_library);
            Nodes.Add(root);
            root.Expand();
            EndUpdate();
        }

        private NamedObjectTreeNode NewNode(NamedObject namedObject)
        {
            NamedObjectTreeNode node = new NamedObjectTreeNode(namedObject);
            UpdateNode(node);
            if (namedObject.Group)
            {
                foreach (NamedObject child in namedObject.Children)
                    node.Nodes.Add(NewNode(child));
            }
            return node;
        }

        private void UpdateNode(NamedObjectTreeNode node)
        {
            string sKey = node.ObjectType.ToString();
            if (!ImageList.Images.ContainsKey(sKey))
                ImageList.Images.Add(sKey, m_library.GetObjectTypeImage(node.ObjectType));
            node.ImageKey = sKey;
            node.SelectedImageKey = sKey;
            node.Text = node.ObjectName;
        }

        public NamedObjectTreeNode ObjectToNode(NamedObject namedObject)
        {
            return FindNode(Nodes, namedObject);
        }

        private static NamedObjectTreeNode FindNode(TreeNodeCollection nodes, NamedObject namedObject)
        {
            foreach (NamedObjectTreeNode node in nodes)
            {
                NamedObjectTreeNode found = (node.NamedObject == namedObject) ? node : FindNode(node.Nodes, namedObject);
                if (found != null)
                    return found;
            }
            return null;
        }

        public CydaRo.Client.Objects.ObjectTypeInfo GetObjectTypeInfo(NamedObjectTreeNode node)
        {
            return m_library.GetTypeInfo(node.ObjectType);
        }

        public NamedObjectTreeNode CreateObjectNode(NamedObject namedObject)
        {
            NamedObjectTreeNode parent = ObjectToNode(namedObject.Parent as NamedObject);
            if (parent == null)
                parent = Nodes[0] as NamedObjectTreeNode;
            NamedObjectTreeNode node = NewNode(namedObject);
            parent.Nodes.Add(node);
            return node;
        }

        public void DeleteObjectNode(NamedObject namedObject)
        {
            NamedObjectTreeNode node = ObjectToNode(namedObject);
            if (node != null)
                node.Remove();
        }

        public void ModifyObjectItem(NamedObjectTreeNode node, bool bModified, bool bApplyChildren, bool bSort, bool bForceUpdate)
        {
            if (bModified && node.NamedObject != m_library)
                node.NamedObject.Modified = true;
            UpdateNode(node);
            if (bApplyChildren)
            {
                foreach (NamedObjectTreeNode child in node.Nodes)
                    ModifyObjectItem(child, false, true, false, bForceUpdate);
            }
            if (bSort)
                Sort();
        }

        public void ModifySortedNode(NamedObjectTreeNode node, bool bForceUpdate)
        {
            UpdateNode(node);
            Sort();
        }

        public void ModifySortedNode(bool bForceUpdate)
        {
            foreach (NamedObjectTreeNode node in Nodes)
                ModifyObjectItem(node, false, true, false, bForceUpdate);
            Sort();
        }

        public void SortChildren()
        {
            Sort();
        }

        public void EndObject()
        {
            if (SelectedNode != null)
                SelectedNode.EnsureVisible();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            NamedObjectTreeNode node = SelectedObjectNode;
            if (e.KeyCode == Keys.Delete && node != null && node.NamedObject != m_library)
            {
                e.Handled = true;
                try
                {
                    NamedObject namedObject = node.NamedObject;
                    NamedGroup parent = namedObject.Parent as NamedGroup;
                    ObjectClipUndo undo = ObjectClipUndo.Start((object)parent ?? m_library, this, node.ObjectName, false);
                    m_library.RemoveObject(parent, namedObject);
                    if (undo != null)
                    {
                        undo.AddClipObject(namedObject, -1, false);
                        undo.Finish(true, false);
                    }
                    PSSDK.Modified = true;
                }
                catch (Exception ex)
                {
                    PSSDK.ShowError(ex);
                }
            }
        }

        #region IObjectUndoParent Members

        public void UndoClip(bool bInsert, ObjectClipUndo undo)
        {
            NamedGroup parent = undo.Object as NamedGroup;
            if (parent == m_library)
                parent = null;
            for (int nObject = 0; nObject < undo.ObjectCount; nObject++)
            {
                NamedObject namedObject = undo.GetClipObject(nObject).Object as NamedObject;
                if (bInsert)
                    m_library.InsertObject(parent, namedObject, null);
                else
                    m_library.RemoveObject(parent, namedObject);
            }
            PSSDK.Modified = true;
        }

        public void ChangeObject(object o)
        {
            UpdateObject(o);
        }

        public void UpdateObject(object o)
        {
            NamedObjectTreeNode node = ObjectToNode(o as NamedObject);
            if (node != null)
                UpdateNode(node);
        }

        #endregion
    }
}
