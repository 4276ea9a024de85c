using CydaRo.SDK.Objects;

namespace CydaRo.Client.Objects
{
	/// <summary>
	/// A library object whose value on each bar combines the results of its signal items.
	/// </summary>
	public interface ISignalObject : IEvaluationObject, IObjectParent<ISignalItem>
	{
	}
}
