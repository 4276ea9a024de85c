using System;
using System.Reflection;
using System.Drawing;
using System.Windows.Forms;

using CydaRo.SDK.Objects;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Undo;
using CydaRo.SDK.Messages;
using CydaRo.SDK.MessageLog;

namespace CydaRo.SDK {
	static public class PSSDK {
		public const int FullExprLevels = Int32.MaxValue;
		public const int MaxShortNameLength = 32;
		public static readonly string Condensed = "(Condensed)";

		#region Private Fields 

		static bool Active = false;
		static bool AllowRequests = false;
		static IBaseManager Base = null;
		static Bitmap CopyButtonBitmap = null;
		static Bitmap LinkedToButtonBitmap = null;
		static Bitmap PasteButtonBitmap = null;
		static IClientManager Client = null;
		static Font[] Fonts = null;
		static NamedLock GlobalLock = new NamedLock(A.ResourceStringTable.GetString(5261));
		static IPluginHost Host = null;
		static IPluginManager Manager = null;
		static Size Size = Size.Empty;
		static ISymbolManager SymbolManagerInt = null;
		static Version VersionInt = null;
		static BoolMessageResult FalseResultInt = new BoolMessageResult(false);
		static BoolMessageResult TrueResultInt = new BoolMessageResult(true);

		#endregion Private Fields 

		#region Constructors 

		static PSSDK() {
			VersionInt = CallingAssemblyVersion;

			Color clr = Color.FromArgb(0, 255, 0);
			CopyButtonBitmap = A.OM.Copy;
			CopyButtonBitmap.MakeTransparent(clr);
			LinkedToButtonBitmap = A.OM.LinkedTo;
			LinkedToButtonBitmap.MakeTransparent(clr);
			PasteButtonBitmap = A.OM.Paste;
			PasteButtonBitmap.MakeTransparent(clr);

			Size = Size.Round(CopyButtonBitmap.PhysicalDimension);
			Size.Width += 8;
			Size.Height += 8;

			CreateFonts();
		}

		static void CreateFonts() {
			Fonts = new Font[4];
			Fonts[(int)FontType.Normal] = new Font(FontFamily.GenericSansSerif, 8.25F);
			Fonts[(int)FontType.Bold] = new Font(FontFamily.GenericSansSerif, 8.25F, FontStyle.Bold);
			Fonts[(int)FontType.Title] = new Font(FontFamily.GenericSansSerif, 12.0F, FontStyle.Bold);
			Fonts[(int)FontType.MessageLog] = new Font(A.ResourceStringTable.GetString(5272), 7.0F);
		}

		#endregion Constructors 

		#region Public Properties 

		public static string ApplicationDescription {
			get {
				if(Host != null)
					return Host.ApplicationDescription;
				return String.Empty;
			}
		}

		public static string ApplicationName {
			get {
				if(Host != null)
					return Host.ApplicationName;
				return String.Empty;
			}
		}

		public static string ApplicationPath {
			get {
				if(Host != null)
					return Host.ApplicationPath;
				return System.AppDomain.CurrentDomain.BaseDirectory;
			}
		}

		public static bool InForm {
			get {
				if(Host != null)
					return Host.InForm;
				return false;
			}
		}

		public static bool InShutdown {
			get {
				if(Host != null)
					return Host.InShutdown;
				return true;
			}
		}

		#endregion Public Properties 
		#region Public Methods 
		public static string Decode(string sValue) {
			if(Base != null) return Base.Decode(sValue);
			return String.Empty;
		}

		public static void DoKeyPress(Control control, Keys key) {
			if(Base != null) Base.DoKeyPress(control, key);
			else throw new PSSDKException(PSSDKExceptionCode.NotSupported);
		}

		public static string Encode(string sValue) {
			if(Base != null) return Base.Encode(sValue);
			return String.Empty;
		}

		public static int FormatterChildIndex {
			get {
				if(Base != null)
					return Base.FormatterChildIndex;

				return 0;
			}
		}

		public static object GetClipboardData(object parent, DataFormats.Format format, string sFormatName, Version version, bool bUseCache) {
			if(Base != null)
				return Base.GetClipboardData(parent, format, sFormatName, version, bUseCache);

