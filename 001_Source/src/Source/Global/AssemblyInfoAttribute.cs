using System;

namespace App.Interop
{
	public class AssemblyInfoAttribute : Attribute
	{
		public AssemblyInfoAttribute(string str)
			{
			}
	}
}
