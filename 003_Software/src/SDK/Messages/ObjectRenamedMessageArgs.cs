/*
 * Extends the single-object message arguments with a new and an old name. Both names are captured
 * at construction and are read-only afterwards.
 */
using CydaRo.SDK.Messages;

namespace CydaRo.SDK.Messages
{
	/// <summary>
	/// Event arguments for a renamed object.
	/// </summary>
	public class ObjectRenamedMessageArgs : ObjectMessageArgs
	{
		#region Fields

		private string mstrNewName;
		private string mstrOldName;

		#endregion
		#region Construction

		/// <summary>
		/// Names are stored unchecked, so null or equal names pass through unchanged.
		/// </summary>
		public ObjectRenamedMessageArgs(object o, string sNewName, string sOldName) : base(o)
		{
			mstrNewName = sNewName;
			mstrOldName = sOldName;
		}

		#endregion
		#region Properties

		public string NewName
		{
			get
			{
				return mstrNewName;
			}
		}

		public string OldName
		{
			get
			{
				return mstrOldName;
			}
		}
		
		#endregion
	}
}
