using System;
using System.Drawing;
using System.Linq;
using A;
using CydaRo.Client;
using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Plugins;
using Xunit;

namespace CydaRo.Tests
{
	/// <summary>A value with one input of each kind the client gives a default to: a colour, a length, a price.</summary>
	public sealed class Holder : ValuePlugin, IPluginListParent
	{
		public static readonly PluginItem TheItem = new PluginItem(typeof(Holder), PluginType.Value, "Holder", 2L);
		static readonly PluginListItem[] items =
		{
			new PluginListItem(PluginType.Value, "Color", PluginListItemStyle.Normal, ValuePlugin.ColorTypes),
			new PluginListItem(PluginType.Value, "Length", PluginListItemStyle.Normal, ValuePlugin.LengthTypes),
			new PluginListItem(PluginType.Value, "Price", PluginListItemStyle.Normal, new TypeStyles(0x4L)),
		};

		public Holder() { ChildPlugins = new PluginList(this); }
		public PluginList ChildPlugins { get; private set; }
		public PluginListItem[] ListItems { get { return items; } }
		public override PluginItem Item { get { return TheItem; } }
		public override bool Evaluate(Evaluation evaluation) { return false; }
		public override void GetUsage(Usage usage) { }
	}

	[Collection("Client")]
	public class BasicValuesTests : IDisposable
	{
		readonly TestHost host;
		readonly GivenBars bars = new GivenBars(
			new double[] { 5, 6, 2, 5, 100 }, new double[] { 5, 7, 3, 6, 200 }, new double[] { 5, 9, 4, 4, 300 }, new double[] { 5, 8, 5, 8, 400 });

		public BasicValuesTests(ClientFixture fixture)
		{
			host = new TestHost(fixture.Folder);
			fixture.Clear();
			Start(host);
		}

		public void Dispose()
		{
			Stop();
			Assert.Empty(host.Errors);
		}

		/// <summary>The client started for the host as the program starts it.</summary>
		internal static void Start(TestHost host)
		{
			PSSDK.PluginHost = host;
			ClientEnvironment.Initialize(ClientType.FullSupport);
			PSSDK.SetActive(true);
		}

		internal static void Stop()
		{
			PSSDK.SetActive(false);
			ClientEnvironment.Shutdown();
			PSSDK.PluginHost = null;
		}

		/// <summary>The series a value computes for the bars asked for, newest first, as an overlay fills it.</summary>
		ISeries Calc(Plugin value, int count, IBars from)
		{
			ISeries results = null;
			Evaluation evaluation = new Evaluation(false) { Bars = from };
			Series.Fill(ref results, ((EvaluationPlugin)value).SeriesType, evaluation, ref count, (IEvaluator)value, 0);
			return results;
		}

		double[] Numbers(Plugin value, int count)
		{
			ISeries results = Calc(value, count, bars);
			return Enumerable.Range(0, results.Filled).Select(i => Math.Round(results.GetAsDouble(i), 6)).ToArray();
		}

		static ValuePlugin New(PluginItem item)
		{
			ValuePlugin value = (ValuePlugin)Activator.CreateInstance(item.Type);
			value.Clear();
			return value;
		}

		[Fact]
		public void ClientGivesEachInputKindItsDefaultValue()
		{
			Holder holder = new Holder();
			PSSDK.PluginManager.SetDefaultPlugin(holder, 0, 1);
			PSSDK.PluginManager.SetDefaultPlugin(holder, 1, 0);
			PSSDK.PluginManager.SetDefaultPlugin(holder, 2, 2);
			Assert.Equal(Color.Red.ToArgb(), ((ColorSeries)Calc(holder.GetPlugin(0), 1, bars))[0].ToArgb());
			Assert.Equal(new[] { 10.0, 10 }, Numbers(holder.GetPlugin(1), 2));
			Assert.Equal(new[] { 6.0, 7, 9 }, Numbers(holder.GetPlugin(2), 3));
			Assert.Equal("High", holder.GetPlugin(2).Text);
		}

		[Fact]
		public void ClientGivesEachDateAndTimeKindItsConstant()
		{
			var kinds = new (InputType, object)[]
			{
				(InputType.Date, DateTime.Today), (InputType.Time, DateTime.Today), (InputType.DateTime, DateTime.Today),
				(InputType.TimeSpan, TimeSpan.Zero), (InputType.DayOfWeek, (int)DayOfWeek.Monday),
				(InputType.Month, (int)CydaRo.SDK.Controls.Month.January), (InputType.MarketSession, (int)MarketSession.Regular),
			};
			foreach (var (kind, value) in kinds)
			{
				CydaRo.Client.Objects.Input input = new CydaRo.Client.Objects.Input { InputType = kind };
				ISeries results = Calc(input.Value, 3, bars);
				Assert.Equal(Enumerable.Repeat(Convert.ToString(value), 3), Enumerable.Range(0, results.Filled).Select(i => results.GetAsString(i, 0)));
			}
		}

		[Fact]
		public void TrueFalseConstantIsTickedAndUntickedOnItsPage()
		{
			ValuePlugin constant = New(PluginItems.TrueFalseConstant);
			PluginPropertyListForm form = (PluginPropertyListForm)constant.CreateForm();
			form.Plugin = constant;
			form.UpdateData(false);
			CheckboxPropertyItem condition = (CheckboxPropertyItem)form.GetItem(0);
			Assert.False(condition.Check);
			condition.Check = true;
			form.UpdateData(true);
			Assert.Equal("True", constant.Text);
			Assert.True(((BoolSeries)Calc(constant, 1, bars))[0]);
			condition.Check = false;
			form.UpdateData(true);
			Assert.Equal("False", constant.Text);
		}

		[Fact]
		public void ValuesComputeTheirSeriesFromTheBarsGiven()
		{
			Assert.Equal(new[] { 5.0, 6, 4, 8 }, Numbers(New(PluginItems.CloseValue), 4));
			Assert.Equal(new[] { 100.0, 200 }, Numbers(New(PluginItems.VolumeValue), 2));

			ValuePlugin stochastic = New(PluginItems.StochasticValue);
			((IPluginListParent)stochastic).ChildPlugins.SetNumericPlugin(0, 3);
			Assert.Equal(new[] { 42.857143, 50 }, Numbers(stochastic, 2));

			ValuePlugin gradient = New(PluginItems.MidpointGradientValue);
			PluginList inputs = ((IPluginListParent)gradient).ChildPlugins;
			PSSDK.PluginManager.SetPlugin(gradient, 0, PluginItems.CloseValue);
			inputs.SetNumericPlugin(1, 4);
			inputs.SetNumericPlugin(2, 8);
			ColorSeries colors = (ColorSeries)Calc(gradient, 4, bars);
			Assert.Equal(new[] { Color.FromArgb(255, 128, 0), Color.Yellow, Color.Red, Color.Green }.Select(c => c.ToArgb()),
				Enumerable.Range(0, colors.Filled).Select(i => colors[i].ToArgb()));
		}

		[Fact]
		public void NoSeriesWithoutTheBarsNeeded()
		{
			Assert.Equal(0, Calc(New(PluginItems.CloseValue), 2, null).Filled);
			ValuePlugin stochastic = New(PluginItems.StochasticValue);
			Assert.Equal(0, Calc(stochastic, 1, bars).Filled);
		}
	}
}
