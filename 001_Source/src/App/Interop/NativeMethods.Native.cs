namespace App.Interop {
    using System;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Text;

    public static partial class NativeMethods {
        [DllImport("user32", EntryPoint = "CallNextHookEx")]
        private static extern int A(IntPtr p_hook, int p_code, IntPtr p_wParam, IntPtr p_lParam);
        [DllImport("user32", EntryPoint = "SetWindowsHookEx")]
        private static extern IntPtr A(HookType p_type, HookProcedure p_procedure, IntPtr p_module, int p_threadId);
        [DllImport("user32", EntryPoint = "UnhookWindowsHookEx")]
        private static extern int A(IntPtr p_hook);
        [DllImport("user32", EntryPoint = "ShowWindow")]
        private static extern Boolean A(IntPtr p_window, int p_command);
        [DllImport("user32", EntryPoint = "WindowFromPoint")]
        private static extern IntPtr A(Point p_point);
        [DllImport("user32", EntryPoint = "InternalGetWindowText", CharSet = CharSet.Unicode)]
        private static extern Int32 A(IntPtr p_window, StringBuilder p_text, Int32 p_maxCount);
        [DllImport("user32", EntryPoint = "GetWindowLong")]
        private static extern IntPtr A(IntPtr p_window, IntPtr p_index);
        [DllImport("user32", EntryPoint = "GetUpdateRect")]
        private static extern Int32 A(IntPtr p_window, ref NativeRect p_rect, Boolean p_erase);
        [DllImport("user32", EntryPoint = "PeekMessage")]
        private static extern Boolean A(ref NativeMessage p_msg, IntPtr p_window, UInt32 p_filterMin, UInt32 p_filterMax, UInt32 p_remove);
        [DllImport("user32", EntryPoint = "GetMessage")]
        private static extern Int32 A(ref NativeMessage p_msg, IntPtr p_window, UInt32 p_filterMin, UInt32 p_filterMax);
        [DllImport("user32", EntryPoint = "DispatchMessage")]
        private static extern IntPtr A(ref NativeMessage p_msg);
        [DllImport("user32", EntryPoint = "BeginPaint")]
        private static extern IntPtr A(IntPtr p_window, ref PaintStruct p_paint);

        /**
         * A Windows hook installed on demand, with the listener its events go to...
         **/
        private sealed class HookSession {
            private readonly HookType m_type;
            private readonly HookProcedure m_procedure;
            private IntPtr m_handle = IntPtr.Zero;
            private IMouseListener m_listener = null;

            public HookSession(HookType p_type, HookProcedure p_procedure) {
                m_type = p_type;
                m_procedure = p_procedure;
            }

            public IntPtr Handle { get { return m_handle; } }
            public IMouseListener Listener { get { return m_listener; } }
            public bool IsHooking { get { return m_handle != IntPtr.Zero; } }

            public bool Register(IMouseListener p_listener) {
                if (m_handle == IntPtr.Zero) {
                    m_handle = SetHook(m_type, m_procedure);
                }
                if (m_handle == IntPtr.Zero) {
                    return false;
                }
                m_listener = p_listener;
                return true;
            }

            public bool Unhook() {
                if (m_handle == IntPtr.Zero) {
                    return false;
                }
                int iResult = A(m_handle);
                m_handle = IntPtr.Zero;
                m_listener = null;
                return iResult != 0;
            }
        }
    }
}
