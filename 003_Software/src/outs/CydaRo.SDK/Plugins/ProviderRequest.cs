/*
 * Abstract base for one data request handled by a ProviderRequestManager and attached to a
 * ProviderChild. Each instance draws an ID from a static counter shared by all instances and
 * guarded by one named lock. It also tracks aborted, processed and keep-alive flags. Disposal and
 * AbortRequest both drop the references and set the ID back to BadRequest, after which IsValid is
 * false.
 */
using System;

using CydaRo.SDK.Messages;
using CydaRo.SDK.Objects;

using A;

namespace CydaRo.SDK.Plugins
{
    public abstract class ProviderRequest : DisposableObject
    {
        public const int BadRequest = -1;

        #region Constructors

        public ProviderRequest(ProviderRequestManager parent) : base()
        {
            m_manager = parent;
            m_nRequest = GetNewID;
        }

        #endregion

        #region Static Variables

        /// <summary>
        /// The lock name comes from the resource string table. It is shared by every request, so
        /// LockName is the same for all instances.
        /// </summary>
        private static readonly string ProviderRequestLockName = ResourceStringTable.GetString(1344);
        private static NamedLock m_lockRequest = new NamedLock(ProviderRequestLockName);
        /// <summary>
        /// Last ID handed out; it is read and written only inside the lock in GetNewID.
        /// </summary>
        private static int m_nLastRequest = 0;

        #endregion

        #region ILockObject Members

        public override string LockName
        {
            get { return ProviderRequestLockName; }
        }

        #endregion

        #region Abstract Functions

        /// <summary>
        /// Subclasses perform the request and report success.
        /// </summary>
        public abstract bool Process();
        #endregion

        #region Virtual Functions

        /// <summary>
        /// A request is valid while it is not aborted, still has an ID and is still attached to a
        /// provider child.
        /// </summary>
        protected virtual bool IsValid()
        {
            return !m_bAborted && m_nRequest != BadRequest && m_providerChild != null;
        }

        /// <summary>
        /// Retrying is allowed only for a valid request that has not been marked processed.
        /// </summary>
        protected virtual bool CanRetry()
        {
            return IsValid() && !m_bProcessed;
        }

        #endregion

        #region DisposableObject Overrides

        /// <summary>
        /// The cleanup runs only when the base dispose reports that it actually disposed.
        /// </summary>
        protected override bool PerformDisposeOperation()
        {
            bool bRetVal = base.PerformDisposeOperation();
            if (bRetVal)
            {
                m_clientObject = null;
                // Since these object only keep a reference to this manager object
                // make sure they lost this object's reference before clearing its 
                // properties.
                if (m_providerChild != null)
                {
                    // Only detach if other object hasn't replaced this object
                    ProviderRequest pr = m_providerChild.ProviderRequest;
                    if (object.ReferenceEquals(pr, this))
                        m_providerChild.ProviderRequest = null;
                    m_providerChild = null;
                }
                // Resetting the ID makes IsValid and CanRetry return false from here on.
                m_nRequest = BadRequest;
            }
            return bRetVal;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The exception is stored on the child before child.AbortRequest runs, so the child can
        /// read it. Marking the request processed as well as aborted makes CanRetry false. This
        /// path does not clear the child's ProviderRequest back-reference.
        /// </summary>
        public virtual void AbortRequest(Exception exception)
        {
            ProviderChild child = ProviderChild;
            if (child != null)
            {
                child.Exception = exception;
                child.AbortRequest();
            }
            m_bAborted = true;
            m_bProcessed = true;
            m_clientObject = null;
            m_providerChild = null;
            m_nRequest = BadRequest;
        }

        public bool Aborted
        {
            get { return m_bAborted; }
            set { m_bAborted = value; }
        }

        public object ClientObject
        {
            get { return m_clientObject; }
            set { m_clientObject = value; }
        }
        public virtual ConnectionInfo ConnectionInfo
        {
            get { return m_connectionInfo; }
            set { m_connectionInfo = value; }
        }

        public bool KeepAlive
        {
            get { return m_bKeepAlive; }
            set { m_bKeepAlive = value; }
        }

        public IMarketObject MarketObject
        {
            get 	
            {
                ISymbol symbol = Symbol;
                if (symbol != null)
                    return symbol.MarketObject;
                return null; 
            }
        }

        /// <summary>
        /// Increments under the lock and wraps to 0 on reaching Int32.MaxValue. Example: when the
        /// last ID was MaxValue - 1, the counter becomes MaxValue, is reset and returns 0. MaxValue
        /// and BadRequest are therefore never handed out.
        /// </summary>
        private static int GetNewID
        {
            get 	
            {
                int nRequest;
                lock (m_lockRequest)
                {
                    m_nLastRequest++;
                    if (m_nLastRequest == Int32.MaxValue)
                        m_nLastRequest = 0;
                    nRequest = m_nLastRequest;
                }
                return nRequest;
            }
        }
        public bool Processed
        {
            get { return m_bProcessed; }
            set { m_bProcessed = value; }
        }

        public ProviderChild ProviderChild
        {
            get { return m_providerChild; }
            set { m_providerChild = value; }
        }

        public ProviderRequestManager ProviderRequestManager
        {
            get { return m_manager; }
            set { m_manager = value; }
        }

        public int Request
        {
            get { return m_nRequest; }
        }

        public ISymbol Symbol
        {
            get 	
            {
                if (m_providerChild != null)
                    return m_providerChild.Symbol;
                return null; 
            }
        }

        /// <summary>
        /// An empty string, not null, is returned when no provider child is attached.
        /// </summary>
        public string Ticker
        {
            get 	
            {
                if (m_providerChild != null)
                    return m_providerChild.Ticker;
                return string.Empty; 
            }
        }
        #endregion

        #region Variable Declarations

        private bool m_bAborted;
        private bool m_bKeepAlive;
        private bool m_bProcessed;
        private object m_clientObject;
        private ConnectionInfo m_connectionInfo;
        private ProviderChild m_providerChild;
        private ProviderRequestManager m_manager;
        /// <summary>
        /// Replaced by a fresh ID in the constructor; it returns to BadRequest on abort or dispose.
        /// </summary>
        private int m_nRequest = BadRequest;
        #endregion
	}
}
