/*
 * Tracks provider requests in two collections, a first-in-first-out pending queue and an active
 * list whose size is compared against a maximum, each guarded by its own lock. Three manual-reset
 * events mirror their state: active requests exist, pending requests exist, and a pending request
 * may be popped. UpdateWaitHandles exposes those three events so a worker can wait on them. Adding
 * a pending request sets the pop event only when no active request is flagged. Adding or disposing
 * an active request recomputes the pop event against the maximum.
 */
using System;
using System.Collections.Generic;
using System.Threading;


namespace CydaRo.SDK.Plugins
{
    public class ProviderRequestQueue<T> where T : ProviderRequest
    {
        private ManualResetEvent m_activeRequestsAvailable;
        private PSList<T> m_activeRequests;
        /// <summary>
        /// Caches the last match from FindRequest. It is cleared on a miss and when DisposeRequest
        /// disposes that same request.
        /// </summary>
        private T m_recentRequestObj;
        private int m_maxSimultaneousRequests;
        private EventWaitHandle m_pendingRequestsAvailable;
		private NamedQueue<T> m_pendingRequests;
		private EventWaitHandle m_allowPop;
		private string m_name;

		public ProviderRequestQueue(string sName, int nMaxSimultaneousRequests)
        {
			m_activeRequestsAvailable = new ManualResetEvent(false);
			m_activeRequests = new PSList<T>();
			m_recentRequestObj = null;
			m_pendingRequestsAvailable = new ManualResetEvent(false);
			m_pendingRequests = new NamedQueue<T>(A.ResourceStringTable.GetString(4943));
            m_allowPop = new ManualResetEvent(false);
			m_name = string.Empty;
			m_name = sName + s_nameSuffix;
            m_maxSimultaneousRequests = nMaxSimultaneousRequests;
        }

        private static readonly string s_nameSuffix = A.ResourceStringTable.GetString(4966);

        public T FindRequest(int nRequest)
        {
            // With -1 no search runs, and whatever object is cached is returned as it stands.
            if (nRequest != -1)
            {
                if (m_recentRequestObj != null)
                {
                    if (m_recentRequestObj.Request == nRequest)
                    {
                        return m_recentRequestObj;
                    }
                }

                // Cleared before the search so that a miss returns null rather than a stale match.
                m_recentRequestObj = null;

                if (m_activeRequestsAvailable.WaitOne(0, false))
                {				
					try
					{
						m_activeRequests.EnterLock();
						T request;
                        int nCount = m_activeRequests.Count;
                        for (int i = 0; i < nCount; ++i)
                        {
                            request = m_activeRequests[i];
                            if (request.Request == nRequest)
                            {
                                m_recentRequestObj = request;
                                break;
                            }
                        }

                        // An empty list also resets the active event. UpdateAllowPop(0) then
                        // allows popping if pending requests exist and the maximum is above zero.
                        if (nCount <= 0)
                        {
                            m_activeRequestsAvailable.Reset();
                            UpdateAllowPop(0);
                        }
                    }
					finally
					{
						m_activeRequests.ExitLock();
					}
                }
            }
            return m_recentRequestObj;
        }
		
        /// <summary>
        /// Fills three consecutive slots starting at nIndex, so the array needs room through
        /// nIndex+2. A null queue gets filler events, which keeps the array layout the same either
        /// way.
        /// </summary>
        public static void UpdateWaitHandles(ProviderRequestQueue<T> queue, ref EventWaitHandle[] waitHandles, int nIndex)
        {
            if (queue != null)
            {
                waitHandles[nIndex] = queue.m_activeRequestsAvailable;
                waitHandles[nIndex+1] = queue.m_pendingRequestsAvailable;
                waitHandles[nIndex+2] = queue.m_allowPop;
            }
            else
            {
                waitHandles[nIndex] = ThreadOwner.FillerEvent;
                waitHandles[nIndex+1] = ThreadOwner.FillerEvent;
                waitHandles[nIndex+2] = ThreadOwner.FillerEvent;
            }
        }

		public T PopPendingRequest()
		{
			T request = null;
			// Returns null when popping is not allowed or the queue is empty.
			if (m_allowPop.WaitOne(0, false))
			{
				try
				{
					m_pendingRequests.EnterLock();
					int nCount = m_pendingRequests.Count;
					if (nCount > 0)
					{
						request = m_pendingRequests.Dequeue();
						// nCount is the count before the dequeue, so 1 means the queue is now
						// empty. Both events are reset so waiters stop being woken.
						if (nCount == 1)
						{
							m_pendingRequestsAvailable.Reset();
							m_allowPop.Reset();
						}
					}
				}
				finally
				{
					m_pendingRequests.ExitLock();
				}
			}
			return request;
		}
		
