/*
 * Numbers the messages passed to IMessageHandler.OnMessage; members from Deactivated to
 * UserDefined have explicit values 0 to 26.
 */
using System.Reflection;
using Microsoft.Win32;
using CydaRo.SDK;
using CydaRo.SDK.Links;

namespace CydaRo.SDK.Messages
{
	/// <summary>
	/// Summary description for MessageCode.
	/// </summary>
	[Obfuscation(Exclude = true)]
	public enum MessageCode : int
	{
		Deactivated		 = 0,
		DisplayInfoChanged = 1,
		EnterForm		 = 2,
		GetDataLink		= 3,
		IntervalChanged	= 4,
		IsObjectUsed	= 5,
		LeaveForm	  = 6,
		ObjectChanged	= 7,
		ObjectRenamed	= 8,
		ObjectUpdated	= 9,
		RemoveCellLink	= 10,
		RemoveDataLink	 = 11,
		SetInterval	   = 12,
		SetSymbol		 = 13,
		SetSymbolList	 = 14,
		SettingsChanged	 = 15,
		SwapCellLink	 = 16,
		SwapDataLink	 = 17,
		SwapObject		 = 18,
		SymbolChanged	 = 19,
		SymbolListChanged	 = 20,
		SystemColorChanged	= 21,
		UpdateCellLink	  = 22,
		UpdateClipState	 = 23,
		UpdateDataLink	  = 24,
		UpdateUI			= 25,
		UserDefined		= 26,
		/// <summary>
		/// These members take implicit values that continue from UserDefined = 26: FontSizeChanged
		/// is 27, ResetWorkspace 28, ControlLoaded 29, ObjectModified 30 and SetActive 31.
		/// Inserting a member here shifts every value after it.
		/// </summary>
		FontSizeChanged,
		ResetWorkspace,
		ControlLoaded,
		ObjectModified,
		SetActive,
	}
}
