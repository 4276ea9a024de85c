using System;
using System.Linq;
using A;
using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Plugins;
using Xunit;

namespace CydaRo.Tests
{
	/// <summary>The series a value under test is given as an input: most recent bar first, numbers or conditions.</summary>
	public sealed class Input : ValuePlugin
	{
		public static readonly PluginItem Numbers = new PluginItem(typeof(Input), PluginType.Value, "Input", 0x2100000008000003L);
		readonly double[] values;
		readonly bool conditions;

		public Input(bool conditions, params double[] values)
		{
			this.values = values;
			this.conditions = conditions;
			InstanceStyle = conditions ? 0x08000000L : 0x2100000000000003L;
		}

		public override PluginItem Item { get { return Numbers; } }
		public override Type SeriesType { get { return conditions ? typeof(BoolSeries) : typeof(DoubleSeries); } }
		public override void GetUsage(Usage usage) { }

		public override bool Evaluate(Evaluation evaluation)
		{
			ISeries results = evaluation.Results;
			int n = Math.Max(0, Math.Min(evaluation.SeriesLength, values.Length - evaluation.Bar));
			for (int i = 0; i < n; i++)
				if (conditions)
					((BoolSeries)results)[i] = values[evaluation.Bar + i] != 0;
				else
					((DoubleSeries)results)[i] = values[evaluation.Bar + i];
			results.Filled = n;
			return n > 0;
		}
	}

	[Collection("Client")]
	public class ValuesMathTests : IDisposable
	{
		readonly TestHost host;

		public ValuesMathTests(ClientFixture fixture)
		{
			host = new TestHost(fixture.Folder);
			fixture.Clear();
			BasicValuesTests.Start(host);
		}

		public void Dispose()
		{
			BasicValuesTests.Stop();
			Assert.Empty(host.Errors);
		}

		static Input N(params double[] values) { return new Input(false, values); }
		static Input B(params double[] values) { return new Input(true, values); }

		/// <summary>A value of the plug-in manager's value slot with the inputs given (null leaves one out).</summary>
		static ValuePlugin Value(string name, params Input[] inputs)
		{
			return (ValuePlugin)BasicCellsTests.ItemPlugin(PluginType.Value, name, inputs);
		}

		/// <summary>The series the value computes for the bars asked for, as an overlay fills it.</summary>
		static double[] Calc(ValuePlugin value, int bars = 2)
		{
			ISeries results = null;
			Assert.True(Series.Fill(ref results, value.SeriesType, new Evaluation(false), ref bars, value, 0));
			return Enumerable.Range(0, results.Filled).Select(i => Math.Round(results.GetAsDouble(i), 10)).ToArray();
		}

		static double[] Calc(string name, params Input[] inputs) { return Calc(Value(name, inputs)); }

		[Fact]
		public void ProviderFillsTheValueSlotTheSdkLooksValuesUpIn()
		{
			int count = 0;
			PSSDK.PluginManager.ForEachPlugin(PluginType.Value, TypeStyles.Full, item => count += item.Type.Assembly.GetName().Name == "GALNENIA.Values.Math" ? 1 : 0);
			Assert.Equal(71, count);
			Assert.Equal("LessThanOperator", PluginItems.LessThanOperator.Type.Name);
			Assert.Equal("NotDefinedConstant", PluginItems.NotDefined.Type.Name);
			Assert.Equal("PercentChangeValue", PluginItems.PercentChangeValue.Type.Name);
		}

		[Fact]
		public void Constants()
		{
			Assert.Equal(new[] { 3.1415926536, 3.1415926536 }, Calc("Pi"));
			Assert.True(Calc(Value(PluginNames.NotDefined)).All(double.IsNaN));
		}

		[Fact]
		public void Expressions()
		{
			Assert.Equal(new[] { 6.0, -1 }, Calc("Subtract", N(10, 1), N(4, 2)));
			Assert.Equal(new[] { 4.0, 0.5 }, Calc("Divide", N(12, 1), N(3, 2)));
			Assert.Equal(new[] { 8.0, 1 }, Calc("Power", N(2, 1), N(3, 2)));
			Assert.Equal(new[] { 50.0, -50 }, Calc(PluginNames.PercentChange, N(6, 2), N(4, 4)));
			Assert.Equal(new[] { 6.0, 1 }, Calc("Factorial", N(3, 1)));
		}

		[Fact]
		public void RoundKeepsThePlacesSet()
		{
			SourceEditValue round = (SourceEditValue)Value("Round", N(2.345, -1.26));
			round.Edit = 1;
			Assert.Equal(new[] { 2.3, -1.3 }, Calc(round));
			Assert.Throws<PSSDKException>(() => round.Edit = 10);
		}

