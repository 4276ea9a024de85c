namespace GALNENIA.Overlays.Basic.Text {
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	using A;

	using CydaRo.SDK;
	using CydaRo.SDK.Charting;
	using CydaRo.SDK.Controls;
	using CydaRo.SDK.Drawing;
	using CydaRo.SDK.Messages;
	using CydaRo.SDK.Plugins;
	using CydaRo.Client.Plugins;

	/// <summary>
	/// Text Overlay Plugin
	/// </summary>
	[Serializable]
	public class TextOverlay : OverlayPlugin, ITextOverlay, IPluginListParent {

		// Properties

		private const TextOverlayStyle DefaultStyle = TextOverlayStyle.ShowUpdates;
		public const long ag = 274433L;
		
		/// <summary>
		/// The plugin definition
		/// </summary>
		public static readonly PluginItem ah = new PluginItem(typeof(TextOverlay),
														PluginType.Overlay,
														PluginNames.TextOverlay, ag);

		private static readonly PluginListItem[] ai = new PluginListItem[] {

					new PluginListItem(PluginType.Value,
									PropertyCaption.Source, PluginListItemStyle.Default,
									new TypeStyles(3212836879L)),

					new PluginListItem(PluginType.Value,
									Strings.sBackgroundColor, PluginListItemStyle.Default,
									new TypeStyles(864691129528877056L, 0L, 1073741824L)),

					new PluginListItem(PluginType.Value,
									Strings.sTextColor, PluginListItemStyle.Default,
									new TypeStyles(864691129528877056L, 0L, 1073741824L)),
		};

		/// <summary>
		/// The alignment
		/// </summary>
		private StringAlignment m_alignment;

		/// <summary>
		/// The n decimal places
		/// </summary>
		private int m_nDecimalPlaces;

		/// <summary>
		/// The plugin list
		/// </summary>
		private PluginList m_pluginList;
		
		/// <summary>
		/// The style
		/// </summary>
		private TextOverlayStyle m_style;

		// Constructors + Destructors

		public TextOverlay() {
		} // TextOverlay
		
		// Public Methods + Operators
		/// <summary>
		/// Draws the overlay.
		/// </summary>
		/// <param name="draw">The draw.</param>
		public override void Draw(IChartDraw draw) {

			if ( !draw.DrawAll)
				return;

			TextOverlayInstance instance = draw.Instance as TextOverlayInstance;
			
			if (instance == null || !instance.InDraw)
				return;

			Rectangle paneClip = draw.PaneClip;

			if (paneClip.IsEmpty)
				return;

			Graphics graphics = draw.Graphics;
			IChartPane pane = draw.Pane;
			IOverlayArea overlayArea = pane.OverlayArea;
			Rectangle area = overlayArea.RangeArea;
			TextOverlayData data = instance.TextBoxData;
			bool noData = data == null;
			bool disposeBack = false, disposeText = false;
			bool fillBack = true;
			Brush backBrush = null;
			Brush textBrush = null;
			OverlayDraw cellDraw = draw as OverlayDraw;
			bool showTicker = this.ShowTicker;
			bool showUpdates = cellDraw.ShowUpdates && this.ShowUpdates;

			try {

				Rectangle clipArea = Rectangle.Intersect( area, paneClip);

				if (noData) {

					Brush errorBrush = draw.ErrorBackBrush;
					graphics.FillRectangle(errorBrush, clipArea);

				} else {

					bool showErrors = cellDraw.ShowErrors;
					
					if (showUpdates && !cellDraw.CheckUpdate(data.LastUpdate)) {

						data.LastUpdate = 0;
						showUpdates = false;
					} // If

					cellDraw.GetBrushes(out backBrush, out disposeBack, out textBrush, out disposeText, data.Error, showErrors,
									showUpdates && !showTicker, data.BackColor, data.TextColor);

					StringFormat format = Canvas.GetCenterFormat(this.m_alignment);
					string text = data.DisplayText;
					Font font = draw.Font;

					if (showTicker) {

						Brush tickerBack, tickerText;
						bool useTickerColors = this.UseTickerColors;

						if (showUpdates) {

							tickerBack = draw.UpdateBackBrush;
							tickerText = draw.UpdateTextBrush;
							useTickerColors = false;
						} else {

							tickerBack = backBrush;
							tickerText = textBrush;
						} // If

						Size tickerSize;
						
						if (useTickerColors) {

							graphics.FillRectangle(backBrush, area);
							fillBack = false;
							tickerSize = overlayArea.DrawTicker(draw, area);
						} else {

							tickerSize = overlayArea.DrawTicker(draw, area, tickerText, tickerBack);
						} // If

						bool excludeTicker = true;

						if ( !string.IsNullOrEmpty(text)) {

							Size maxSize = new Size(area.Width, int.MaxValue);
							Size textSize = Canvas.MeasureText( graphics, text, font, maxSize, format);
							int textLeft = area.Left + (area.Width - textSize.Width)/2;
							int textTop = area.Top + (area.Height - textSize.Height)/2;
							int tickerRight = area.Left + tickerSize.Width;
							int tickerBottom = area.Top + tickerSize.Height;

							if (textLeft < tickerRight && textTop < tickerBottom) {

								int widthRight = area.Right - tickerRight;
								int heightBelow = area.Bottom - tickerBottom;

								if (textSize.Width > widthRight || textSize.Height <= heightBelow) {

									if (fillBack && widthRight > 0) {

										Rectangle rightArea = new Rectangle(tickerRight,area.Top,widthRight,tickerSize.Height);
										graphics.FillRectangle(backBrush, rightArea);
									} // If

									area.Y += tickerSize.Height;
									area.Height -= tickerSize.Height;
								} else {

									if (fillBack && heightBelow > 0) {

										Rectangle belowArea = new Rectangle(area.Left,tickerBottom,tickerSize.Width,heightBelow);
										graphics.FillRectangle(backBrush, belowArea);
									} // If

									area.X += tickerSize.Width;
									area.Width -= tickerSize.Width;
								} // If

								excludeTicker = false;
							} // If
						} // If

						if (excludeTicker) {

							Rectangle tickerArea = new Rectangle(area.Left,area.Top,tickerSize.Width,tickerSize.Height);
							graphics.ExcludeClip(tickerArea);
						} // If
					} // If

					Canvas.DrawText(graphics, text, font, area, format, textBrush, fillBack ? backBrush : Brushes.Transparent);
				} // If
			} finally {

				if (disposeBack)
					Canvas.DisposeBrush(ref backBrush);

				if (disposeText)
					Canvas.DisposeBrush(ref textBrush);
			} // try-finally
		} // Draw

		public override void GetUsage(CydaRo.SDK.Analytics.Usage usage) {
			base.GetUsage(usage);
			this.m_pluginList.GetUsage(usage);
		} // GetUsage

		public override ObjectInstanceData CreateData() {
			return new TextOverlayInstance(this);
		} // CreateData

		public override bool AllowChart {
			get { return false; }
		} // AllowChart

		public override void DrawLegendSquare(Graphics g, IDisplayInfo displayInfo, Rectangle rcSquare, OverlayInstance instance, int nIndex, int nBar, Color clrDefault, Brush brBack) {
			throw new PSSDKException(PSSDKExceptionCode.NotSupported);
		} // DrawLegendSquare

		public override bool HasBars {
			get { return false; }
		} // HasBars

		public override bool HasDisplayText {
			get { return true; }
		} // HasDisplayText

		public override bool HasLegendSquare {
			get { return false; }
		} // HasLegendSquare

		public override bool HasValueAxis {
			get { return false; }
		} // HasValueAxis
		
		/// <summary>
		/// Gets the plugin item.
		/// </summary>
		/// <value>The item.</value>
		public override PluginItem Item { get { return ah; } }
		
		// IPluginParent API
		public PluginList ChildPlugins {
			get { return this.m_pluginList; }
			set {
				if (value == null)
					throw new PSSDKException(PSSDKExceptionCode.InvalidObject);

				this.m_pluginList = value;
				this.m_pluginList.Parent = this;
			} // set
		} // ChildPlugins
		
		// IPluginListParent API
		public PluginListItem[] ListItems {
			get { return ai; }
		} // ListItems

		// Object API
		/// <summary>
		/// Clears this instance.
		/// </summary>
		public override void Clear() {
			if (this.m_pluginList == null)
				this.m_pluginList = new PluginList(this);

			base.Clear();

			this.m_alignment = StringAlignment.Far;
			this.m_nDecimalPlaces = 2;
			this.m_style = TextOverlayStyle.ShowUpdates;
			this.m_pluginList.SetPlugin(0, PluginItems.CloseValue);
			this.m_pluginList.SetPlugin(1, PluginItems.DefaultColorValue);
			this.m_pluginList.SetPlugin(2, PluginItems.DefaultColorValue);
		} // Clear

		/// <summary>
		/// Copies the specified o.
		/// </summary>
		/// <param name="o">The o.</param>
		/// <param name="bSet">if set to <c>true</c> [b set].</param>
		/// <param name="bTotal">if set to <c>true</c> [b total].</param>
		public override void Copy(object o, bool bSet, bool bTotal) {

			TextOverlay g = o as TextOverlay;

			base.Copy(o, bSet, bTotal);
			this.m_alignment = g.m_alignment;
			this.m_nDecimalPlaces = g.m_nDecimalPlaces;
			this.m_style = g.m_style;

			if (bTotal)
				this.ChildPlugins = g.m_pluginList.Clone(bSet, true) as PluginList;
		} // Copy
		
		/// <summary>
		/// Gets or sets the alignment.
		/// </summary>
		/// <value>The alignment.</value>
		[DefaultValue(typeof(StringAlignment), "Far")]
		public StringAlignment Alignment {
			get { return this.m_alignment; }
			set { this.m_alignment = value; }
		} // Alignment
		
		/// <summary>
		/// Gets or sets the decimal places.
		/// </summary>
		/// <value>The decimal places.</value>
		[DefaultValue(2)]
		public int DecimalPlaces {
			get { return this.m_nDecimalPlaces; }
			set { this.m_nDecimalPlaces = value; }
		} // DecimalPlaces

		/// <summary>
		/// Gets or sets a value indicating whether [show updates].
		/// </summary>
		/// <value><c>true</c> if [show updates]; otherwise, <c>false</c>.</value>
		[DefaultValue(true)]
		public bool ShowUpdates {
			get {
				return (this.m_style & TextOverlayStyle.ShowUpdates) != 0;
			} // get
			set {
				this.SetStyle(TextOverlayStyle.ShowUpdates, value);
			} // set
		} // ShowUpdates

		/// <summary>
		/// Gets or sets a value indicating whether [use ticker colors].
		/// </summary>
		/// <value><c>true</c> if [use ticker colors]; otherwise, <c>false</c>.</value>
		[DefaultValue(false)]
		public bool UseTickerColors {
			get {
				return (this.m_style & TextOverlayStyle.UseTickerColors) != 0;
			} // get
			set {
				this.SetStyle(TextOverlayStyle.UseTickerColors, value);
			} // set
		} // UseTickerColors

		/// <summary>
		/// Gets the type of the sort.
		/// </summary>
		/// <value>The type of the sort.</value>
		public override SortValueType SortType {
			get {
				ValuePlugin valuePlugin = this.m_pluginList[0] as ValuePlugin;

				if (valuePlugin != null && valuePlugin.IsNumeric)
					return SortValueType.Numeric;

				return SortValueType.Text;
			} // get
		} // SortType

		/// <summary>
		/// Gets the topic id.
		/// </summary>
		/// <value>The topic id.</value>
		public override int TopicId {
			get { return 1070; }
		} // TopicId

		/// <summary>
		/// Gets the values count.
		/// </summary>
		/// <value>The values count.</value>
		public override int ValuesCount {
			get { return 0; }
		} // ValuesCount

		/// <summary>
		/// Updates the sort value.
		/// </summary>
		/// <param name="draw">The draw.</param>
		public override void UpdateSortValue(IChartDraw draw) { }

		/// <summary>
		/// Gets or sets the private style.
		/// </summary>
		/// <value>The private style.</value>
		[ReadOnly(true)]
		public TextOverlayStyle PrivateStyle {
			get { return this.m_style; }
			set { this.m_style = value; }
		} // PrivateStyle

		/// <summary>
		/// Sets or clears the specified style flag.
		/// </summary>
		/// <param name="style">The style flag.</param>
		/// <param name="value">if set to <c>true</c> the flag is set; otherwise it is cleared.</param>
		private void SetStyle(TextOverlayStyle style, bool value) {

			if (value)
				this.m_style |= style;
			else
				this.m_style &= ~style;
		} // SetStyle

		/// <summary>
		/// Gets or sets the text box style.
		/// </summary>
		/// <value>The text box style.</value>
		[ReadOnly(true)]
		public TextOverlayStyle TextBoxStyle {
			get { return this.m_style; }
			set { this.m_style = value; }
		} // TextBoxStyle

		public override string GetExtendedText(CydaRo.SDK.Plugins.OverlayInstance instance, CydaRo.SDK.IDisplayInfo displayInfo) {
			
			string aft = this.BuildApplyToName(instance, displayInfo);
			string sn = this.ShortName;

			if ( !string.IsNullOrEmpty(sn))
				sn += PSString.ColonSpace;

			string text = this.m_pluginList.GetText(0, 0, PSSDK.ExprLevels, false);
			return (aft + sn + text + Strings.sTextBoxSuffix);
		} // GetExtendedText

		public override string GetLegend(CydaRo.SDK.Plugins.OverlayInstance instance, CydaRo.SDK.IDisplayInfo displayInfo) {

			if (instance == null || displayInfo == null)
				return string.Empty;

			string sn = this.ShortName;

			if ( !string.IsNullOrEmpty(sn))
				return sn;

			string aft = this.BuildApplyToName(instance, displayInfo);
			string text = this.m_pluginList.GetText(0, 0, PSSDK.ExprLevels, false);
			return (aft + text);
		} // GetLegend

		public override string GetText() {

			string text = this.m_pluginList.GetText(0, 0, PSSDK.ExprLevels, false);
			return (text + Strings.sTextBoxSuffix);
		} // GetText

		public override IPluginForm CreateForm() {

			switch (this.PaneType) {
				case ChartPaneType.Box:
					return new CydaRo.Client.FEZAV.EditControl(new TextPropertyForm(this.m_pluginList));

				default:
					return null;
			} // switch
		} // CreateForm
				
		/// <summary>
		/// Evaluates the text and colors of the instance.
		/// </summary>
		/// <param name="instance">The instance.</param>
		/// <param name="displayInfo">The display info.</param>
		/// <param name="force">if set to <c>true</c> the colors are evaluated even if the text is unchanged.</param>
		private void Evaluate(OverlayInstance instance, IDisplayInfo displayInfo, bool force) {

			TextOverlayInstance textInstance = instance as TextOverlayInstance;
			int dataIndex = instance.DataIndex;
			TextOverlayData data = textInstance.TextBoxData;

			if (data == null)
				return;

			CydaRo.SDK.Analytics.Evaluation evaluation = displayInfo.Evaluation;
			int oldDecimalPlaces = evaluation.DecimalPlaces;
			CydaRo.SDK.Plugins.IBars oldBars = evaluation.Bars;
			CydaRo.SDK.Analytics.ISeries oldValues = evaluation.EvaluationValues;
			bool failed = true;
			Color backColor = data.BackColor;
			Color textColor = data.TextColor;
			CydaRo.SDK.Analytics.ISeries series = null;
			
			try {

				IBars bars = (dataIndex == -1) ? null : displayInfo.Bars(dataIndex);
				ValuePlugin source = this.m_pluginList[0] as ValuePlugin;
				ValuePlugin backPlugin = this.m_pluginList[1] as ValuePlugin;
				ValuePlugin textPlugin = this.m_pluginList[2] as ValuePlugin;
				evaluation.Bars = bars;
				evaluation.DecimalPlaces = this.m_nDecimalPlaces;
				int count = 1;
				
				if (source != null && backPlugin != null && textPlugin != null &&
					CydaRo.SDK.Analytics.Series.Fill(ref series, ((CydaRo.SDK.Plugins.EvaluationPlugin) source).SeriesType, evaluation, ref count, source, 0)) {

					failed = false;
					data.Error = false;
					string newText = series.GetAsString(0, this.m_nDecimalPlaces);
					string oldText = data.DisplayText;
					bool changed = (String.Compare(oldText, newText, false) != 0);

					if (changed || force || !backPlugin.IsConstant || !textPlugin.IsConstant) {
						
						if (source.IsNumeric)
							data.SortValue = series.GetAsDouble(0);
						
						if (changed) {

							data.Text = newText;

							if ( !string.IsNullOrEmpty(oldText) && !source.IsConstant)
								data.LastUpdate = Environment.TickCount & int.MaxValue;
						} // If

						evaluation.EvaluationValues = series;
						evaluation.EvaluateColor(out backColor, backPlugin, 0);
						evaluation.EvaluateColor(out textColor, textPlugin, 0);
					} // If
				} else {

					data.Error = true;
				} // If
			} catch {
				
				if (failed)
					data.Error = true;
			} finally {
				
				if (series != null)
					series.Dispose();
				
				evaluation.Bars = oldBars;
				evaluation.DecimalPlaces = oldDecimalPlaces;
				evaluation.EvaluationValues = oldValues;
				data.BackColor = backColor;
				data.TextColor = textColor;
			} // try-finally
		} // Evaluate

		/// <summary>
		/// Scrolls the bars.
		/// </summary>
		/// <param name="instance">The instance.</param>
		/// <param name="displayInfo">The display info.</param>
		/// <param name="barScroll">The bar scroll.</param>
		/// <param name="nNewBars">The number of new bars.</param>
		public override void ScrollBars(CydaRo.SDK.Plugins.OverlayInstance instance, IDisplayInfo displayInfo, CydaRo.SDK.Plugins.BarScroll barScroll, int nNewBars) {
			this.Evaluate(instance, displayInfo, true);
		} // ScrollBars

		/// <summary>
		/// Updates the bars.
		/// </summary>
		/// <param name="instance">The instance.</param>
		/// <param name="displayInfo">The display info.</param>
		/// <param name="nChangedBars">The number of changed bars.</param>
		public override void UpdateBars(CydaRo.SDK.Plugins.OverlayInstance instance, IDisplayInfo displayInfo, int nChangedBars) {
			this.Evaluate(instance, displayInfo, false);
		} // UpdateBars
		
	} // TextOverlay

} // GALNENIA.Overlays.Basic.Text
