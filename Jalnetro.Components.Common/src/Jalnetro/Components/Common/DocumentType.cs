/*
 * Lists the document kinds the components tell apart, with implicit values from Unknown at 0
 * through ExamWritePadPDFViewer at 25.
 */
using System.Collections.Generic;

namespace Jalnetro.Components.Common
{
    /// <summary>
    /// Names and order match FocusWindowType member for member, so equal numbers name the same
    /// kind.
    /// </summary>
    public enum DocumentType
    {
        Unknown,
        Edit,
        InternetExplorer,
        MSWord,
        OpenOffice,
        Excel,
        UIAutomation,
        Firefox,
        Chrome,
        Office365,
        Edge,
        JalnetroServiceBridge,
        Dictionary,
        EdgeApp,
        Outlook,
        PowerPoint,
        RichEdit,
        OneNote,
        VisualStudio,
        Teams,
        AdobeReader,
        Equatio,
        WPF,
        Winforms,
        ExamWritePadWritingArea,
        ExamWritePadPDFViewer
    }
}
