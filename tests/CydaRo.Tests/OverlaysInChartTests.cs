using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using A;
using CydaRo.Client.Objects;
using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Controls;
using CydaRo.SDK.MessageLog;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Plugins;
using Xunit;

namespace CydaRo.Tests
{
	/// <summary>
	/// The overlays of GALNENIA.Overlays.Basic added to a pane of the chart cell the way the program adds them (the chart's
	/// settings, its pane's overlay dialog, the overlay's settings), over the bars the ASCII provider reads, painted into a bitmap.
	/// </summary>
	[Collection("Client")]
	public class OverlaysInChartTests
	{
		const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
		readonly ClientFixture fixture;
		readonly string data;

		public OverlaysInChartTests(ClientFixture fixture)
		{
			this.fixture = fixture;
			foreach (string folder in Directory.GetDirectories(fixture.Folder))
				if (folder != fixture.Plugins)
					Directory.Delete(folder, true);
			data = Path.Combine(fixture.Folder, "Daily");
			Directory.CreateDirectory(data);
			File.WriteAllLines(Path.Combine(data, "ABC.txt"), Enumerable.Range(0, 120).Select(i =>
			{
				double open = 10 + i % 10, close = open + (i % 2 == 0 ? 1 : -1);
				return string.Format(CultureInfo.InvariantCulture, "{0:MM/dd/yyyy},{1},{2},{3},{4},{5}",
					new DateTime(2020, 1, 1).AddDays(i), open, Math.Max(open, close) + 1, Math.Min(open, close) - 1, close, 100 + i);
			}));
		}

		static void Settle(CellPlugin chart)
		{
			System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
			do
			{
				Application.DoEvents();
				Thread.Sleep(20);
			}
			while (watch.ElapsedMilliseconds < 300 || (watch.ElapsedMilliseconds < 10000 && ((Tracker)((dynamic)chart).Tracker).DisplayInfo.IsRequestPending));
		}

		/// <summary>The chart's canvas painted into a bitmap as the window paints it.</summary>
		static Bitmap Paint(CellPlugin chart)
		{
			object control = chart.Control;
			Control canvas = (Control)control.GetType().GetProperty("PlotInfo").GetValue(control, null);
			Bitmap bitmap = new Bitmap(canvas.Width, canvas.Height);
			using (PaintEventArgs e = new PaintEventArgs(Graphics.FromImage(bitmap), new Rectangle(Point.Empty, canvas.Size)))
				canvas.GetType().GetMethod("OnPaint", Any).Invoke(canvas, new object[] { e });
			return bitmap;
		}

		static object Get(object o, string sName)
		{
			for (Type type = o.GetType(); type != null; type = type.BaseType)
			{
				FieldInfo field = type.GetField(sName, Any | BindingFlags.DeclaredOnly);
				if (field != null)
					return field.GetValue(o);
			}
			throw new MissingMemberException(o.GetType().Name, sName);
		}

		static Control Find(Control root, string sType)
		{
			foreach (Control child in root.Controls)
			{
				Control found = (child.GetType().Name == sType) ? child : Find(child, sType);
				if (found != null)
					return found;
			}
			return null;
		}

		static string[] Errors()
		{
			MessageFilter filter = new MessageFilter();
			filter.RequiredStyle = MessageStyle.Error;
			using (IVirtualCollection<IMessage> errors = ClientEnvironment.Messages.GetMessages(filter))
				return Enumerable.Range(0, errors.Count).Select(i => errors.MoveIndex(i).Message).ToArray();
		}

		/// <summary>The pane's part of the canvas left of its value axis.</summary>
		static Rectangle Plot(dynamic pane)
		{
			Rectangle area = pane.Pane.Bounds;
			area.Width = pane.Pane.OverlayArea.RangeArea.Right - area.Left;
			return area;
		}

		/// <summary>The points of the area below its legend line in the colors given, or in none of the chart's black, gray and white.</summary>
		static List<Point> Ink(Bitmap bitmap, Rectangle area, params Color[] colors)
		{
			int[] argbs = colors.Length > 0 ? colors.Select(c => c.ToArgb()).ToArray() : null;
			int[] chart = { Color.Black.ToArgb(), Color.Gray.ToArgb(), Color.White.ToArgb() };
			List<Point> points = new List<Point>();
			for (int x = area.Left; x < area.Right; x++)
				for (int y = area.Top + 16; y < area.Bottom; y++)
				{
					int argb = bitmap.GetPixel(x, y).ToArgb();
					if (argbs != null ? argbs.Contains(argb) : !chart.Contains(argb))
						points.Add(new Point(x, y));
				}
			return points;
		}

