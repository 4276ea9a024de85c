using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CydaRo.SDK;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Controls;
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
			fixture.Clear();
			data = Path.Combine(fixture.Folder, "Daily");
			Directory.CreateDirectory(data);
			ChartCellTests.Bars(data, "ABC", 120, 10);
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
			using (ChartCellTests.Run run = new ChartCellTests.Run(fixture.Folder, data, "ABC"))
			{
				CellPlugin chart = run.NewChart();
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
					Control settings = BasicCellsTests.Find<Control>(top, c => c.GetType().Name == "OS");
					if (settings != null && bPaneOpened)
					{
						Application.Idle -= idle;
						top.AcceptButton.PerformClick();
					}
					else if (settings != null)
					{
						bPaneOpened = true;
						CellGrid panes = (CellGrid)ChartCellTests.Get(settings, "panesGrid");
						panes.ActiveRowIndex = 0;
						panes.GetType().GetMethod("OnKeyDown", Any, null, new[] { typeof(KeyEventArgs) }, null).Invoke(panes, new object[] { new KeyEventArgs(Keys.Return) });
					}
					else if (top.GetType().Name == "ChartDialogForm" && nAdded < kinds.Count)
						((ToolStrip)ChartCellTests.Get(top, "emitterTools")).Items["newToolStripButton"].PerformClick();
					else if (top.GetType().Name == "ChartDialogForm")
						top.AcceptButton.PerformClick();
					else
					{
						((ComboBox)ChartCellTests.Get(top, "pluginComboBox")).SelectedItem = kinds[nAdded++];
						top.AcceptButton.PerformClick();
					}
				};
				Application.Idle += idle;
				run.Window.EditCell();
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
					ChartCellTests.Settle(chart);
					using (Bitmap bitmap = ChartCellTests.Paint(chart))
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
				ChartCellTests.Settle(chart);
				using (Bitmap bitmap = ChartCellTests.Paint(chart))
				{
					Rectangle plot = Plot(pane);
					List<Point> fill = Ink(bitmap, plot, Color.LightCoral);
					ILookup<int, int> line = Ink(bitmap, plot, Color.Blue).ToLookup(pt => pt.X, pt => pt.Y);
					Assert.NotEmpty(fill);
					Assert.DoesNotContain(fill, pt => !Enumerable.Range(pt.X - 4, 9).Any(x => line[x].Any(y => y >= pt.Y - 1)));
				}

				// with its upper and lower lines shown it is drawn over every bar, the white lines across the whole plot
				((dynamic)threshold.OverlayPlugin).ShowUpperLine = true;
				((dynamic)threshold.OverlayPlugin).ShowLowerLine = true;
				((dynamic)chart).UpdateCell();
				ChartCellTests.Settle(chart);
				using (Bitmap bitmap = ChartCellTests.Paint(chart))
				{
					Rectangle plot = Plot(pane);
					Assert.Equal(plot.Width, Ink(bitmap, plot, Color.White).Select(pt => pt.X).Distinct().Count());
					Assert.NotEmpty(Ink(bitmap, new Rectangle(plot.Left, plot.Top, plot.Width / 4, plot.Height), Color.Blue));
				}
				Assert.Empty(ChartCellTests.Errors());
			}
		}
	}
}
