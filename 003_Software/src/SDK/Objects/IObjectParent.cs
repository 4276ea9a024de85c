/*
 * Declares a generic child collection whose objects can be addressed by index. Its create, insert,
 * move and replace calls name a neighbouring oNext object, and a child can be enabled or disabled
 * individually.
 */
using System;

namespace CydaRo.SDK.Objects
{
	/// <summary>
	/// Summary description for IObjectParent.
	/// </summary>
	public interface IObjectParent<T>
	{
		T				CreateObject(T oNext);
		void			ForEachObject(Action<T> action);
		T				GetObject(int nObject);
		int				GetObjectIndex(T o);
		void			InsertObject(T o, T oNext);
		int				ObjectCount
		{
			get;
		}
		void			MoveObject(T o, T oNext);
		void			RemoveObject(T o);
		void			ReplaceObject(T oNew, T oOld);
		void			SetObjectEnabled(T o, bool bEnabled);
	}
}
