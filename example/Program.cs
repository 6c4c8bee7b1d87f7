using System;
using System.Windows.Forms;
using Jalnetro.Components.Common.WindowTypes;
using Jalnetro.Components.Documents;

namespace Jalnetro.Components.Example
{
    /// <summary>
    /// Opens a window with a text box holding the text given on the command line, selects that
    /// text, and prints the name of the handler for the window and what it reads for speech.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            var textBox = new TextBox { Multiline = true, Dock = DockStyle.Fill, Text = string.Join(" ", args) };
            var form = new Form { Text = "Example" };
            form.Controls.Add(textBox);
            form.Shown += (sender, e) =>
            {
                // Reading is asked for once the window is active and its text selected.
                while (Form.ActiveForm != form)
                {
                    Application.DoEvents();
                }
                textBox.Focus();
                textBox.SelectAll();
                var window = new WindowTypeEventArgs { WindowHandle = textBox.Handle, WindowType = FocusWindowType.Edit };
                IDocumentHandler handler = DocumentHandlerFactory.Create(window, null, true, 300);
                Console.WriteLine(handler.Name);
                Console.WriteLine(handler.GetTextForSpeech(SelectionType.Sentence));
                form.Close();
            };
            Application.Run(form);
        }
    }
}
