using System.Collections.Generic;
using System.Threading;

namespace CydaRo.SDK
{
	/// <summary>
	/// A queue with a name and a lock guarding it.
	/// </summary>
	public class NamedQueue<T> : Queue<T>, ILockObject
	{
		private readonly string m_sName;

		public NamedQueue(string sName)
		{
			m_sName = sName;
		}

		public bool AllowLockTrace
		{
			get { return false; }
		}

		public void EnterLock()
		{
			Monitor.Enter(LockObject);
		}

		public void ExitLock()
		{
			Monitor.Exit(LockObject);
		}

		public string LockName
		{
			get { return m_sName; }
		}

		// the object the lock is taken on
		public object LockObject
		{
			get { return this; }
		}
	}
}
