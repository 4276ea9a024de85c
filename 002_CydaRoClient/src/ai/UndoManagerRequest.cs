using System.Windows.Forms;
using CydaRo.SDK.Undo;

namespace CydaRo.Client.Systems
{
    /// <summary>
    /// An undo step the <see cref="CydaRo.Client.Undo.UndoManager"/> keeps, with the window it was made in.
    /// </summary>
    public sealed class UndoManagerRequest
    {
        private readonly IUndo m_request;
        private readonly Control m_windowTarget;
        private int m_nDepth;

        public UndoManagerRequest(IUndo request, Control windowTarget)
        {
            m_request = request;
            m_windowTarget = windowTarget;
        }

        /// <summary>
        /// Starts undoing or redoing the step: its window gets the focus first.
        /// </summary>
        public void BeginRequest()
        {
            m_nDepth++;
            if (m_windowTarget != null && !m_windowTarget.IsDisposed && m_windowTarget.CanFocus)
                m_windowTarget.Focus();
        }

        public void EndRequest()
        {
            if (m_nDepth > 0)
                m_nDepth--;
        }

        /// <summary>
        /// Whether the step is being undone or redone.
        /// </summary>
        public bool InRequest
        {
            get { return m_nDepth > 0; }
        }

        public IUndo Request
        {
            get { return m_request; }
        }

        public Control WindowTarget
        {
            get { return m_windowTarget; }
        }
    }
}
