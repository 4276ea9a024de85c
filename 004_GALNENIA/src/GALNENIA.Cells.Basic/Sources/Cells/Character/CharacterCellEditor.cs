using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml.Serialization;

using CydaRo.Client.Objects;
using CydaRo.Client.Views;

using CydaRo.SDK;
using CydaRo.SDK.Drawing;
using CydaRo.SDK.Messages;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Undo;
using A;


namespace GALNENIA.Cells.Basic
{
	internal partial class CommonCellEditor : UserControl
	{
		private NamedObject mCommonObject;
		private ObjectEditorHandler mHandler;
		private ObjectType mObjectType;


		public CommonCellEditor()
		{
			mObjectType = ObjectType.Named;

			InitializeComponent();
		}


		internal void UpdateObjectName(NamedObject common, string parentPath, bool modified)
		{
			string shortName = common.NestedName;
			PSSDK.BroadcastMessage(MessageCode.ObjectRenamed,
							new ObjectRenamedMessageArgs(common, shortName, parentPath));
			var children = common.Children;
			if (children != null) {
				int nCount = children.Count;
				for (int nChild = 0; nChild < nCount; nChild++) {
					var child = children[nChild];
					string childPath = parentPath + Path.DirectorySeparatorChar + child.Name;

					UpdateObjectName(child, childPath, modified);
				}
			}
			common.Modified = modified;
		}


		protected override void OnPaintBackground(PaintEventArgs e)
		{
			Canvas.FillRectangle(e.Graphics, BackColor, ClientRectangle);
		}

		[XmlIgnore]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CydaRo.SDK.Objects.IObjectEditParent EditObjectParent
		{
			get
			{
				return mHandler.EditObjectParent;
			}
			set
			{
				mHandler.EditObjectParent = value;
			}
		}


		[XmlIgnore]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public NamedGroup ObjectParent {
			get {
				if (mHandler != null) {
					return mHandler.ObjectParent;
				}

				return null;
			}
			set {
				if (ObjectParent != value) {
					mHandler.ObjectParent = value;

					// Group name is only shown when there is an object parent.
					bool bNoRoot = (ObjectParent != null);

					groupLabel.Visible = bNoRoot;
					groupBox.Visible = bNoRoot;
				}
			}
		}

		public NamedObject CommonObject
		{
			get {
				return mCommonObject;
			}
		}


		public string CurrentName
		{
			get
			{
				return nameBox.Text;
			}
		}

		[Browsable(false)]
		[XmlIgnore]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ObjectEditorHandler ObjectEditorHandler
		{
			get
			{
				return mHandler;
			}
			set
			{
				mHandler = value;
			}
		}


		public ObjectType CurrentObjectType
		{
			get
			{
				return mObjectType;
			}
		}


		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);

