using System;
using System.Threading;

namespace CydaRo.SDK
{
	/// <summary>
	/// Abstract class to manage a separate thread which processes requests queued in the ThreadOwner
	/// </summary>
	public abstract class ThreadOwner: DisposableObject, ILockObject
	{
		#region Constants

		/// <summary>
		/// Wait time constant for requests AddRequest and DoRequest
		/// </summary>
		public const int ActiveWait = 1000;
		/// <summary>
		/// Wait time constant for requests AddRequest and DoRequest
		/// </summary>
		public const int BlockedWait = 100;
		/// <summary>
		/// Wait time constant for requests AddRequest and DoRequest
		/// </summary>
		public const int NoWait = 0;
		#endregion
		private Exception m_exception = null;
		/// <summary>
		/// Manual-reset event kept signalled while m_threadQueue is non-empty. It is set when the
		/// queue goes from empty to one entry and reset when the last request is taken or the queue
		/// is cleared.
		/// </summary>
		private EventWaitHandle m_requestEvent = new ManualResetEvent(false);
		private Thread m_thread = null;
		private NamedLock m_threadLock;
		private NamedQueue<ThreadRequest> m_threadQueue = new NamedQueue<ThreadRequest>("RequestQueue");



		#region IPowerSDKLock Implementation

		/// <summary>
		/// Should AllowLockTrace diagnostic output be logged for this object.
		/// </summary>
		public override bool AllowLockTrace
		{
			get { return false; }
		}

		/// <summary>
		/// Returns the name of this lock
		/// </summary>
		public override string LockName
		{
			get { return this.Name; }
		}

		#endregion

		#region Constructor


		/// <summary>
		/// Provider thread.
		/// </summary>
		public ThreadOwner()
		{
			// ThreadName is abstract and is called from the base constructor. The subclass
			// override therefore runs before the subclass constructor body and must not rely on
			// fields that body sets.
			m_threadLock = new NamedLock(ThreadName, false);
		}

		#endregion

		#region Publics

		#region Events
		/// <summary>
		/// A static manual reset event, initially not signaled, shared by all thread owners.
		/// </summary>
		public static readonly EventWaitHandle FillerEvent = new ManualResetEvent(false);
		#endregion

		#region Request Methods
		/// <summary>
		/// Checks Exception, and throws it if not null.
		/// </summary>
		protected void CheckException()
		{
			// The field is copied to a local first, so a concurrent reset to null between the test
			// and the throw cannot turn into throwing null.
			Exception exception = m_exception;
			if (exception != null)
				throw exception;
		}

		#endregion

		#endregion

		#region Aborts, Exceptions, Suspends

		/// <summary>
		/// Stops the thread and related operations by calling Stop().
		/// </summary>
		/// <returns>
		/// Returns true if the object is in a non-disposed state when this function is called, false otherwise.
		/// </returns>
		protected override bool PerformDisposeOperation()
		{
			// Stop runs only on the first dispose, when the base reports the object was not yet
			// disposed.
			bool b = base.PerformDisposeOperation();
			if (b)
				Stop();
			return b;
		}

		#region Stop

		/// <summary>
		/// Stops the thread associated with this object by queuing the given request if the thread is still alive,
		/// and releases the reference to the thread.
		/// </summary>
		/// <param name="nRequest">The request constant which tells the thread to exit.</param>
		protected void StopThread(int nRequest)
		{
			if (m_thread != null)
			{
				// The reference is dropped without waiting for the thread. The thread keeps
				// running until it processes the stop request, or until it ends on its own.
				if (m_thread.IsAlive)
					AddRequest(nRequest);
				m_thread = null;
			}
		}
		#endregion

		#endregion
		#region Thread Properties



		/// <summary>
		/// Gets or sets the Exception which caused the thread to exit, if any, if it is aborted.
		/// </summary>
		protected Exception Exception
		{
			get { return m_exception; }
			set { m_exception = value; }
		}

		/// <summary>
		/// Gets a value indicating whether threading has been initialized for this object.
		/// </summary>
		public bool HasThread
		{
			get { return m_thread != null; }
		}

		/// <summary>
		/// Gets a value indicating whether a request is pending.
		/// </summary>
		public bool IsRequestPending
		{
			get
			{
				LockThreadQueue();
				bool b = m_threadQueue.Count > 0;
				UnlockThreadQueue();
				return b;
			}
		}

