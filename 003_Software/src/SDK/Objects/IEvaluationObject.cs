using CydaRo.SDK.Analytics;

namespace CydaRo.SDK.Objects
{
	/// <summary>
	/// A library object that evaluates to a series.
	/// </summary>
	public interface IEvaluationObject	: INamedObject, IEvaluator
	{
	}
}
