namespace App.Interop {
    using System;
    using System.Threading;
    using System.Windows.Forms;
    using System.Timers;
    using S=CydaRo.SDK;

    public class SplashScreen : S.DisposableObject {
        private Form hw;
        private System.Timers.Timer hx;

        public SplashScreen(Form p_form) {
            hw = p_form;
        }

        /**
         * Event to notify that splash time has elapsed...
         **/
        private event EventHandler Elapsed;
        protected override bool PerformDisposeOperation() {
            bool isDisposed = base.PerformDisposeOperation();
            if (isDisposed) {
                try {
                    if (hx != null) {
                        hx.Dispose();hx = null;
                    }
                    if (hw != null) {
                        hw.Hide();hw = null;
                    }
                } catch {}
            }
            return isDisposed;
        }
        public event EventHandler Completed {
            add { Elapsed += value; }
            remove { Elapsed -= value; }
        }
        public Form SplashForm {
            get { return hw; }
        }

        private void OnElapsed(EventArgs e) {
            if (Elapsed != null) { Elapsed(this, e);}
        }
        private void OnTimerElapsed(object p_sender, ElapsedEventArgs p_e) {
            if (hw != null && hx != null) {
                OnElapsed(new EventArgs());
            }
        }

        /**
         * Display the dialog
         **/
        public void ShowSplash(uint p_nTimerInterval) {
            hx = new System.Timers.Timer();
            hx.Elapsed += OnTimerElapsed;
            hx.Interval = p_nTimerInterval;
            hx.SynchronizingObject = hw;
            hx.Enabled = true;
            hw.StartPosition = FormStartPosition.CenterScreen;
            hw.Show();hw.Invalidate();hw.Update();
        }
        public void CloseAfterDialog(Control p_parent) {
            hw.StartPosition = (p_parent != null && p_parent.Visible)
                                    ? FormStartPosition.CenterParent
                                    : FormStartPosition.CenterScreen;
            S.PSSDK.ShowDialog(hw, p_parent);
            hw = null;
        }
    }
}
