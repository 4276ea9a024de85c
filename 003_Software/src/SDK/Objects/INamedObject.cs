/*
 * Declares the base contract for library objects: default, full, nested and short names, a
 * description, the object type and its type name, a group flag and a long instance style. It also
 * declares IsObjectUsed, with an active-only flag, and LoadFrom, which takes a template
 * INamedObject and a set flag.
 */
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;
using CydaRo.SDK.Messages;


namespace CydaRo.SDK.Objects
{
	/// <summary>
	/// Summary description for INamedObject.
	/// </summary>
	public interface INamedObject	: IMessageHandler, ISettableObject, ILockObject
	{
		string			DefaultName
		{
			get;
		}
		string			Description
		{
			get;
		}
		bool			Group
		{
			get;
		}
		long			InstanceStyle
		{
			get;
		}
		bool			IsObjectUsed(object o, bool bActiveOnly);
		void			LoadFrom(INamedObject template, bool bSet);
		string			Name
		{
			get;
		}
		string			NestedName
		{
			get;
		}
		ObjectType		ObjectType
		{
			get;
		}
		string			ObjectTypeName
		{
			get;
		}
		string			ShortName
		{
			get;
		}
	}
}