		/// <summary>
		/// Gets the name of the child thread, if it exists, else returns <see cref="ThreadName"/>.
		/// </summary>
		public string Name
		{
			get
			{
				if (m_thread != null)
					return m_thread.Name;
				return ThreadName;
			}
		}

		/// <summary>
		/// Gets a WaitHandle which will be signaled when a request has been added to the thread request queue.
		/// </summary>
		public EventWaitHandle RequestEvent
		{
			get { return m_requestEvent; }
		}
		#endregion


		#region Request Functions
		#region AddRequest

		/// <summary>
		/// Adds a ThreadRequest to the private thread queue, provided the thread is alive.
		/// </summary>
		/// <param name="request">The request to add.</param>
		/// <returns>Returns true if the request was added, false otherwise.</returns>
		public bool AddRequest(ThreadRequest request)
		{
			if (request != null)
			{
				// Without a live thread, the request fails at once with Aborted and Reply false,
				// rather than sitting in a queue nobody reads.
				if (m_thread != null && m_thread.IsAlive)
				{
					try
					{
						LockThreadQueue();
						m_threadQueue.Enqueue(request);
						// Only the empty-to-one transition sets the event; the manual-reset event
						// stays set for later additions.
						if (m_threadQueue.Count == 1)
							m_requestEvent.Set();
					}
					finally
					{
						UnlockThreadQueue();
					}
					return true;
				}
				else
				{
					request.Exception = new PSSDKException(PSSDKExceptionCode.Aborted);
					request.Reply = false;
				}
			}
			return false;
		}

		/// <summary>
		/// Adds a thread request, but does not cause the client code to wait for a reply.
		/// The call will return immediately after a request is queued.
		/// </summary>
		/// <param name="nRequest">The request constant to process</param>
		/// <returns>If successful, returns the ThreadRequest object added to the thread queue, else returns null.</returns>
		public ThreadRequest AddRequest(int nRequest)
		{
			return AddRequest(nRequest, null, null);
		}

		/// <summary>
		/// Adds a thread request with an argument, but does not cause the thread requestor to wait for a reply.  
		/// The call will return immediately after a request is queued.
		/// </summary>
		/// <param name="nRequest">The request constant to process.</param>
		/// <param name="data">It's argument.</param>
		/// <returns>Returns the ThreadRequest object added to the thread queue if successful, null otherwise.</returns>
		public ThreadRequest AddRequest(int nRequest, object data)
		{
			return AddRequest(nRequest, data, (TRReplyCallback)null);
		}

		/// <summary>
		/// Adds a thread request with an argument, but does not cause the thread requestor to wait for a reply.  
		/// The call will return immediately after a request is queued.
		/// </summary>
		/// <param name="nRequest">The request constant to process.</param>
		/// <param name="data">It's argument.</param>
		/// <param name="replyCallback">A TRReplyCallback which may be used to notify the client thread when the request has been processed</param>
		/// <returns>Returns the ThreadRequest object added to the thread queue if successful, null otherwise.</returns>
		public ThreadRequest AddRequest(int nRequest, object data, TRReplyCallback replyCallback)
		{
			ThreadRequest request = null;
			try
			{
				request = new ThreadRequest();
				request.Request = nRequest;
				request.Data = data;
				request.ReplyCallback = replyCallback;
				// Returns null when the request was not queued, even though the request object
				// then carries the failure details.
				if (AddRequest(request))
					return request;
			}
			catch (Exception ex)
			{
				if (request != null)
				{
					request.Exception = ex;
					request.Reply = false;
				}
			}
			return null;
		}

		#endregion

		/// <summary>
		/// Clears the thread request queue.
		/// </summary>
		protected void ClearRequestQueue()
		{
			LockThreadQueue();
			m_threadQueue.Clear();
			m_requestEvent.Reset();
			UnlockThreadQueue();
		}
		#region DoRequest

		/// <summary>
		/// Adds a thread request, and waits while it is processed (the client code does not continue until the request is processed).
		/// </summary>
		/// <param name="nRequest">The request which identifies what the child thread should do.</param>
		/// <returns>
		/// Returns true if the thread processing was successful, based on the thread request ThreadRequest.Reply flag,
		/// false otherwise.
		/// </returns>
		public bool DoRequest(int nRequest)
		{
			return DoRequest(nRequest, null, null);
		}

