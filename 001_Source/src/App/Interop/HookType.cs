namespace App.Interop
{
	/// <summary>
	/// The kinds of Windows hooks (WH_* values).
	/// </summary>
	public enum HookType
	{
		MsgFilter = -1,
		JournalRecord = 0,
		JournalPlayback = 1,
		Keyboard = 2,
		GetMessage = 3,
		CallWndProc = 4,
		Cbt = 5,
		SysMsgFilter = 6,
		Mouse = 7,
		Hardware = 8,
		Debug = 9,
		Shell = 10,
		ForegroundIdle = 11,
		CallWndProcRet = 12,
		KeyboardLowLevel = 13,
		MouseLowLevel = 14,
	}
}