			return null;
		}

		public static object GetFormatterParentObject(object o) {
			if(Base != null)
				return Base.GetFormatterParentObject(o);

			return null;
		}

		public static bool HasClipboardData(DataFormats.Format format) {
			if(Base != null)
				return Base.HasClipboardData(format);

			return false;
		}

		public static bool PumpMessage(Control control) {
			if(Base != null)
				return Base.PumpMessage(control);
			throw new PSSDKException(PSSDKExceptionCode.NotSupported);
		}

		public static void SetClipboardData(object o, DataFormats.Format format, string sFormatName, Version version) {
			if(Base != null)
				Base.SetClipboardData(o, format, sFormatName, version);
			else throw new PSSDKException(PSSDKExceptionCode.NotSupported);
		}

		#region UI 

		public static void OnMenuStripClosed(object sender, ToolStripDropDownClosedEventArgs e) {
			if(Host != null)
				Host.LeaveForm();
		}

		public static void ShowContextMenu(Point pt, ContextMenuStrip menu) {
			if(menu == null)
				return;

			if(Host != null)
				Host.EnterForm();

			try {
				menu.Closed -= new ToolStripDropDownClosedEventHandler(OnMenuStripClosed);
				menu.Closed += new ToolStripDropDownClosedEventHandler(OnMenuStripClosed);
				menu.Show(pt);
			} catch(Exception e) {
				if(Host != null) {
					Host.ShowError(e);
					Host.LeaveForm();
				}
			}
		}


		public static Font GetFont(FontType fontType) {
			if(Fonts == null)
				CreateFonts();
			return Fonts[(int)fontType];
		}

		public static string GetConnectionStatusString(ConnectionStatus status) {
			switch(status) {
				case ConnectionStatus.NotConnected:
					return A.OM.sConnectionStatusNotConnected;
				case ConnectionStatus.Connecting:
					return A.OM.sConnectionStatusConnecting;
				case ConnectionStatus.Connected:
					return A.OM.sConnectionStatusConnected;
				case ConnectionStatus.Disconnecting:
					return A.OM.sConnectionStatusDisconnecting;
				case ConnectionStatus.Disconnected:
					return A.OM.sConnectionStatusDisconnected;
				case ConnectionStatus.Error:
					return A.OM.sConnectionStatusError;
				case ConnectionStatus.Reconnecting:
					return A.OM.sConnectionStatusReconnecting;
				default:
					throw new PSSDKException(PSSDKExceptionCode.InvalidType);
			}
		}

		public static void EnterForm() {
			if(Host != null)
				Host.EnterForm();
		}

		public static void LeaveForm() {
			if(Host != null)
				Host.LeaveForm();
		}

		public static void ShowError(Exception e) {
			if(Host != null)
				Host.ShowError(e);
		}

		public static void Trace(string sMessage) {
			if(Host != null)
				Host.Trace(sMessage);
		}

		public static DialogResult ShowDialog(Form form, Control parent) {
			if(InShutdown)
				return DialogResult.Abort;

			return form.ShowDialog();
		}

		public static DialogResult ShowMessageBox(string sText, MessageBoxButtons buttons) {
			return ShowMessageBox(sText, ApplicationDescription, buttons);
		} //ShowMessageBox

		public static DialogResult ShowMessageBox(string sText, string sCaption, MessageBoxButtons buttons) {
			DialogResult result = DialogResult.Cancel;
			EnterForm();

			try {
				result = MessageBox.Show(sText, sCaption, buttons);
			} catch {
			} finally {
				LeaveForm();
			}

			return result;
		} //ShowMessageBox

		public static DialogResult ShowMessageBox(string sText, MessageBoxButtons buttons, MessageBoxIcon icon) {
			return ShowMessageBox(sText, ApplicationDescription, buttons, icon);
		} //ShowMessageBox

		public static DialogResult ShowMessageBox(string sText, string sCaption, MessageBoxButtons buttons, MessageBoxIcon icon) {
			DialogResult result = DialogResult.Cancel;
			EnterForm();

			try {
				result = MessageBox.Show(sText, sCaption, buttons, icon);
			} catch {
			} finally {
				LeaveForm();
			}

			return result;
		} //ShowMessageBox

