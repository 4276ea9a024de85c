namespace A
{
	/// <summary>
	/// Market editor tab pages.
	/// </summary>
	internal enum OO
	{
		A
	}

	/// <summary>
	/// Workspace editor tab pages.
	/// </summary>
	internal enum AP
	{
		A,
		B,
		C
	}

	/// <summary>
	/// Window editor tab pages.
	/// </summary>
	internal enum CQ
	{
		A
	}
}