		public bool AllowPop
		{
			get
			{
				return m_allowPop.WaitOne(0, false);
			}
		}

		public bool HasRequests
		{
			get
			{
				return ( m_activeRequestsAvailable.WaitOne(0, false) || m_pendingRequestsAvailable.WaitOne(0, false) ) ;
			}
        }

        public int MaxSimultaneousRequests
        {
            get
            {
                return m_maxSimultaneousRequests;
            }
        }

        public string Name
        {
            get
            {
                return m_name;
            }
        }


        public void AddActiveRequest(T request)
        {
            try
            {
				m_activeRequests.EnterLock();
				m_activeRequests.Add(request);
                request.KeepAlive = true;
                int nCount = m_activeRequests.Count;
                // The event is set only on the change from zero to one active request.
                if (nCount == 1)
                {
                    m_activeRequestsAvailable.Set();
                }
				// Example: with a maximum of 2, adding the second active request gives nCount 2.
				// Since 2 > 2 is false, popping is blocked.
				UpdateAllowPop(nCount);
			}
			finally
			{
				m_activeRequests.ExitLock();
			}
        }
		
        public void AddPendingRequest(T request)
        {
			try
			{
				m_pendingRequests.EnterLock();
				m_pendingRequests.Enqueue(request);
				request.KeepAlive = true;
				int nCount = m_pendingRequests.Count;
				if (nCount == 1)
				{
					m_pendingRequestsAvailable.Set();
				}
				// While active requests exist, the pop event is left for UpdateAllowPop to set
				// when the active count drops.
				if (!m_activeRequestsAvailable.WaitOne(0, false))
				{
					m_allowPop.Set();
				}
			}
			finally
			{
				m_pendingRequests.ExitLock();
			}
        }
		
		private void UpdateAllowPop(int nCount)
		{
			// Popping is allowed when the active count is below the maximum and pending requests
			// exist. The event is changed only if it differs, under the same pending-queue lock
			// that PopPendingRequest and AddPendingRequest hold when they set or reset it.
			bool bAllowPop = ( ( m_maxSimultaneousRequests > nCount ) && m_pendingRequestsAvailable.WaitOne(0, false) );
			if ( ( m_allowPop.WaitOne(0, false) ) != bAllowPop )
			{
				try
				{
					m_pendingRequests.EnterLock();
					if ( bAllowPop )
					{
						m_allowPop.Set();
					}
					else
					{
						m_allowPop.Reset();
					}
				}
				finally
				{
					m_pendingRequests.ExitLock();
				}
			}
		}


        public bool DisposeRequest(T request)
        {
            bool bRemoved = false;

            // The active list is searched only while the active event is set. The request is
            // disposed either way.
            if ( m_activeRequestsAvailable.WaitOne(0, false) )
            {
				try
				{
					m_activeRequests.EnterLock();
					if (m_activeRequests.Remove(request))
					{
						bRemoved = true;
					}
                    int nCount = m_activeRequests.Count;
					if (nCount <= 0)
					{
                        m_activeRequestsAvailable.Reset();
					}
					UpdateAllowPop(nCount);
				}
				finally
				{
					m_activeRequests.ExitLock();
				}
            }
            // Clearing the cache keeps FindRequest from returning the disposed request.
            if (m_recentRequestObj == request)
            {
                m_recentRequestObj = null;
            }
            request.Dispose();
			return bRemoved;
		}


		public bool RemoveRequest(T request)
		{
			bool bRemoved = false;
			if ( m_pendingRequestsAvailable.WaitOne(0, false) )
			{
				try
				{
					m_pendingRequests.EnterLock();

					int nCount = m_pendingRequests.Count;	
					// A pending match is not dequeued. It stays queued, marked Aborted with
					// KeepAlive false, and counts as removed.
					if ( ( nCount > 0 ) && m_pendingRequests.Contains(request) )
					{
						request.Aborted = true;
						request.KeepAlive = false;
						bRemoved = true;
					}
					if ( nCount <= 0 )
					{
						m_pendingRequestsAvailable.Reset();
						m_allowPop.Reset();
					}
				}
				finally
				{
					m_pendingRequests.ExitLock();
				}
			}
			// A request not found in the pending queue goes through DisposeRequest, which also
			// disposes it.
			if (!bRemoved)
			{
				bRemoved = DisposeRequest(request);
			}
            return bRemoved;
        }
    }
}