		[Fact]
		public void EveryOverlayTheChartOffersIsAddedThroughItsPaneDialogAndDraws()
		{
			MainForm main = new MainForm(fixture.Folder);
			Program.Start(main);
			main.Show();
			try
			{
				ProviderObject files = (ProviderObject)ClientEnvironment.ObjectManager.CreateObject(null, ObjectType.Provider, "Files");
				((dynamic)files.Provider).GetObject(0).RootPath = data;
				MarketObject market = (MarketObject)ClientEnvironment.ObjectManager.CreateObject(null, ObjectType.Market, "Stocks");
				market.Schedule = Enumerable.Repeat("0,114,2,78,0,96", 7).ToArray();
				WorkspaceObject workspace = (WorkspaceObject)PSSDK.ClientManager.Workspace;
				workspace.Symbol = null;
				workspace.SymbolText = "ABC";
				workspace.Interval = Interval.Daily;
				workspace.DataSource = files;
				main.NewWindow();
				WindowForm window = (WindowForm)main.ActiveMdiChild;
				CellPlugin chart = (CellPlugin)window.FocusItem.Cell;
				Settle(chart);
				dynamic pane = ((dynamic)chart).ChartPanes[0];

				// the overlay kinds a chart pane's overlay takes: all but Text, which is for boxes
				List<PluginItem> kinds = new List<PluginItem>();
				PSSDK.PluginManager.ForEachPlugin(PluginType.Overlay, ((Overlay)pane.Overlays[0]).GetChildStyles(0), kinds.Add);
				Assert.Equal(new[] { PluginNames.AreaFillOverlay, PluginNames.BarOverlay, PluginNames.CandlestickOverlay, PluginNames.ConditionOverlay,
					PluginNames.ConditionFillOverlay, PluginNames.HistogramOverlay, PluginNames.LineOverlay, PluginNames.PointLineOverlay,
					PluginNames.RangeFillOverlay, PluginNames.ThresholdFillOverlay, PluginNames.ValueGaugeOverlay }, kinds.Select(k => k.Name).OrderBy(s => s));

				// Cell > Settings..., the pane opened from the Panes page, New overlay of each kind, OK to each dialog
				int nAdded = 0;
				bool bPaneOpened = false;
				EventHandler idle = null;
				idle = delegate
				{
					Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
					if (top == null)
						return;
					Control settings = Find(top, "OS");
					if (settings != null && bPaneOpened)
					{
						Application.Idle -= idle;
						top.AcceptButton.PerformClick();
					}
					else if (settings != null)
					{
						bPaneOpened = true;
						CellGrid panes = (CellGrid)Get(settings, "panesGrid");
						panes.ActiveRowIndex = 0;
						panes.GetType().GetMethod("OnKeyDown", Any, null, new[] { typeof(KeyEventArgs) }, null).Invoke(panes, new object[] { new KeyEventArgs(Keys.Return) });
					}
					else if (top.GetType().Name == "ChartDialogForm" && nAdded < kinds.Count)
						((ToolStrip)Get(top, "emitterTools")).Items["newToolStripButton"].PerformClick();
					else if (top.GetType().Name == "ChartDialogForm")
						top.AcceptButton.PerformClick();
					else
					{
						((ComboBox)Get(top, "pluginComboBox")).SelectedItem = kinds[nAdded++];
						top.AcceptButton.PerformClick();
					}
				};
				Application.Idle += idle;
				window.EditCell();
				Application.Idle -= idle;
				Assert.Equal(kinds.Select(k => k.Name), Enumerable.Range(1, kinds.Count).Select(n => ((Overlay)pane.Overlays[n]).OverlayPlugin.Item.Name));

				// each drawn alone in the pane, the chart at 800 by 400
				((Control)chart.Control).Size = new Size(800, 400);
				for (int n = 0; n <= kinds.Count; n++)
					pane.SetObjectEnabled(pane.Overlays[n], false);
				Overlay threshold = null;
				for (int n = 1; n <= kinds.Count; n++)
				{
					Overlay overlay = pane.Overlays[n];
					pane.SetObjectEnabled(overlay, true);
					((dynamic)chart).UpdateCell();
					Settle(chart);
					using (Bitmap bitmap = Paint(chart))
						Assert.True(Ink(bitmap, Plot(pane)).Count > 50, overlay.OverlayPlugin.Item.Name);
					if (overlay.OverlayPlugin.Item.Name == PluginNames.ThresholdFillOverlay)
						threshold = overlay;
					else
						pane.SetObjectEnabled(overlay, false);
				}

				// the threshold fill's lower fill made solid on its settings page's drop-down fills below the lower threshold down to the value
				ChartFillPlugin lower = (ChartFillPlugin)((IPluginListParent)threshold.OverlayPlugin).ChildPlugins[5];
				PluginPropertyListForm page = (PluginPropertyListForm)lower.CreateForm();
				using (Form host = new Form())
				{
					host.Controls.Add(page);
					host.Show();
					page.Plugin = lower;
					page.UpdateData(false);
					Cell fillType = ((PropertyItem)page.GetItem(0)).Cell;
					using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 })
					{
						timer.Tick += delegate
						{
							DropDownForm drop = Application.OpenForms.OfType<DropDownForm>().FirstOrDefault();
							if (drop == null)
								return;
							timer.Stop();
							((ListBox)drop.Control).SelectedValue = FillType.Solid;
							drop.DoClose(DialogResult.OK);
						};
						timer.Start();
						fillType.GetType().GetMethod("LaunchDropDown", Any).Invoke(fillType, new object[] { new Rectangle(0, 0, 100, 20), Point.Empty });
					}
					page.UpdateData(true);
				}
				Assert.Equal(FillType.Solid, lower.FillType);
				((dynamic)chart).UpdateCell();
				Settle(chart);
				using (Bitmap bitmap = Paint(chart))
				{
					Rectangle plot = Plot(pane);
					List<Point> fill = Ink(bitmap, plot, Color.LightCoral);
					ILookup<int, int> line = Ink(bitmap, plot, Color.Blue).ToLookup(pt => pt.X, pt => pt.Y);
					Assert.NotEmpty(fill);
					Assert.DoesNotContain(fill, pt => !Enumerable.Range(pt.X - 4, 9).Any(x => line[x].Any(y => y >= pt.Y - 1)));
				}
				Assert.Empty(Errors());
			}
			finally
			{
				main.Dispose();
				Program.Stop();
			}
		}
	}
}
