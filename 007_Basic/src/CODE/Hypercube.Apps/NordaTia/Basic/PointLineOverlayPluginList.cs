namespace GALNENIA.Overlays.Basic.PointLine {
	using System;
	using A;
	using CydaRo.SDK;
	using CydaRo.SDK.Charting;
	using CydaRo.SDK.Plugins;
   
	[Serializable]
	public sealed class PointLineOverlayPluginList : PluginList {
		
		new internal static readonly PluginListItem[] sListItems = new PluginListItem[] {

													new PluginListItem(PluginType.Value,
													   											PropertyCaption.Source,
													    										PluginListItemStyle.Default,
													    										new TypeStyles(15L)),

													new PluginListItem(PluginType.ChartPoint, Strings.sPoint,
													                   		PluginListItemStyle.Default, TypeStyles.Full),

													new PluginListItem(PluginType.ChartLine, Strings.sLine,
													                   	PluginListItemStyle.Default, TypeStyles.Full),
												 };

		public PointLineOverlayPluginList() {
		} // PointLineOverlayPluginList

		public PointLineOverlayPluginList(IPluginListParent parent)
			: base(parent) {
		} // PointLineOverlayPluginList

		internal void LockChildPlugins() {

			ChartLinePlugin linePlugin = this.GetPlugin(2) as ChartLinePlugin;
			linePlugin.AllowThickness = true;
		} // LockChildPlugins

		public void UnlockChildPlugins() {

			this.SetPlugin(0, PluginItems.CloseValue);
			this.SetPlugin(1, PluginItems.ChartPoint);
			this.SetPlugin(2, PluginItems.ChartLine);
		} // UnlockChildPlugins

		public override void SetPlugin(int nIndex, Plugin plugin) {

			base.SetPlugin(nIndex, plugin);

			if (nIndex == 2)
				this.LockChildPlugins();
		} // SetPlugin

		public string GetExtendedText(OverlayInstance instance, IDisplayInfo displayInfo) {

			OverlayPlugin overlay = this.Parent as OverlayPlugin;
			string applyTo = overlay.BuildApplyToName(instance, displayInfo);
			string shortName = overlay.ShortName;

			if ( !string.IsNullOrEmpty(shortName))
				shortName += PSString.ColonSpace;

			string text = this.GetText(0, 0, PSSDK.ExprLevels, false);
			return ( applyTo + shortName + text + Strings.sPointLineSuffix);
		} // GetExtendedText

		public string GetLegend(OverlayInstance instance, IDisplayInfo displayInfo) {

			if (instance == null || displayInfo == null)
				return string.Empty;

			OverlayPlugin overlay = instance.OverlayPlugin;
			string shortName = overlay.ShortName;

			if ( !string.IsNullOrEmpty(shortName))
				return shortName;

			string applyTo = overlay.BuildApplyToName(instance, displayInfo);
			string text = this.GetText(0, 0, PSSDK.ExprLevels, false);
			return ( applyTo + text);
		} // GetLegend

		public string GetText() {

			string text = this.GetText(0, 0, PSSDK.ExprLevels, false);
			return ( text + Strings.sPointLineSuffix);
		} // GetText

		/// <summary>
		/// Scroll the specified bars.
		/// </summary>
		public void ScrollBars(OverlayInstance instance, IDisplayInfo displayInfo, BarScroll barScroll, int nNewBars) {

			IPointLineOverlay overlay = instance.OverlayPlugin as IPointLineOverlay;
			ValuePlugin value = this[0] as ValuePlugin;
			instance.ScrollValues(displayInfo, 0, typeof(CydaRo.SDK.Analytics.DoubleSeries), value, barScroll, nNewBars);

			ChartPointPlugin pointPlugin = this[1] as ChartPointPlugin;
			PointFill pointFill = pointPlugin.PointFill;

			if (pointFill != PointFill.Framed) {

				value = pointPlugin.FillColorValue;
				instance.ScrollColors(displayInfo, 1, value, 0, barScroll, nNewBars);
			} // If

			if (pointFill != PointFill.Solid) {

				value = pointPlugin.FrameColorValue;
				instance.ScrollColors(displayInfo, 2, value, 0, barScroll, nNewBars);
			} // If

			if (overlay.ShowLine) {

				ChartLinePlugin linePlugin = this[2] as ChartLinePlugin;
				value = linePlugin.ColorValue;
				instance.ScrollColors(displayInfo, 3, value, 0, barScroll, nNewBars);
			} // If
		} // ScrollBars

		/// <summary>
		/// Update the specified bars.
		/// </summary>
		public void UpdateBars(OverlayInstance instance, IDisplayInfo displayInfo, int nChangedBars) {

			IPointLineOverlay overlay = instance.OverlayPlugin as IPointLineOverlay;
			ValuePlugin value = this[0] as ValuePlugin;
			instance.UpdateValues(displayInfo, 0, typeof(CydaRo.SDK.Analytics.DoubleSeries), value, nChangedBars);

			ChartPointPlugin pointPlugin = this[1] as ChartPointPlugin;
			PointFill pointFill = pointPlugin.PointFill;

			if (pointFill != PointFill.Framed) {

				value = pointPlugin.FillColorValue;
				instance.UpdateColors(displayInfo, 1, value, 0, nChangedBars);
			} // If

			if (pointFill != PointFill.Solid) {

				value = pointPlugin.FrameColorValue;
				instance.UpdateColors(displayInfo, 2, value, 0, nChangedBars);
			} // If

			if (overlay.ShowLine) {

				ChartLinePlugin linePlugin = this[2] as ChartLinePlugin;
				value = linePlugin.ColorValue;
				instance.UpdateColors(displayInfo, 3, value, 0, nChangedBars);
			} // If
		} // UpdateBars

	} // PointLineOverlayPluginList

} // GALNENIA.Overlays.Basic.PointLine
