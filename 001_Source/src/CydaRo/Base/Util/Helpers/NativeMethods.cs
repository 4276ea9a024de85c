namespace App.Interop {
    using P = CydaRo;
    using S = CydaRo.SDK;
    using System;
    using System.Diagnostics;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Security.Permissions;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;

    public static partial class NativeMethods {
        private enum HookPhase { Low = 0, Normal = 1, High = 2 }

        private struct NativePoint {
            public Int32 X2, Y2;
        }

        private struct NativeRect {
            public Int32 Left, Top, Right, Bottom;
        }

        private struct NativeMessage {
            public IntPtr Hwnd;
            public UInt32 Message;
            public IntPtr WParam;
            public IntPtr LParam;
            public UInt32 Time;
            public NativePoint Point;
        }
        private struct PaintStruct {
            public IntPtr Hdc;
            public Int32 Erase;
            public NativeRect Rect;
            public Int32 Restore;
            public Int32 IncUpdate;
            public Int32 Reserved1;
            public Int32 Reserved2;
            public Int32 Reserved3;
            public Int32 Reserved4;
            public Int32 Reserved5;
            public Int32 Reserved6;
            public Int32 Reserved7;
            public Int32 Reserved8;
        }
        private struct MouseHookStruct {
            public NativePoint Point;
            // Retrieves the window handle to the window that has the mouse captured. 
            public IntPtr Hwnd;
            // Retrieves information about the hit-test code
            public UInt32 Flags;
            public IntPtr ExtraInfo;
        }

        private const int SW_RESTORE = 9;
        private const int VK_DELETE = 46;
        private const int WM_SETTEXT = 12;
        private const int WM_GETTEXT = 13;
        private const int WM_GETTEXTLENGTH = 14;
        private const int WM_PAINT = 15;
        private const int WM_QUERYENDSESSION = 0x0011;
        private const int WM_QUIT = 18;
        private const int WM_ERASEBKGND = 20;
        private const int WM_SYSCOLORCHANGE = 21;
        private const int WM_NCMOUSEMOVE = 160;
        private const int WM_NCLBUTTONDOWN = 161;
        private const int WM_NCLBUTTONUP = 162;
        private const int WM_NCLBUTTONDBLCLK = 163;
        private const int WM_NCRBUTTONDOWN = 164;
        private const int WM_NCRBUTTONUP = 165;
        private const int WM_NCRBUTTONDBLCLK = 166;
        private const int WM_NCMBUTTONDOWN = 167;
        private const int WM_NCMBUTTONUP = 168;
        private const int WM_NCMBUTTONDBLCLK = 169;
        private const int WM_NCXBUTTONDOWN = 171;
        private const int WM_NCXBUTTONUP = 172;
        private const int WM_NCXBUTTONDBLCLK = 173;
        private const int WM_KEYDOWN = 0x100;
        private const int WM_KEYUP = 0x101;
        private const int WM_MOUSEMOVE = 0x200;
        private const int WM_LBUTTONDOWN = 513;
        private const int WM_LBUTTONUP = 514;
        private const int WM_LBUTTONDBLCLK = 515;
        private const int WM_RBUTTONDOWN = 516;
        private const int WM_RBUTTONUP = 517;
        private const int WM_RBUTTONDBLCLK = 518;
        private const int WM_MBUTTONDOWN = 519;
        private const int WM_MBUTTONUP = 520;
        private const int WM_MBUTTONDBLCLK = 521;
        private const int WM_XBUTTONDOWN = 523;
        private const int WM_XBUTTONUP = 524;
        private const int WM_XBUTTONDBLCLK = 525;
        private const int WM_MDIACTIVATE = 546;
        private const int WM_MDIRESTORE = 547;
        private const int WM_MDINEXT = 548;
        private const int WM_MDIMAXIMIZE = 549;
        private const int WM_PRINTCLIENT = 792;
        private const int VK_XBUTTON1 = 5;
        private const int VK_XBUTTON2 = 6;
        private const int HC_ACTION = 0;
        private const int HC_NOREMOVE = 3;
        [DllImport("user32")]
        private static extern Boolean EndPaint(IntPtr hWnd, ref PaintStruct lpPaint);
        [DllImport("user32")]
        public static extern Int16 GetAsyncKeyState(int vKey);
        [DllImport("user32")]
        private static extern IntPtr GetFocus();
        [DllImport("user32.dll")]
        private static extern Int16 GetKeyState(int nVirtKey);
        [DllImport("user32.dll")]
        private static extern Int32 GetWindowText(IntPtr hWnd, StringBuilder lpString, Int32 nMaxCount);
        [DllImport("user32")]
        private static extern Boolean IsIconic(IntPtr hWnd);
        [DllImport("user32", CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
        private static extern IntPtr PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
        [DllImport("user32.dll", CharSet = CharSet.Auto), SuppressUnmanagedCodeSecurity]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
        [DllImport("user32.dll")]
        private static extern Boolean SetForegroundWindow(IntPtr hWnd);
        [DllImport("user32")]
        private static extern Boolean TranslateMessage(ref NativeMessage lpMsg);

        /**
         * Hook management...
         **/
        private static S.NamedLock s_paintLock = new S.NamedLock("CydaRoDrawControl");
        private static PaintStruct s_paintStruct = new PaintStruct();
        private static HookSession s_hookSession = new HookSession(HookType.Mouse, new HookProcedure(HookProc));

        /**
         * Supporting windows messages that use Word values
         **/
        public static UInt16 LowWord(int p) {
            return (UInt16)p;
        }
        public static UInt16 HighWord(int p) {
            return (UInt16)((p >> 16) & 0xffff);
        }

        private static MouseEventInfo CreateMouseEvent(IntPtr p_windowsHook, MouseHookStruct p_hookStruct) {
            MouseButtons enButton = MouseButtons.None;
            switch (p_windowsHook.ToInt32()) {
              case WM_NCLBUTTONDOWN:
              case WM_NCLBUTTONUP:
              case WM_NCLBUTTONDBLCLK:
              case WM_LBUTTONDOWN:
              case WM_LBUTTONUP:
              case WM_LBUTTONDBLCLK:
                enButton = MouseButtons.Left;
                break;
              case WM_NCRBUTTONDOWN:
              case WM_NCRBUTTONUP:
              case WM_NCRBUTTONDBLCLK:
              case WM_RBUTTONDOWN:
              case WM_RBUTTONUP:
              case WM_RBUTTONDBLCLK:
                enButton = MouseButtons.Right;
                break;
              case WM_NCMBUTTONDOWN:
              case WM_NCMBUTTONUP:
              case WM_NCMBUTTONDBLCLK:
              case WM_MBUTTONDOWN:
              case WM_MBUTTONUP:
              case WM_MBUTTONDBLCLK:
                enButton = MouseButtons.Middle;
                break;
              case WM_NCXBUTTONDOWN:
              case WM_NCXBUTTONUP:
              case WM_NCXBUTTONDBLCLK:
              case WM_XBUTTONDOWN:
              case WM_XBUTTONUP:
              case WM_XBUTTONDBLCLK:
                enButton = GetXButton();
                break;
            }
            Control window = Control.FromChildHandle(p_hookStruct.Hwnd);
            Point location = new Point(p_hookStruct.Point.X2, p_hookStruct.Point.Y2);
            return new MouseEventInfo(enButton, location, window, (MouseFlags)(int)p_hookStruct.Flags);
        }
        private static MouseButtons GetXButton() {
            if (IsKeyDown((Int16)VK_XBUTTON1)) {
                return MouseButtons.XButton1;
            }
            if (IsKeyDown((Int16)VK_XBUTTON2)) {
                return MouseButtons.XButton2;
            }
            return MouseButtons.None;
        }

        public static bool RegisterListener(IMouseListener p_consumer) {
            return s_hookSession != null && s_hookSession.Register(p_consumer);
        }
        public static bool IsHooking { get { return s_hookSession != null && s_hookSession.IsHooking; } }
        public static int HookProc(Int32 p_code, IntPtr p_windowsHook, IntPtr p_ptrStruct) {
            if (s_hookSession == null) {
                return 0;
            } // Not hooking mouse events!
            IMouseListener cmsgHandler = s_hookSession.Listener;
            if (p_code >= HC_ACTION && p_code == 0 && cmsgHandler != null) {
                // Let clients determine what to do
                MouseEventInfo e;
                try {
                    MouseHookStruct hookStruct = (MouseHookStruct)Marshal.PtrToStructure(p_ptrStruct, typeof(MouseHookStruct));
                    e = CreateMouseEvent(p_windowsHook, hookStruct);
                    switch (p_windowsHook.ToInt32()) {
                      case WM_MOUSEMOVE:
                        cmsgHandler.OnMouseMove(e);
                        break;
                      case WM_NCMOUSEMOVE:
                        e.MarkNonClient();
                        cmsgHandler.OnMouseMove(e);
                        break;
                      case WM_LBUTTONDOWN:
                      case WM_RBUTTONDOWN:
                      case WM_MBUTTONDOWN:
                      case WM_XBUTTONDOWN:
                        cmsgHandler.OnMouseDown(e);
                        break;
                      case WM_NCLBUTTONDOWN:
                      case WM_NCRBUTTONDOWN:
                      case WM_NCMBUTTONDOWN:
                      case WM_NCXBUTTONDOWN:
                        e.MarkNonClient();
                        cmsgHandler.OnMouseDown(e);
                        break;
                      case WM_LBUTTONUP:
                      case WM_RBUTTONUP:
                      case WM_MBUTTONUP:
                      case WM_XBUTTONUP:
                        cmsgHandler.OnMouseUp(e);
                        break;
                      case WM_NCLBUTTONUP:
                      case WM_NCRBUTTONUP:
                      case WM_NCMBUTTONUP:
                      case WM_NCXBUTTONUP:
                        e.MarkNonClient();
                        cmsgHandler.OnMouseUp(e);
                        break;
                      case WM_LBUTTONDBLCLK:
                      case WM_RBUTTONDBLCLK:
                      case WM_MBUTTONDBLCLK:
                      case WM_XBUTTONDBLCLK:
                        cmsgHandler.OnMouseDoubleClick(e);
                        break;
                      case WM_NCLBUTTONDBLCLK:
                      case WM_NCRBUTTONDBLCLK:
                      case WM_NCMBUTTONDBLCLK:
                      case WM_NCXBUTTONDBLCLK:
                        e.MarkNonClient();
                        cmsgHandler.OnMouseDoubleClick(e);
                        break;
                    }
                } catch {}
            }
            return A(s_hookSession.Handle, p_code, p_windowsHook, p_ptrStruct);
        }
        public static bool TryUnhook() {
            return s_hookSession != null && s_hookSession.Unhook();
        }

        public static IntPtr SetHook(HookType p_type, HookProcedure p_method) {
            return A(p_type, p_method, IntPtr.Zero, Thread.CurrentThread.ManagedThreadId);
        }
        public static Int32 GetRawHandleValue(IntPtr p_hookHandle) {
            return A(p_hookHandle);
        }
        private static void ActivateWindow(IntPtr p_window) {
            if (IsIconic(p_window)) {
                A(p_window, SW_RESTORE);
            }
            SetForegroundWindow(p_window);
        }
        /**
         * Find control with point inside client coords...
         **/
        public static Control ControlAtPoint(Point p) {
            return Control.FromHandle(A(p));
        }

        public static Control ForegroundControl { get { return Control.FromHandle(GetFocus()); } }
        public static void PostKeyMessage(Control p_control, Keys p_key) {
            Int32 iControlKey = (Int32)p_key;
            IntPtr ptrParam = new IntPtr(iControlKey);
            PostMessage(p_control.Handle, WM_KEYDOWN, ptrParam, IntPtr.Zero);
        }
        public static void EndPaintAndUnlock(Message p_windowMsg, Graphics p_g) {
            if (p_g != null) {p_g.Dispose();}
            EndPaint(p_windowMsg.HWnd, ref s_paintStruct);
            Monitor.Exit(s_paintLock);
        }
        public static void SendFocusKeys(Control p_control) {
            PostKeyMessage(p_control, Keys.Tab);
            PostKeyMessage(p_control, Keys.LButton | Keys.Back | Keys.Shift);
        }
        public static string GetWindowTitle(IntPtr p_ptr) {
            StringBuilder sbText = new StringBuilder();
            sbText.Capacity = 40;
            A(p_ptr, sbText, 40);
            return sbText.ToString();
        }
        public static int GetWindowStyles(Control p_control) {
            return (int)A(p_control.Handle, IntPtr.Zero);
        }

        public static Rectangle GetWindowRectangle(Message p_message) {
            NativeRect rct = new NativeRect();
            if (A(p_message.HWnd, ref rct, false) == 0) {
                return Rectangle.Empty;
            } else {
                return Rectangle.FromLTRB(rct.Left, rct.Top, rct.Right, rct.Bottom);
            }
        }

        public static Message CreateMessage(Control p_control, IntPtr p_param) {
            return Message.Create(p_control.Handle, WM_PRINTCLIENT, p_param, IntPtr.Zero);
        }

        public static string GetWindowTextLong(IntPtr p_window) {
            StringBuilder sbText = new StringBuilder();
            sbText.Capacity = 256;
            GetWindowText(p_window, sbText, 256);
            return sbText.ToString();
        }
        public static bool IsEraseBackground(Message p) {
            return p.Msg == WM_ERASEBKGND;
        }
        public static bool IsKeyDown(Int16 p_key) {
            Int16 iState = GetKeyState(p_key);
            return (iState & 0x8000) == 0x8000;
        }
        public static bool IsGetTextMessage(Message p) {
            return p.Msg == WM_GETTEXT;
        }
        public static bool IsPaintMessage(Message p) {
            return p.Msg == WM_PAINT;
        }
        public static bool IsQueryEndSession(Message p) {
            return p.Msg == WM_QUERYENDSESSION;
        }
        public static bool IsSetTextMessage(Message p) {
            return p.Msg == WM_SETTEXT;
        }
        public static bool IsQueryOpenMessage(Message p) {
            return p.Msg == WM_SYSCOLORCHANGE;
        }

        public static void SetMdiZOrder(MdiClient p_mdi, Control p_ctl) {
            if (p_mdi == null || p_ctl == null) {
                throw new S.PSSDKException(S.PSSDKExceptionCode.InvalidParameter);
            }
            int iControls = p_mdi.Controls.Count;
            int iCtlIdx = p_mdi.Controls.IndexOf(p_ctl);
            if (iCtlIdx >= 0 && iControls > 1) {
                Control ctlAbove = null;
                if (iCtlIdx == 0) {
                    ctlAbove = p_mdi.Controls[1];
                } else {
                    ctlAbove = p_mdi.Controls[iCtlIdx - 1];
                }
                IntPtr ptrIsInsertAfter = new IntPtr((iCtlIdx == 0) ? 1 : 0);
                SendMessage(p_mdi.Handle, WM_MDINEXT, ctlAbove.Handle, ptrIsInsertAfter);
            } else {
                SendMessage(p_mdi.Handle, WM_MDIACTIVATE, p_ctl.Handle, IntPtr.Zero);
            }
        }

        public static bool ProcessPendingMessages(Control p_control) {
            NativeMessage rd = new NativeMessage();
            IntPtr windowHandle = p_control != null ? p_control.Handle : IntPtr.Zero;
            // If we can peek a message, and it's a quit message
            if (A(ref rd, windowHandle, 0u, 0u, 0u)) {
                if (rd.Message == WM_QUIT) {
                    return true;
                } else if (A(ref rd, windowHandle, 0u, 0u) != -1) {
                    TranslateMessage(ref rd);
                    A(ref rd);
                }
            }
            return false;
        }
        public static bool BringProcessToFront(Process p_proc) {
            if (p_proc != null) {
                ActivateWindow(p_proc.MainWindowHandle);
                return true;
            } else {
                return false;
            }
        }

        public static void SetControlText(Control p_control, string p_text) {
            IntPtr ptrText = Marshal.StringToHGlobalUni(p_text);
            try {
                SendMessage(p_control.Handle, WM_SETTEXT, IntPtr.Zero, ptrText);
            } finally {
                Marshal.FreeHGlobal(ptrText);
            }
        }
        public static void ShowAndActivate(Form p_form) {
            if (!p_form.Visible) {
                p_form.Show();
            }
            ActivateWindow(p_form.Handle);
        }
        /**
         * Returns the drawing surface for the control specified by the handle...
         **/
        public static Graphics BeginPaintGraphics(Message p_msg) {
            Monitor.Enter(s_paintLock);
            s_paintStruct = new PaintStruct();
            return Graphics.FromHdc(A(p_msg.HWnd, ref s_paintStruct));
        }
    }
}
