using System.Globalization;
using System.Threading;

namespace CydaRo.SDK
{
    /// <summary>
    /// Represents a background request for thread work, typically postponed data processing.
    /// </summary>
    public class ThreadRequest : System.IAsyncResult, ILockObject
    {
        /// <summary>
        /// The ID to use to indicate that the ID being sent is to be considered invalid. Typically
        /// this will not be set since it is normal to initialize a working class with the
        /// <see cref="BadRequest"/> value. But in the case when a structure is allocated
        /// on the stack, a client may not rely on default values to be initialized. In this
        /// case this ID should be used.
        /// </summary>
        public const int                BadRequest              = -1;
        private bool                    m_bActive               = true;
        private bool                    m_bComplete;
        private object                  m_data;
        private System.Exception        m_exception;
        private TRReplyCallback         m_replyCallback;
        private System.Threading.EventWaitHandle
                                        m_replyEvent;
        private int                     m_request               = BadRequest;

        /// <summary>
        /// Initializes a new instance of the <see cref="ThreadRequest"/> class.
        /// </summary>
        public ThreadRequest()
        {
        }

 #region IAsyncResult

        /// <summary>
        /// Returns the <see cref="ThreadRequest.Data"/> property.
        /// </summary>
        public object AsyncState
        {
            get { return Data; }
        }

        /// <summary>
        /// Returns the <see cref="ThreadRequest.ReplyEvent"/> property.
        /// </summary>
        public System.Threading.WaitHandle AsyncWaitHandle
        {
            get { return ReplyEvent; }
        }

        /// <summary>
        /// Always returns false.
        /// </summary>
        public bool CompletedSynchronously
        {
            get { return false; }
        }

        /// <summary>
        /// Returns true if the <see cref="ThreadRequest.Active"/>
        /// property is false.
        /// </summary>
        public bool IsCompleted
        {
            get { return !Active; }
        }
 #endregion

 #region ILockObject

        /// <summary>
        /// False.
        /// </summary>
        public bool AllowLockTrace
        {
            get { return false; }
        }

        /// <summary>
        /// Locks the current thread.
        /// </summary>
        public void EnterLock()
        {
            System.Threading.Monitor.Enter(this);
        }

        /// <summary>
        /// Unlocks thread.
        /// </summary>
        public void ExitLock()
        {
            System.Threading.Monitor.Exit(this);
        }

        /// <summary>
        /// Returns the name which identifies this lock.
        /// </summary>
        public string LockName
        {
            get
            {
                return "ThreadRequest" + m_request.ToString(CultureInfo.InvariantCulture);
            }
        }

 #endregion

        /// <summary>
        /// A value indicating whether the <see cref="ThreadRequest.Reply"/>
        /// property has been set. You can read or set this property to
        /// cancel the request.
        /// </summary>
        public bool Active
        {
            get
            {
                try
                {
                    EnterLock();
                    return m_bActive;
                }
                finally
                {
                    ExitLock();
                }
            }
            set
            {
                try
                {
                    EnterLock();
                    m_bActive = value;
                }
                finally
                {
                    ExitLock();
                }
            }
        }

        /// <summary>
        /// Gets or sets the data associated with the request.
        /// </summary>
        public object Data
        {
            get { return m_data; }
            set { m_data = value; }
        }

        /// <summary>
        /// Gets or sets the <see cref="System.Exception"/> that occurred while the
        /// request was being processed.
        /// </summary>
        public System.Exception Exception
        {
            get { return m_exception; }
            set { m_exception = value; }
        }

        /// <summary>
        /// Gets or sets the callback delegate that is invoked when the
        /// <see cref="ThreadRequest.Reply"/> property is set.
        /// </summary>
        public TRReplyCallback ReplyCallback
        {
            get { return m_replyCallback; }
            set { m_replyCallback = value; }
        }

        /// <summary>
        /// Gets the event that is signaled when the <see cref="ThreadRequest.Reply"/>
        /// property is set. The event object is created on demand.
        /// </summary>
        public System.Threading.EventWaitHandle ReplyEvent
        {
            get
            {
                try
                {
                    EnterLock();

                    if (m_replyEvent == null)
                    {
                        m_replyEvent = new ManualResetEvent(false);

                        if (!m_bActive)
                            m_replyEvent.Set();
                    }

                    return m_replyEvent;
                }
                finally
                {
                    ExitLock();
                }
            }
        }

        /// <summary>
        /// A value indicating whether the request has been completed. You must
        /// set this property after you have processed the request. It can be
        /// set whether or not you have set the <see cref="ThreadRequest.Exception"/>
        /// property. In either case the waiting thread will be signaled and
        /// (if set) the request's <see cref="ThreadRequest.ReplyCallback"/>
        /// property will be called.
        /// </summary>
        public bool Reply
        {
            get
            {
                try
                {
                    EnterLock();
                    return m_bComplete;
                }
                finally
                {
                    ExitLock();
                }
            }
            set
            {
                try
                {
                    EnterLock();
                    m_bComplete = value;
                    m_bActive = false;
                }
                finally
                {
                    ExitLock();
                }

                if (m_replyCallback != null)
                    m_replyCallback(this);

                if (m_replyEvent != null)
                    m_replyEvent.Set();
            }
        }

        /// <summary>
        /// A value used to identify a request.
        /// </summary>
        public int Request
        {
            get { return m_request; }
            set { m_request = value; }
        }
    }
}
