/*
 * Keeps a linear undo history as a list of requests with a cursor, m_nTargetIndex. Requests before
 * the cursor can be undone, and those from it onward can be redone. Undo and Redo move the cursor
 * and bracket the request's own Undo or Redo with BeginRequest and EndRequest; if that call
 * throws, they move the cursor back and show a message. Add drops the redo tail, trims the oldest
 * entries to PSSDK.MaxUndoSteps and pushes the new request; a limit of zero or less keeps no
 * history. While a request runs, CanUndo and CanRedo report false.
 */
using CydaRo.SDK.Undo;
using CydaRo.SDK;
using System.Windows.Forms;
using CydaRo.Client.Systems;

namespace CydaRo.Client.Undo
{
    public class UndoManager : IUndoTarget
    {
        private bool m_bApplicationThrewException;
        private bool m_bProcessingRequest;
        /// <summary>
        /// The number of undoable requests, between 0 and the request count; the redo count is the
        /// rest.
        /// </summary>
        private int m_nTargetIndex;
        private PSList<UndoManagerRequest> m_requests = new PSList<UndoManagerRequest>();
        /// <summary>
        /// Reset(false) clears this, and IsClean needs it set.
        /// </summary>
        private bool m_bRunning = true;

        public UndoManager()
        {
        }

        public bool CanRedo => !IsProcessingRequest && RedoCount > 0;
        public bool CanUndo => !IsProcessingRequest && RequestCount > RedoCount;

        public void Redo()
        {
            try
            {
                m_bProcessingRequest = true;
                if (RedoCount > 0)
                {
                    // Stepping forward makes the request that was at the cursor the newest
                    // undoable one, so GetUndoRequest returns the request being redone. For
                    // example, with three requests and the cursor at 1, the cursor goes to 2 and
                    // request 1 is redone. On failure, StepBack puts the cursor back to 1.
                    StepForward();
                    UndoManagerRequest request = GetUndoRequest();
                    request.BeginRequest();
                    try
                    {
                        request.Request.Redo();
                    }
                    catch
                    {
                        StepBack();
                        PSSDK.ShowMessageBox(global::A.IH.sErrorRedo, MessageBoxButtons.OK);
                    }
                    // EndRequest runs whether or not the redo succeeded.
                    request.EndRequest();
                }
            }
            finally
            {
                m_bProcessingRequest = false;
            }
        }

        public string RedoMenuText
        {
            get
            {
                if (CanRedo)
                {
                    UndoManagerRequest request = GetRedoRequest();
                    return request.Request.MenuText;
                }
                return string.Empty;
            }
        }

