/*
 * Checks which handler DocumentHandlerFactory.Create picks for a window type. For a Word window it
 * returns the "MSWord" handler and traces an error when no Word document can be reached. For an
 * edit window it returns "Default", which reads the selected text and leaves the clipboard as it
 * found it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Jalnetro.Components.Common.WindowTypes;
using Jalnetro.Components.Documents;
using Xunit;

namespace Jalnetro.Components.Tests
{
    public class StartTests
    {
        [Fact]
        public void WordWindowGetsTheWordHandlerWhichLogsWhyWordCannotBeReached()
        {
            var log = new StringWriter();
            var listener = new TextWriterTraceListener(log);
            // Trace output is captured in a string so the error line can be asserted on.
            Trace.Listeners.Add(listener);
            try
            {
                var handler = DocumentHandlerFactory.Create(new WindowTypeEventArgs { WindowHandle = new IntPtr(42), WindowType = FocusWindowType.MSWord }, null, true, 0);

                listener.Flush();
                Assert.Equal("MSWord", handler.Name);
                Assert.Contains("ERROR Jalnetro.Components.Documents.MSWord.MSWordDocument: Problem getting active Word Document", log.ToString());
            }
            finally
            {
                // Removing the listener keeps later trace output out of this writer.
                Trace.Listeners.Remove(listener);
            }
        }

        [Fact]
        public void DefaultHandlerCopiesTheSelectionOfAnEditWindowAndPutsTheClipboardBack()
        {
            string name = null, read = null, clipboardAfter = null;
            // The form, clipboard and handler run on their own thread, set to STA below because
            // Windows Forms and the clipboard need a single-threaded apartment; results come out
            // through the captured locals and are asserted after Join.
            var thread = new Thread(() =>
            {
                using (var form = new Form())
                {
                    var textBox = new TextBox { Text = "Dr.Smith arrived. He sat down." };
                    form.Controls.Add(textBox);
                    form.Show();
                    // Waits up to 500 × 10 ms, about five seconds, for the form to become active
                    // before the text box is focused.
                    for (int tries = 0; Form.ActiveForm != form && tries < 500; tries++)
                    {
                        Application.DoEvents();
                        Thread.Sleep(10);
                    }
                    textBox.Focus();
                    textBox.SelectAll();
                    // The clipboard holds "kept" beforehand so the test can see that it is put
                    // back after the selection is read.
                    Clipboard.SetText("kept");

                    var handler = DocumentHandlerFactory.Create(new WindowTypeEventArgs { WindowHandle = textBox.Handle, WindowType = FocusWindowType.Edit }, null, true, 0);
                    name = handler.Name;
                    read = handler.GetTextForSpeech(SelectionType.Sentence);
                    clipboardAfter = Clipboard.GetText();
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();

            Assert.Equal("Default", name);
            Assert.Equal("Dr.Smith arrived. He sat down.", read);
            Assert.Equal("kept", clipboardAfter);
        }
    }
}
