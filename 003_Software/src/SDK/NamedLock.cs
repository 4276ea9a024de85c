using System.Threading;

namespace CydaRo.SDK
{
	/// <summary>
	/// A named monitor lock.
	/// </summary>
	public class NamedLock : ILockObject
	{
		private readonly string m_sName;
		private readonly bool m_bAllowLockTrace;

		public NamedLock(string sName) : this(sName, true)
		{
		}

		public NamedLock(string sName, bool bAllowLockTrace)
		{
			m_sName = sName;
			m_bAllowLockTrace = bAllowLockTrace;
		}

		public bool AllowLockTrace
		{
			get { return m_bAllowLockTrace; }
		}

		public void EnterLock()
		{
			Monitor.Enter(this);
		}

		public void ExitLock()
		{
			Monitor.Exit(this);
		}

		public string LockName
		{
			get { return m_sName; }
		}
	}
}