        public void Undo()
        {
            try
            {
                m_bProcessingRequest = true;
                if (UndoCount > 0)
                {
                    // StepBack lowers the cursor and returns the request just below the old
                    // cursor. If its Undo throws, StepForward restores the cursor.
                    UndoManagerRequest request = StepBack();
                    request.BeginRequest();
                    try
                    {
                        request.Request.Undo();
                    }
                    catch
                    {
                        StepForward();
                        PSSDK.ShowMessageBox(global::A.IH.sErrorUndo, MessageBoxButtons.OK);
                    }
                    request.EndRequest();
                }
            }
            finally
            {
                m_bProcessingRequest = false;
            }
        }
        public string UndoMenuText
        {
            get
            {
                if (CanUndo)
                {
                    UndoManagerRequest request = GetUndoRequest();
                    return request.Request.MenuText;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// True only with no recorded exception, the manager running, and nothing left to undo.
        /// </summary>
        public bool IsClean => !m_bApplicationThrewException && m_bRunning && m_nTargetIndex == 0;

        public bool IsProcessingRequest
        {
            get
            {
                // When the limit is zero or less, reading this empties any stored history and
                // stops the manager through Reset(false), then reports false.
                if (PSSDK.MaxUndoSteps > 0)
                    return m_bProcessingRequest;
                if (RequestCount > 0)
                    Reset(false);
                return false;
            }
        }
        public UndoManagerRequest CurrentRequest
        {
            get
            {
                // The newest request counts as current only when the cursor is at the end of the
                // list.
                if (UndoCount > 0 && RedoCount == 0)
                    return GetLastRequest();
                return null;
            }
        }
        public int RedoCount
        {
            get
            {
                return RequestCount - m_nTargetIndex;
            }
        }
        public int UndoCount
        {
            get
            {
                return m_nTargetIndex;
            }
        }
        public int RequestCount
        {
            get
            {
                return m_requests.Count;
            }
            set
            {
                int num = RequestCount;
                // The setter only shrinks the list. Requests from index value onward are dropped
                // and the cursor is clamped to value; a larger value changes nothing. For example,
                // 5 requests with the cursor at 4 and value 2 leave 2 requests with the cursor at
                // 2.
                if (value < num)
                {
                    m_requests.RemoveRange(value, num - value);
                    m_requests.TrimExcess();
                    if (m_nTargetIndex > value)
                        m_nTargetIndex = value;
                }
            }
        }
        public void Add(UndoManagerRequest request)
        {
            DiscardRedo();
            TrimToMaxSteps();
            if (PSSDK.MaxUndoSteps > 0)
                Push(request);
        }
        public void Reset(bool bRunning)
        {
            RequestCount = 0;
            // The exception flag is cleared only when restarting; stopping keeps it.
            if (bRunning)
                m_bApplicationThrewException = false;
            m_bRunning = bRunning;
        }
        public void RemoveTarget(Control control)
        {
            UndoManagerRequest request;
            for (int n = 0; n < RequestCount; n++)
            {
                request = m_requests[n];
                if ((object)request.WindowTarget == (object)control)
                {
                    m_requests.RemoveAt(n);
                    // Removing an entry below the cursor moves the cursor down. n is decremented
                    // so that the entry which moved into slot n is checked too.
                    if (m_nTargetIndex > n)
                        m_nTargetIndex--;
                    n--;
                }
            }
        }
        public void TrimToMaxSteps()
        {
            int maxUndoSteps = PSSDK.MaxUndoSteps;
            if (RequestCount >= maxUndoSteps)
            {
                // Once the count reaches the limit, the oldest entries are removed to leave the
                // limit minus one, making room for one push; with no limit, all are removed. For
                // example, with a limit of 10, 10 requests and the cursor at 10, one is removed
                // and the cursor becomes 9. A cursor at or below the removed count goes to 0.
                int num2 = maxUndoSteps > 0 ? RequestCount - maxUndoSteps + 1 : RequestCount;
                m_requests.RemoveRange(0, num2);
                m_requests.TrimExcess();
                if (m_nTargetIndex > num2)
                    m_nTargetIndex -= num2;
                else
                    m_nTargetIndex = 0;
            }
        }
        public void DiscardRedo()
        {
            // Truncates the list at the cursor, dropping everything redoable.
            RequestCount = m_nTargetIndex;
        }
        private UndoManagerRequest FindRequest(IUndo undo)
        {
            UndoManagerRequest request;
            int nCount = m_requests.Count;
            for (int n = 0; n < nCount; n++)
            {
                request = m_requests[n];
                // Matches the wrapped IUndo by reference; the first match is returned, or null if
                // there is none.
                if ((object)request.Request == (object)undo)
                    return request;
            }
            return null;
        }
        public bool HasTarget(Control control)
        {
            UndoManagerRequest request;
            int nCount = m_requests.Count;
            for (int n = 0; n < nCount; n++)
            {
                request = m_requests[n];
                // Windows are matched by reference.
                if ((object)request.WindowTarget == (object)control)
                    return true;
            }
            return false;
        }
        public UndoManagerRequest GetLastRequest()
        {
            if (RequestCount > 0)
                return m_requests[RequestCount - 1];
            return null;
        }
        public UndoManagerRequest GetUndoRequest()
        {
            if (m_nTargetIndex > 0)
                return m_requests[m_nTargetIndex - 1];
            return null;
        }
        public UndoManagerRequest GetRedoRequest()
        {
            if (m_nTargetIndex < RequestCount)
                return m_requests[m_nTargetIndex];
            return null;
        }
        public UndoManagerRequest StepBack()
        {
            if (m_nTargetIndex > 0)
                return m_requests[--m_nTargetIndex];
            return null;
        }
        public void Push(UndoManagerRequest request)
        {
            // Any redo entries are dropped first. The request is then appended, ended, and made
            // undoable by advancing the cursor.
            DiscardRedo();
            m_requests.Add(request);
            request.EndRequest();
            m_nTargetIndex++;
        }
        public void StepForward()
        {
            // The cursor never passes the end of the list.
            if (m_nTargetIndex != RequestCount)
                m_nTargetIndex++;
        }
        public void RemoveRequest(IUndo undo)
        {
            UndoManagerRequest request;
            for (int n = 0; n < RequestCount; n++)
            {
                request = m_requests[n];
                if ((object)request.Request == (object)undo)
                {
                    m_requests.RemoveAt(n);
                    // Only the first request wrapping this IUndo is removed; the cursor drops by
                    // one when the removed entry was below it.
                    if (m_nTargetIndex > n)
                    {
                        m_nTargetIndex--;
                        break;
                    }
                    break;
                }
            }
        }
    }
}