			if (groupBox != null) {
				Rectangle clientRect = ClientRectangle;
				int nOffset = label2.Left - clientRect.Left;
				int nRight = clientRect.Right - (nOffset + 1);
				int nWidth = nRight - label3.Left;
				label3.Width = Math.Max(0, nWidth);
				nWidth = nRight - nameBox.Left;
				nameBox.Width = Math.Max(0, nWidth);
				nWidth = nRight - noteBox.Left;
				noteBox.Width = Math.Max(0, nWidth);
			}
		}

		private void noteBox_Leave(object sender, System.EventArgs e)
		{
			IObjectEditParent parent = EditObjectParent;
			bool bUpdated = false;
			ObjectUndo undo = null;
			try
			{
				if (mCommonObject == null || noteBox.ReadOnly) {
					return;
				}

				string value = noteBox.Text.Trim();
				if (string.Compare(mCommonObject.Description, value, false) != 0)
				{
					undo = parent.StartObjectUndo(Resources.sObjectDescription, false, false) as ObjectUndo;

					mCommonObject.Description = value;
					value = mCommonObject.Description;
					bUpdated = true;
				}

				if (string.Compare(noteBox.Text, value, false) != 0) {
					noteBox.Text = value;
				}
			}
			catch (Exception ex)
			{
				PSSDK.ShowError(ex);
			}
			finally
			{
				parent.FinishObjectUndo(undo, bUpdated, true, false, false);
			}
		}


		private void nameBox_Leave(object sender, System.EventArgs e)
		{
			IObjectEditParent parent = EditObjectParent;
			bool bUpdated = false;
			bool bResetName = false;
			ObjectUndo undo = null;
			try
			{
				if (mCommonObject == null || nameBox.ReadOnly) {
					return;
				}

				string value = nameBox.Text.Trim();
				if (string.Compare(mCommonObject.Name, value, false) != 0)
				{
					bResetName = true;
					mCommonObject.TrySetName(value);
					bResetName = false;

					string path = mCommonObject.NestedName;
					undo = parent.StartObjectUndo(Resources.sObjectName, false, false) as ObjectUndo;

					mCommonObject.Name = value;
					value = mCommonObject.Name;
					UpdateObjectName(mCommonObject, path, true);
					bUpdated = true;
				}

				if (string.Compare(nameBox.Text, value, false) != 0) {
					nameBox.Text = value;
				}
			}
			catch (Exception ex)
			{
				PSSDK.ShowError(ex);
			}
			finally
			{
				parent.FinishObjectUndo(undo, bUpdated, true, false, false);
				if (bUpdated) {
					parent.SortObjects();
				}
				if (bResetName) {
					FocusName();
				}
			}
		}

		private void groupBox_Leave(object sender, System.EventArgs e)
		{
			IObjectEditParent parent = EditObjectParent;
			bool bUpdated = false;
			ObjectUndo undo = null;
			try
			{
				if (mCommonObject == null || groupBox.ReadOnly) {
					return;
				}

				string value = groupBox.Text.Trim();
				if (string.Compare(mCommonObject.ShortName, value, false) != 0)
				{
					undo = parent.StartObjectUndo(Resources.sObjectShortName, false, false) as ObjectUndo;

					mCommonObject.ShortName = value;
					value = mCommonObject.ShortName;
					bUpdated = true;
				}

				if (string.Compare(groupBox.Text, value, false) != 0) {
					groupBox.Text = value;
				}
			}
			catch (Exception ex)
			{
				PSSDK.ShowError(ex);
			}
			finally
			{
				parent.FinishObjectUndo(undo, bUpdated, true, false, false);
			}
		}

		public void CancelEdit()
		{
			mHandler.CancelEdit();
		}

		public void FocusName()
		{
			nameBox.SelectAll();
			nameBox.Focus();
		}


		public void UpdateCommon(ObjectTypeInfo oti, NamedObjectTreeNode common, bool bForceUpdate)
		{
			if (common == null) {
				return;
			}

			NamedObject entryCommon = common.NamedObject;
			ObjectType entryType = common.ObjectType;
			if (mCommonObject == entryCommon && mObjectType == entryType && !bForceUpdate) {
				return;
			}

			mCommonObject = entryCommon;
			mObjectType = entryType;

			label3.Text = oti.Name;

			nameBox.Text = common.ObjectName;
			noteBox.Text = common.Description;
			groupBox.Text = common.ShortName;

			bool bReadOnly = (mCommonObject == null || mObjectType == ObjectType.Group);
			nameBox.ReadOnly = bReadOnly;
			noteBox.ReadOnly = bReadOnly;
			groupBox.ReadOnly = bReadOnly;

			mHandler = mHandler.UpdateCommon(mCommonObject, bForceUpdate);
		}

		public void UpdateCommon(NamedObject common)
		{
			// This is for a library object edit
			IObjectLibrary library = PSSDK.ObjectLibrary;
			mCommonObject = common;
			mObjectType = common.ObjectType;
			label3.Text = library.GetObjectTypeName(mObjectType);

			nameBox.Text = mCommonObject.Name;
			noteBox.Text = mCommonObject.Description;
			groupBox.Text = mCommonObject.ShortName;

			nameBox.ReadOnly = true;

			mHandler = mHandler.UpdateCommon(mCommonObject, true);
		}
	}
}
