using Jalnetro.Components.Common.WindowTypes;
using Jalnetro.Components.Documents;
using Jalnetro.Components.Documents.Documents;
using Jalnetro.Components.Documents.MSPowerPoint;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace Jalnetro.Components.Tests
{
    /// <summary>
    /// A PowerPoint handler built as DocumentHandlerFactory builds it, over the PowerPoint stand-in:
    /// slide 1 holds one shape with two sentences, slide 2 one shape with one.
    /// </summary>
    internal class PowerPointDocumentFixture
    {
        public PowerPoint.Application Application { get; } = new PowerPoint.Application();
        public PowerPoint.Shape First { get; }
        public DocumentHandler<PowerPoint.TextRange> Handler { get; }

        public PowerPointDocumentFixture()
        {
            var presentation = new PowerPoint.Presentation(Application);
            First = presentation.Slides.Add().Shapes.AddTextbox("Slides teach well. Notes help too.");
            presentation.Slides.Add().Shapes.AddTextbox("Second slide here.");
            var evArgs = new WindowTypeEventArgs { WindowType = FocusWindowType.PowerPoint };
            var document = new MSPowerPointDocument(evArgs.WindowHandle);
            Handler = new DocumentHandler<PowerPoint.TextRange>(evArgs, "PowerPoint", document, WordDocumentFixture.AllFeatures);
            document._powerPointApp = Application;
            Handler.GetHighlightBackColorFn = () => "Yellow";
        }

        /// <summary>
        /// Selects length characters of the first shape from the zero-based start.
        /// </summary>
        public void Select(int start, int length)
        {
            First.TextFrame.TextRange.Characters(start + 1, length).Select();
        }

        public string Selected => Application.ActiveWindow.Selection.TextRange.Text;
    }
}