		#endregion UI 

		public static void AddUndo(IUndo undo) {
			if(Host != null)
				Host.AddUndo(undo);
		}

		public static AllowUndoType AllowUndo(IUndoParent parent) {
			if(Host != null)
				return Host.AllowUndo(parent);

			return AllowUndoType.None;
		}

		public static string Unnamed { get { return A.OM.sUnnamed; } }

		public static string UIBuilderPkt { get { return A.ResourceStringTable.GetString(21945); } }

		public static MessageResult BroadcastMessage(MessageCode code, MessageArgs m) {
			if(Host != null)
				return Host.BroadcastMessage(code, m);
			return null;
		}

		public static void Cleanup() {
			if(Fonts != null) {
				for(int index = 0; index < Fonts.Length; ++index) {
					Font font = Fonts[index];
					if(font != null) {
						font.Dispose();
						Fonts[index] = null;
					}
				}

				Fonts = null;
			}

			PluginHost = null;
		} //Cleanup

		public static object CheckClone(ISettableObject dest, ISettableObject source, bool bSet, bool bTotal) {
			if(source != null) {
				if(bSet && dest != null && dest.GetType() == source.GetType()) {
					dest.Copy(source, bSet, bTotal);
					return dest;
				} else {
					return source.Clone(bSet, bTotal);
				}
			} else {
				return null;
			}
		} //CheckClone

		public static BoolMessageResult FalseResult {
			get {
				return FalseResultInt;
			}
		} //FalseResult

		public static string GetDefaultObjectName(ObjectType objectType, TypeStyles typeStyles) {
			if(Host != null)
				return Host.GetDefaultObjectName(objectType, typeStyles);
			return string.Empty;
		}

		public static void FinishOffscreenDraw(Graphics screen, Rectangle rcBitmap, Graphics bitmap) {
			A.OffscreenDrawing.A(screen, rcBitmap, bitmap);
		}

		public static Bitmap GetOffscreenBitmap(Graphics bitmap) {
			return A.OffscreenDrawing.A(bitmap);
		}

		public static bool IgnoreUndoError {
			get {
				if(Host != null)
					return Host.IgnoreUndoError;
				return false;
			}
		}

		public static bool IsActive() { return Active; }

		public static bool IsObjectUsed(object o, bool bActiveOnly) {
			if(Host != null) {
				try {
					IsObjectUsedMessageArgs objectUsed = new IsObjectUsedMessageArgs(o, bActiveOnly);
					BoolMessageResult result = BroadcastMessage(MessageCode.IsObjectUsed, objectUsed) as BoolMessageResult;
					if(result != null)
						return result.Result;
				} catch { //in case client has no delegate handlers
				}
			}

			return false;
		} //IsObjectUsed

		public static IUndo LastUndo {
			get {
				if(Host != null)
					return Host.LastUndo;
				return null;
			}
		}

		public static bool Modified {
			get {
				if(Host != null)
					return Host.Modified;
				return false;
			}

			set {
				if(Host != null)
					Host.Modified = value;
			}
		}

		public static void OffscreenDraw(Control control, PaintEventArgs e) {
			A.OffscreenDrawing.A(control, e);
		}

		public static void RemoveUndo(IUndo undo) {
			if(Host != null)
				Host.RemoveUndo(undo);
		}

		public static void ShowHelp(string sHelpFile, int nTopicId) {
			if(Host != null)
				Host.ShowHelp(sHelpFile, nTopicId);
		}

		public static void ShowStatus(string sMessage) {
			if(Host != null)
				Host.ShowStatus(sMessage);
		}

		public static void InitializeToolStripItem(ToolStripItem item, string sToolTip) {
			item.ToolTipText = sToolTip;

			item.MouseEnter += new EventHandler(OnMouseEnter);
			item.MouseLeave += new EventHandler(OnMouseLeave);

			if(!string.IsNullOrEmpty(sToolTip))
				item.Paint += new PaintEventHandler(OnItemPaint);
		} //InitializeToolStripItem

