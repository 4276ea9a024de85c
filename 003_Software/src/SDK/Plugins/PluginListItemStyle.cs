using System;

namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// Style flags of a child plugin in a plugin list.
	/// </summary>
	[Flags]
	public enum PluginListItemStyle
	{
		None = 0x0,
		Normal = None,
		Default = None,
		Regular = None,
		DefaultType = 0x1,
		SameAsPrevious = DefaultType,
		ParentType = 0x2,
		ParentRequiredConstant = 0x4,
		ParentRequiredTypes = 0x8,
		Default0 = 0x10,
		Default1 = 0x20,
		Default2 = 0x40,
		Default3 = 0x80,
		Default4 = 0x100,
		Default5 = 0x200,
		Required = 0x400,
		Optional = 0x800,
		TypeRequired = 0x1000,
		TypeIsDefault = 0x2000,
		SecondaryPlugin = 0x4000,
		Additional = 0x8000,
		Link = 0x10000,
		Indented = 0x20000,
		NotStatic = 0x40000,
		Child = 0x80000,
		Direct = 0x100000,
		New = 0x200000,
		Single = 0x400000,
		Suspended = 0x800000,
		Percent = 0x1000000,
		ValuePlugin = 0x2000000,
		Wrap = 0x4000000,
		A = 0x8000000,
		D = 0x10000000,
	}
}
