/*
 * Carries two objects as message arguments. Both are set once at construction and exposed
 * read-only through Object and Object2.
 */
using System;
using CydaRo.SDK.Messages;

namespace CydaRo.SDK.Messages
{
	/// <summary>
	/// Simple sender information for event arguments.
	/// </summary>
	public class ObjectMessageArgs2 : MessageArgs
	{
		#region Fields

		private object mobjObject;  
		private object mobjObject2;  

		#endregion
		#region Construction

		/// <summary>
		/// Both references are stored as given, without checks, so either property may return null.
		/// </summary>
		public ObjectMessageArgs2(object o, object o2)
		{
			mobjObject = o;
			mobjObject2 = o2;
		}
		
		#endregion
		#region Properties

		public object Object
		{
			get
			{
				return mobjObject;
			}
		}
		
		public object Object2
		{
			get
			{
				return mobjObject2;
			}
		}

		#endregion
	}
}
