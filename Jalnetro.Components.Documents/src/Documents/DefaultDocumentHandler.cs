using System;
using System.Windows.Forms;
using Jalnetro.Components.ClipboardMonitor;
using Jalnetro.Components.Common;
using Jalnetro.Components.Common.Enums;
using Jalnetro.Components.Common.Text;
using Jalnetro.Components.WindowsAPI;

namespace Jalnetro.Components.Documents.Documents
{
	/// <summary>
	/// Default document handler class - when no other supported application has been detected
	/// </summary>
	class DefaultDocumentHandler : DocumentBase, IDocumentHandler
	{
		private bool _useInsert;

		public string Name { get; private set; }

		private int _predelay = 300;
		/// <summary>
		/// Holds the window whose selection is copied through the clipboard.
		/// </summary>
		private IntPtr WinHandle = IntPtr.Zero;

		/// <summary>
		/// Initialising constructor - no specific document type
		/// </summary>
		public DefaultDocumentHandler(Common.WindowTypes.WindowTypeEventArgs evArgs, bool insert, int preDelay)
		{
			WinHandle = evArgs.WindowHandle;
			// insert is ignored; this is always set to true.
			_useInsert = true;
			_predelay = preDelay;
			Name = "Default";
		}

		public bool Initialise()
		{
			return true;
		}

		/// <summary>
		/// The copied selection, as plain text.
		/// </summary>
		public string GetTextForSpeech(SelectionType selectionType)
		{
			return GetSectionFromCarat(selectionType).Text;
		}

		/// <summary>
		/// Saves the clipboard, copies the selection from the target window, then puts the saved
		/// formats back.
		/// </summary>
		public TextData GetSectionFromCarat(SelectionType selectionType)
		{
			bool bUseClip = false;
				DataObject originalClipboardData = new DataObject();
				IDataObject currentClipboardData = Clipboard.GetDataObject();
				if (currentClipboardData != null)
				{
					foreach (string format in currentClipboardData.GetFormats())
					{
						// These picture and embedding formats are skipped when the clipboard is
						// saved, so they are not put back.
						if (format != "EnhancedMetafile" && format != "Art::GVML" && format != "Embed Source" && format != "MetaFilePict")
							originalClipboardData.SetData(format, currentClipboardData.GetData(format));
					}
					bUseClip = true;
				}

			// Waits before copying so the target window can be ready for the copy.
			System.Threading.Thread.Sleep(_predelay);
			// Get the text
			TextData textInfo = new TextData();
			textInfo.Text = ClipboardHelper.CopySelected(250, WinHandle);

			if (bUseClip)
			{
				try
				{
					// Passing true keeps the restored data after this process exits. Failure to
					// restore is ignored.
					Clipboard.SetDataObject(originalClipboardData, true);
				}
				catch { }
			}

			// With no text copied, the text is null.
			if (textInfo.Text != null)
			{
				textInfo = GetTextInfo(textInfo.Text);
			}
			return textInfo;
		}

		public bool IsTextSelected(IntPtr activeChildWindow)
		{
			return !string.IsNullOrEmpty(GetTextForSpeech(SelectionType.None));
		}

		// An unknown window has nothing to move through or highlight.
		public string GetPreviousRange(SelectionType selectionType, bool forSpeaking)
		{
			return null;
		}

		public string GetNextRange(SelectionType selectionType, bool forSpeaking)
		{
			return null;
		}

		public bool IsEndOfDocument()
		{
			return true;
		}

		public bool IsInternalWindow(IntPtr hWnd)
		{
			return false;
		}

		public void HighlightCurrentRange()
		{
		}

		public void HighlightWord(int wordNumber)
		{
		}

		public void RemoveAllHighlights()
		{
		}
	}
}
