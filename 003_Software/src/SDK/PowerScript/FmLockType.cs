using System;

namespace CydaRo.SDK.PowerScript
{
	/// <summary>
	/// Framework classes that have a lock name of their own.
	/// </summary>
	[Serializable]
	public enum FmLockType
	{
		LineRenderer,
		PointRenderer,
	}
}