		[Fact]
		public void Operators()
		{
			Assert.Equal(new[] { 1.0, 0 }, Calc(PluginNames.GreaterThanOperator, N(5, 1), N(3, 2)));
			Assert.Equal(new[] { 0.0, 1 }, Calc(PluginNames.LessThanOperator, N(5, 1), N(3, 2)));
			Assert.Equal(new[] { 1.0, 0 }, Calc("Less Than or Equal", N(3, 3), N(3, 2)));
			Assert.Equal(new[] { 1.0, 0 }, Calc("Xor", B(1, 1), B(0, 1)));
			Assert.Equal(new[] { 0.0, 1 }, Calc("Not", B(1, 0)));
			Assert.Equal(new[] { 1.0, 0 }, Calc("In Range", N(5, 11), N(1, 1), N(10, 10)));
			Assert.Equal(new[] { 0.0, 1 }, Calc("Out of Range", N(5, 11), N(1, 1), N(10, 10)));
			Assert.Equal(new[] { 7.0, 2 }, Calc(PluginNames.IfThenElseOperator, B(1, 0), N(7, 8), N(1, 2)));
		}

		[Fact]
		public void Range()
		{
			Assert.Equal(new[] { 10.0, 0 }, Calc("Clamp", N(15, -5), N(0, 0), N(10, 10)));
			Assert.Equal(new[] { 3.0, 3 }, Calc("Abs Range", N(1, 7), N(4, 4)));
			Assert.Equal(new[] { 2.0, -1 }, Calc("Ceiling", N(1.2, -1.5)));
			Assert.Equal(new[] { 1.0, -2 }, Calc("Floor", N(1.2, -1.5)));
		}

		[Fact]
		public void StatisticsOverTheirWindow()
		{
			Assert.Equal(new[] { 2.0, 8 }, Calc("Median", N(3), N(1, 9, 2, 8)));
			Assert.Equal(new[] { 5.0, 5.5 }, Calc("Midrange", N(3), N(1, 9, 2, 8)));
			Assert.Equal(new[] { 4.0, 4 }, Calc("Standard Deviation", N(2), N(2, 10, 2)));
			Assert.Equal(new[] { -1.0, -1 }, Calc("Correlation", N(3), N(1, 2, 3, 4), N(4, 3, 2, 1)));
		}

		[Fact]
		public void ASourceOfAnotherTypeIsFilledFromTheOffsetBar()
		{
			DoubleSeries results = null;
			int bars = 2;
			Assert.True(DoubleSeries.Fill(ref results, new Evaluation(false), ref bars, B(1, 0, 0, 1), 2));
			Assert.Equal(new[] { 0.0, 1 }, new[] { results[0], results[1] });
		}

		[Fact]
		public void LinearRegressionTypeIsSetInItsPropertyGrid()
		{
			ValuePlugin regression = Value("Linear Regression", N(4), N(10, 8, 6, 4));
			Assert.Equal(new[] { 10.0 }, Calc(regression, 1));
			PluginPropertyListForm form = (PluginPropertyListForm)regression.CreateForm();
			form.Plugin = regression;
			form.UpdateData(false);
			EnumPropertyItem<LinearRegressionType> type = (EnumPropertyItem<LinearRegressionType>)form.GetItem(0);
			Assert.Equal(LinearRegressionType.Value, type.Value);
			type.Value = LinearRegressionType.Slope;
			form.UpdateData(true);
			Assert.Equal(new[] { -2.0 }, Calc(regression, 1));
			type.Value = LinearRegressionType.Intercept;
			form.UpdateData(true);
			Assert.Equal(new[] { 12.0 }, Calc(regression, 1));
		}

		[Fact]
		public void Trigonometry()
		{
			Assert.Equal(new[] { 1.0, 0 }, Calc("Sine", N(Math.PI / 2, 0)));
			Assert.Equal(new[] { 1.5707963268, 0 }, Calc("Arctangent Y/X", N(1, 0), N(0, 1)));
			Assert.Equal(new[] { 3.1415926536, 0 }, Calc("Degrees to Radians", N(180, 0)));
			Assert.Equal(new[] { 0.0, 0.7615941560 }, Calc("Hyperbolic Tangent", N(0, 1)));
		}

		[Fact]
		public void MissingInputGivesNoSeries()
		{
			ISeries results = null;
			int bars = 2;
			Assert.False(Series.Fill(ref results, typeof(DoubleSeries), new Evaluation(false), ref bars, Value("Subtract", N(1, 2), null), 0));
			Assert.Equal(0, results.Filled);
			Assert.False(Series.Fill(ref results, typeof(DoubleSeries), new Evaluation(false), ref bars, Value("Median", null, N(1, 2, 3)), 0));
		}
	}
}
