/*
 * A WinForms TextBox that exposes its own cut, copy, paste, delete and undo through IClipTarget
 * and IUndoTarget. It selects all text on focus and treats Return in a single-line box as leaving
 * and re-entering the field.
 */
namespace CydaRo.SDK.Controls
{
	using CydaRo.SDK;
	using CydaRo.SDK.Internal;
	using System;
	using System.Drawing.Design;
	using System.Windows.Forms;
	using System.Xml.Serialization;

	// For TextBox derivations.
	//
	public class PSTextBox : TextBox, IClipTarget, IUndoTarget
	{
		public PSTextBox()
		{
		}

		public bool CanClipCopy
		{
			get
			{
				return (this.SelectionLength > 0);
			}
		}

		public bool CanClipDelete
		{
			get
			{
				// Delete needs a writable box with at least one character at or after the caret;
				// for example, text "abc" with the caret at 3 gives false.
				if (this.ReadOnly)
				{
					return false;
				}
				int length = this.TextLength;
				return ((length > 0) && (this.SelectionStart < length));
			}
		}

		public bool CanClipPaste
		{
			get
			{
				if (this.ReadOnly)
				{
					return false;
				}
				return Clipboard.ContainsData(DataFormats.Text);
			}
		}

		public void ClipCopy()
		{
			this.Copy();
		}

		public string ClipCopyMenuText
		{
			get
			{
				// All four menu-text properties return this same string.
				return global::A.OM.sTypingMenuText;
			}
		}

		public void ClipCut()
		{
			this.Cut();
		}

		public void ClipDelete()
		{
			// With no selection, removes the single character after the caret, like the Delete
			// key; for "abc" with the caret at 1, it selects "b" and replaces it with nothing.
			if (this.SelectionLength > 0)
			{
				this.SelectedText = string.Empty;
			}
			else
			{
				int length = this.TextLength;
				int selectionStart = this.SelectionStart;
				if (selectionStart < length)
				{
					this.SelectionLength = 1;
					this.SelectedText = string.Empty;
				}
			}
		}

		public void ClipPaste()
		{
			base.Paste();
		}

		public string ClipPasteMenuText
		{
			get
			{
				return global::A.OM.sTypingMenuText;
			}
		}

		public void UpdateClipState()
		{
		}

		public bool CanRedo
		{
			get
			{
				// Redo is never available, and Redo() throws NotSupported.
				return false;
			}
		}

		public void Redo()
		{
			throw new PSSDKException(PSSDKExceptionCode.NotSupported);
		}

		public string RedoMenuText
		{
			get
			{
				return global::A.OM.sTypingMenuText;
			}
		}

		public string UndoMenuText
		{
			get
			{
				return global::A.OM.sTypingMenuText;
			}
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			this.SelectAll();
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp(e);
			if (e.KeyCode == Keys.Return)
			{
				// Return is handled here only when the box would not insert a newline for it.
				// OnLeave then OnGotFocus raise the Leave handlers and reselect all text, and any
				// exception from them is swallowed.
				if (!this.Multiline || !this.AcceptsReturn)
				{
					try
					{
						this.OnLeave(new EventArgs());
						this.OnGotFocus(new EventArgs());
					}
					catch
					{
					}
				}
			}
		}

		#region IUndoTarget Members

		// Is the target in a state where undo can be executed?
		bool IUndoTarget.CanUndo
		{
			get
			{
				// Explicit implementation that forwards to TextBoxBase's built-in undo.
				return this.CanUndo;
			}
		}

		void IUndoTarget.Undo()
		{
			this.Undo();
		}
		#endregion
	}
}
