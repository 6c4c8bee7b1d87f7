using System;
using System.Runtime.CompilerServices;
using System.Windows.Automation.Text;
using Interop.UIAutomationClient;
using Jalnetro.Components.Common.WindowTypes;
using Jalnetro.Components.Documents.Documents;
using Jalnetro.Components.Documents.MSPowerPoint;
using Jalnetro.Components.Documents.MSWord;
using Jalnetro.Components.Documents.UIAutomation;
using Jalnetro.Components.Documents.UIAutomationCOM;

namespace Jalnetro.Components.Documents
{
    /// <summary>
    /// Gives the document handler for the window that has focus, chosen by its kind.
    /// </summary>
    public static class DocumentHandlerFactory
    {
        /// <summary>
        /// Every range class moves by word, sentence and paragraph.
        /// </summary>
        private const SpeechIntegrationFeatures AllowedFeatures = SpeechIntegrationFeatures.ReadingSentenceFromCaretPosition
            | SpeechIntegrationFeatures.ContinuousReading | SpeechIntegrationFeatures.AlowReadingByParagraph;

        /// <param name="evArgs">The window that has focus, and its kind.</param>
        /// <param name="windowClosed">Told, with the window handle, when a Teams window closes.</param>
        /// <param name="insert">The default handler's insert flag.</param>
        /// <param name="preDelay">Milliseconds the default handler waits before copying.</param>
        public static IDocumentHandler Create(WindowTypeEventArgs evArgs, EventHandler<IntPtr> windowClosed, bool insert, int preDelay)
        {
            switch (evArgs.WindowType)
            {
                case FocusWindowType.MSWord:
                    return new DocumentHandler<Microsoft.Office.Interop.Word.Range>(evArgs, "MSWord", new MSWordDocument(evArgs.WindowHandle), AllowedFeatures);
                case FocusWindowType.PowerPoint:
                    return new DocumentHandler<Microsoft.Office.Interop.PowerPoint.TextRange>(evArgs, "PowerPoint", new MSPowerPointDocument(evArgs.WindowHandle), AllowedFeatures);
                case FocusWindowType.Teams:
                    return CreateTeamsHandler(evArgs, windowClosed);
                case FocusWindowType.UIAutomation:
                    return new DocumentHandler<IUIAutomationTextRange>(evArgs, "UIAutomation", new UIAutomationCOMDocument(evArgs.WindowHandle), AllowedFeatures);
                default:
                    return new DefaultDocumentHandler(evArgs, insert, preDelay);
            }
        }

        /// <summary>
        /// A method of its own, so that Create runs where the managed UI Automation client is absent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static IDocumentHandler CreateTeamsHandler(WindowTypeEventArgs evArgs, EventHandler<IntPtr> windowClosed)
        {
            return new DocumentHandler<TextPatternRange[]>(evArgs, "Teams", new TeamsDocument(evArgs.WindowHandle, windowClosed), AllowedFeatures);
        }
    }
}
