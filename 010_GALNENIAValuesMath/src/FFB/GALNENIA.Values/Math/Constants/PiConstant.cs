using System;
using CydaRo.SDK;
using CydaRo.SDK.Plugins;

namespace GALNENIA.Values.Math.Constants
{
	/// <summary>
	/// Plugin giving the number pi
	/// </summary>
	[Serializable]
	public class PiConstant : ConstantNumberValue
	{
		public const long TypeStyles = 2305843009213693954L;

		public static readonly PluginItem A = new PluginItem(typeof(PiConstant), PluginType.Value, Properties.Resources.sPiValue, TypeStyles);

		public override PluginItem Item { get { return PiConstant.A; } }
		protected override string TextFormat { get { return Properties.Resources.sPiFormat; } }
		public override int TopicId { get { return 8120; } }
		protected override double Value { get { return System.Math.PI; } }
	}
}
