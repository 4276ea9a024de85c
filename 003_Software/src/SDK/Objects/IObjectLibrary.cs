/*
 * Declares the object library. It creates objects by type, or from an existing object under a
 * parent, and looks objects up by type and name or picks a default by TypeStyles. It inserts and
 * removes objects within parent groups, visits objects of a type through an Action callback, and
 * supplies per-type names and images. Its edit and pick dialogs are run against a parent Control.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.SDK.MessageLog;
using CydaRo.SDK.Messages;
using CydaRo.SDK.Plugins;

namespace CydaRo.SDK.Objects
{
	/// <summary>
	/// Summary description for IObjectLibrary.
	/// </summary>
	public interface			IObjectLibrary	: INamedObject
	{
		INamedObject			CreateObject(INamedObject parent, ObjectType objectType, string sName);
		INamedObject			CreateFromObject(INamedObject parent, INamedObject namedObject, string sNewName);
		bool					EditObject(Control parent, INamedObject namedObject, string sMenuText, bool bTotal);
		void					ForEachObject(ObjectType objectType, bool bAllowGroups, Action<INamedObject> action);
		INamedObject			GetDefaultObject(ObjectType objectType, TypeStyles typeStyles);
		INamedObject			GetObject(ObjectType objectType, string sName);
		Bitmap					GetObjectTypeImage(ObjectType objectType);
		Size					ObjectImageSize
		{
			get;
		}
		string					GetObjectTypeName(ObjectType objectType);
		void					InsertObject(INamedObject parentGroup, INamedObject namedObject, INamedObject nextObject);
		/// <summary>
		/// PickObject takes an ObjectRef and a PickObjectType (Choose, New, SaveAs or SaveTo) and
		/// returns a bool.
		/// </summary>
		bool					PickObject(Control parent, ObjectRef objectRef, PickObjectType pickObjectType);
		void					RemoveObject(INamedObject parentGroup, INamedObject namedObject);
		void					SaveObjects();
	}
}
