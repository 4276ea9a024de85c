/*
 * Library object kinds with explicit values. MaxType is 11, one more than Workspace, which is the
 * last of the eleven kinds numbered 0 to 10; Named sits above it at 12.
 */
using System;
using System.Reflection;

namespace CydaRo.SDK.Objects
{
	/// <summary>
	/// Summary description for ObjectType.
	/// </summary>
	[Serializable, Obfuscation(Exclude = true)]
	public enum ObjectType
	{
		Cell		= 0,
		Group		= 1,
		Library		= 2,
		Market		= 3,
		Provider	= 4,
		Screen		= 5,
		Signal		= 6,
		SymbolList	= 7,
		Value		= 8,
		Window		= 9,
		Workspace	= 10,
		MaxType		= 11,
		Named		= 12,
	}
}
