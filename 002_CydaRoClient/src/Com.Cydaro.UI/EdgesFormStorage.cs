using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CydaRo.Com.CydaroUI
{
    /// <summary>
    /// Keeps the last bounds of each kind of dialog for the session and puts a dialog back there.
    /// </summary>
    public static class EdgesFormStorage
    {
        private static readonly Dictionary<string, Rectangle> s_bounds = new Dictionary<string, Rectangle>();

        /// <summary>
        /// Restores the form's last bounds and stores them again when it closes.
        /// </summary>
        /// <param name="form">The form.</param>
        public static void Restore(Form form)
        {
            string sKey = form.GetType().FullName;
            Rectangle rcBounds;

            lock (s_bounds)
            {
                if (s_bounds.TryGetValue(sKey, out rcBounds))
                {
                    form.StartPosition = FormStartPosition.Manual;
                    form.Bounds = rcBounds;
                }
            }

            form.FormClosed += delegate(object sender, FormClosedEventArgs e)
            {
                lock (s_bounds)
                    s_bounds[sKey] = form.Bounds;
            };
        }
    }
}