		private static void OnItemPaint(object sender, PaintEventArgs e) {
			ToolStripItem item = sender as ToolStripItem;
			if(item != null && item.Selected && !item.Pressed)
				ShowStatus(item.ToolTipText);
		}

		private static void OnMouseEnter(object sender, EventArgs e) {
			ToolStripItem item = sender as ToolStripItem;
			if(item != null)
				ShowStatus(item.ToolTipText);
		}

		private static void OnMouseLeave(object sender, EventArgs e) {
			ToolStripItem item = sender as ToolStripItem;
			if(item != null)
				ShowStatus(string.Empty);
		}


		public static Graphics StartOffscreenDraw(Graphics screen, Rectangle rcBitmap) {
			return A.OffscreenDrawing.A(screen, rcBitmap);
		}

		public static void AddMessage(string sMessage, string sContext, CydaRo.SDK.MessageLog.MessageStyle style) {
			IMessageLog log = PSSDK.MessageLog;
			if(log != null)
				log.AddMessage(sMessage, sContext, style);
		} //AddMessage

		public static void AddMessage(string sMessage, string sContext, string sSubcontext, string sSymbol, MessageStyle style, Color clrText, Color clrBack, ushort uImageIndex) {
			IMessageLog log = PSSDK.MessageLog;
			if(log != null)
				log.AddMessage(sMessage, sContext, sSubcontext, sSymbol, style, clrText, clrBack, uImageIndex);
		} //AddMessage

		public static void SetActive(bool bActive) { Active = bActive; }

		public static bool AllowProviderRequests { get { return AllowRequests; } set { AllowRequests = value; } }

		public static IBaseManager BaseManager { get { return Base; } set { Base = value; } }

		public static IClientManager ClientManager { get { return Client; } set { Client = value; } }

		public static Bitmap CopyBitmap { get { return CopyButtonBitmap; } }

		public static Size DefaultButtonSize { get { return Size; } }

		public static int ExprLevels {
			get {
				if(Client != null) {
					IWorkspaceObject workspace = Client.Workspace;
					if(workspace != null && workspace.LimitExprLevels)
						return workspace.ExprLevels;
				}

				return FullExprLevels;
			}
		} //ExprLevels

		public static Bitmap LinkedToBitmap { get { return LinkedToButtonBitmap; } }

		public static int MaxUndoSteps {
			get {
				if(Client != null) {
					IWorkspaceObject workspace = Client.Workspace;
					if(workspace != null)
						return workspace.MaxUndoSteps;
				}

				return 0;
			}
		} //MaxUndoSteps

		public static IMessageLog MessageLog {
			get {
				if(Client != null)
					return Client.MessageLog;
				return null;
			}
		} //MessageLog

		public static string NoObject { get { return A.OM.sNoObject; } }

		public static string NoSource { get { return A.OM.sNoSource; } }

		public static IObjectLibrary ObjectLibrary {
			get {
				if(Client != null)
					return Client.ObjectLibrary;
				return null;
			}
		} //ObjectLibrary

		public static Bitmap PasteBitmap { get { return PasteButtonBitmap; } }

		public static IPluginHost PluginHost {
			get { return Host; }
			set {
				Host = value;
				if(Host == null) { //if shut down then cleanup
					A.OffscreenDrawing.A();
				}
			}
		} //PluginHost

		public static IPluginManager PluginManager { get { return Manager; } set { Manager = value; } }

		public static ISymbolManager SymbolManager { get { return SymbolManagerInt; } set { SymbolManagerInt = value; } }

		public static BoolMessageResult TrueResult {
			get {
				return TrueResultInt;
			}
		} //TrueResult

		public static Version Version { get { return VersionInt; } }

		static Version CallingAssemblyVersion {
			get {
				Assembly asmCaller = System.Reflection.Assembly.GetCallingAssembly();
				if(asmCaller != null) {
					AssemblyName name = asmCaller.GetName();
					if(name != null)
						return name.Version;
				}

				return new Version(0, 0);
			} //CallingAssemblyVersion
		} //CallingAssemblyVersion
		#endregion Public Methods 
	} //PSSDK
}
