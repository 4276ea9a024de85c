/*
 * Keeps one disposed flag, guarded by a monitor lock on the object itself, which Dispose and the
 * finalizer both set through a single shared path. Derived classes can block disposal by
 * overriding PerformDisposeOperation. Callers that need to lock the object use the same
 * EnterLock/ExitLock pair.
 */
using System;
using System.Threading;


namespace CydaRo.SDK
{
	[Serializable]
	public class DisposableObject : System.IDisposable, ILockObject
	{
		#region Private Members
		private bool								m_bDisposed;
		#endregion

		#region Public Methods
		public DisposableObject()
		{
		}

		public void Dispose()
		{
			// Passing true marks the call as explicit, so the finalizer is suppressed once the
			// flag is set.
			PrivateDispose(true);
		}
		#endregion

		#region Private Methods
		private void PrivateDispose(
			bool					fromDispose
			)
		{
			// Is the object disposed?
			if (IsDisposed || !PerformDisposeOperation())
				return;

			try
			{
				EnterLock();

				// Set the object as disposed
				m_bDisposed = true;

				// Finalize
				if (fromDispose)
					GC.SuppressFinalize(this);
			}
			finally
			{
				ExitLock();
			}
		}
		#endregion

		// -------------------------------------------------------------
		// Protected Methods
		// -------------------------------------------------------------
		protected virtual bool PerformDisposeOperation()
		{
			return true;
		}
		#region Destructor
		/// <summary>
		/// This runs only if Dispose never reached SuppressFinalize. It passes false, so no
		/// suppression is attempted from the finalizer thread.
		/// </summary>
		~DisposableObject()
		{
			PrivateDispose(false);
		}
		#endregion
		

		#region Public Properties
		public bool IsDisposed
		{
			get
			{
				EnterLock();
				bool	bDisposed = m_bDisposed;
				ExitLock();

				return bDisposed;
			}
		}
		#endregion

		#region Locking Support
		public virtual bool AllowLockTrace
		{
			get
			{
				return false;
			}
		}

		private static readonly string				m_sLockName = "DisposableObject";

		public void EnterLock()
		{
			Monitor.Enter(this);
		}

		public void ExitLock()
		{
			Monitor.Exit(this);
		}

		public virtual string LockName
		{
			get
			{
				return m_sLockName;
			}
		}
		#endregion
	} // DisposableObject
} // CydaRo.SDK
