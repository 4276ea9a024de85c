namespace A
{
	/// <summary>
	/// Three internal members, numbered 0 to 2 by declaration order.
	/// </summary>
	enum IFB
	{
		sIsTrue,
		sIndeterminate,
		sIntegral,
	}
}
