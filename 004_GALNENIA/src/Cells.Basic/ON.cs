using System.ComponentModel;
using System.Xml.Serialization;

using CydaRo.Client.Objects;
using CydaRo.SDK;
using CydaRo.SDK.Controls;

namespace A
{
	/// <summary>
	/// Workspace colors property form.
	/// </summary>
	internal class ON : PropertyListForm
	{
		public ON()
		{
			SuspendLayout();
			PropertyItem[] items = {
				new ColorPropertyItem("CellSelectionColor", Resources.sCellSelectionColor, Resources.sCellSelection),
				new ColorPropertyItem("ActiveLinkColor", Resources.sActiveLinkColor, Resources.sActiveLink),
				new ColorPropertyItem("DefaultLinkColor", Resources.sDefaultLinkColor, Resources.sDefaultLink),
				new ColorPropertyItem("MarketBeforeSessionColor", Resources.sMarketBeforeSessionColor, Resources.sMarketBeforeSession),
				new ColorPropertyItem("MarketRegularSessionColor", Resources.sMarketRegularSessionColor, Resources.sMarketRegularSession),
				new ColorPropertyItem("MarketAfterSessionColor", Resources.sMarketAfterSessionColor, Resources.sMarketAfterSession),
				new ColorPropertyItem("MarketClosedSessionColor", Resources.sMarketClosedSessionColor, Resources.sMarketClosedSession) };
			PropertyList.AddPropertyItems(items);
			ResumeLayout(true);
		}

		[XmlIgnore]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public WorkspaceObject OH
		{
			get { return ParentObject as WorkspaceObject; }
			set
			{
				if (value == null)
					throw new PSSDKException(PSSDKExceptionCode.InvalidParameter);
				ParentObject = value;
			}
		}

		public override void EnableControls()
		{
			bool flag = ParentObject is WorkspaceObject && Initialized;
			for (int nItem = 0; nItem < PropertyList.RowCount; nItem++)
				PropertyList.SetItemEnabled(nItem, flag);
		}
	}
}
