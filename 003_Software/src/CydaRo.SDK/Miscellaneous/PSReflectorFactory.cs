using System;

namespace CydaRo.SDK
{
	/// <summary>
	/// Creates objects through their parameterless constructor, public or not.
	/// </summary>
	public static class PSReflectorFactory
	{
		public static object NewInstance(Type type)
		{
			return Activator.CreateInstance(type, true);
		}
	}
}
