namespace CydaRo.SDK
{
	/// <summary>
	/// Fixed names the SDK gives its objects.
	/// </summary>
	internal static class PSResources
	{
		public const string ObjectInstanceDataType = "CydaRo.SDK.ObjectInstanceData";
	}
}