		/// <summary>
		/// Adds a thread request, and waits while it is processed (the client code does not continue until the request is processed).
		/// </summary>
		/// <param name="nRequest">The request which identifies what the child thread should do.</param>
		/// <param name="data">The info the child thread requires to process the request.</param>
		/// <returns>
		/// Returns true if the thread processing was successful, based on the thread request ThreadRequest.Reply flag,
		/// false otherwise.
		/// </returns>
		public bool DoRequest(int nRequest, object data)
		{
			return DoRequest(nRequest, data, null);
		}

		/// <summary>
		/// Adds a thread request, and waits while it is processed (the client code does not continue until the request is processed).
		/// </summary>
		/// <param name="nRequest">The request which identifies what the child thread should do.</param>
		/// <param name="data">The info the child thread requires to process the request.</param>
		/// <param name="replyCallback">A TRReplyCallback which may be used to notify the client thread when the request has been processed</param>
		/// <returns>
		/// Returns true if the thread processing was successful, based on the thread request ThreadRequest.Reply flag,
		/// false otherwise.
		/// </returns>
		public bool DoRequest(int nRequest, object data, TRReplyCallback replyCallback)
		{
			bool b = false;
			ThreadRequest tr = null;
			try
			{
				tr = new ThreadRequest();
				tr.Request = nRequest;
				tr.Data = data;
				tr.ReplyCallback = replyCallback;
				if (AddRequest(tr))
				{

					// The wait is for the request's reply event and has no timeout (-1).
					if (tr.Active)
						tr.ReplyEvent.WaitOne(-1, false);
					b = tr.Reply;
				}
			}
			catch (Exception ex)
			{
				if (tr != null)
				{
					tr.Exception = ex;
					tr.Reply = false;
				}
			}
			return b;
		}
		#endregion

		#endregion

		#region ThreadQueue Functions
		/// <summary>
		/// Locks the (internal) thread request queue.
		/// </summary>
		protected void LockThreadQueue()
		{
			m_threadQueue.EnterLock();
		}

		/// <summary>
		/// Waits for a request to process, or waits until nTimeout expires (no requests arrive in the interim).
		/// </summary>
		/// <param name="nTimeout">The maximum length of time to wait for a request to arrive.</param>
		/// <returns>Returns a reference to the next request (read from the head of the internal queue), or null if none is available.</returns>
		public ThreadRequest WaitForRequest(int nTimeout)
		{
			// Returns null on timeout. A timeout of 0 polls, and -1 waits indefinitely.
			if (!m_requestEvent.WaitOne(nTimeout, false))
				return null;
			ThreadRequest request = null;
			try
			{
				LockThreadQueue();
				int nCount = m_threadQueue.Count;
				if (nCount > 0)
				{
					request = m_threadQueue.Dequeue();
					// The event is reset only when the last request is taken, so it stays
					// signalled while more requests remain.
					if (nCount == 1)
						m_requestEvent.Reset();
				}
			}
			finally
			{
				UnlockThreadQueue();
			}
			return request;
		}

		/// <summary>
		/// Unlocks the (internal) request thread queue.
		/// </summary>
		protected void UnlockThreadQueue()
		{
			m_threadQueue.ExitLock();
		}
		#endregion

		#region ThreadLock

		/// <summary>
		/// Locks an internal lock that is not the thread queue ILockObject.
		/// </summary>
		protected void LockThread()
		{
			m_threadLock.EnterLock();
		}
		/// <summary>
		/// Unlocks the internal lock that is not the thread queue ILockObject.
		/// </summary>
		protected void UnlockThread()
		{
			m_threadLock.ExitLock();
		}
		#endregion

		#region Entry Points
		/// <summary>
		/// Start entry point.
		/// </summary>
		public abstract void Start();
		/// <summary>
		/// Stop entry point.
		/// </summary>
		public abstract void Stop();
		#endregion

		#region Thread Methods
		/// <summary>
		/// Gets the name given to the thread and its internal lock.
		/// </summary>
		protected abstract string ThreadName
		{
			get;
		}

		#region Concrete Thread Methods

		/// <summary>
		/// Starts the thread.
		/// </summary>
		/// <param name="proc">The entry point for the thread.</param>
		protected void StartThread(ThreadStart proc)
		{
			try
			{
				m_thread = new Thread(proc);
				// A background thread does not keep the process alive on exit.
				m_thread.IsBackground = true;
				m_thread.Name = ThreadName;
				m_thread.Start();
			}
			catch (Exception ex)
			{
				// Stop runs before the exception is rethrown to the caller.
				Stop();
				throw ex;
			}
		}
		#endregion

		#endregion
	}
}
