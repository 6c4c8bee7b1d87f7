namespace Jalnetro.Components.Common.WindowTypes
{
    /// <summary>
    /// Members take implicit values from 0 in declaration order, matching the order of
    /// DocumentType. Inserting or reordering a member here shifts the numbers of every later
    /// member, so append new kinds at the end and add the same entry to DocumentType in the same
    /// place.
    /// </summary>
    public enum FocusWindowType
    {
        /// <summary>
        /// Unknown Window type
        /// </summary>
        Unknown,

        /// <summary>
        /// An edit window
        /// </summary>
        Edit,

        /// <summary>
        /// Internet Explorer Window
        /// </summary>
        InternetExplorer,

        /// <summary>
        /// Microsoft Word Window
        /// </summary>
        MSWord,


        /// <summary>
        /// Open Office (or Libre Office) Window
        /// </summary>
        OpenOffice,

        /// <summary>
        /// MS Excel
        /// </summary>
        Excel,

        /// <summary>
        /// Generic UIA object model supporting TextPattern
        /// </summary>
        UIAutomation,

        /// <summary>
        /// Firefox
        /// </summary>
        Firefox,

        /// <summary>
        /// Google Chrome
        /// </summary>
        Chrome,

        /// <summary>
        /// Microsoft O365 applications
        /// </summary>
        Office365,

        /// <summary>
        /// Microsoft Edge
        /// </summary>
        Edge,

        /// <summary>
        /// Jalnetro Service Bridge type
        /// </summary>
        JalnetroServiceBridge,


        /// <summary>
        /// Dictionary
        /// </summary>
        Dictionary,

        /// <summary>
        /// Microsoft Edge chromium
        /// </summary>
        EdgeApp,


        /// <summary>
        /// Microsoft Outlook
        /// </summary>
        Outlook,

        /// <summary>
        /// Microsoft Powerpoint
        /// </summary>
        PowerPoint,

        /// <summary>
        /// RichEdit 3.0 or later
        /// </summary>
        RichEdit,

        /// <summary>
        /// Microsoft OneNote
        /// </summary>
        OneNote,

        /// <summary>
        /// Microsoft Visual Studio
        /// </summary>
        VisualStudio,

        /// <summary>
        /// Microsoft Teams
        /// </summary>
        Teams,

        /// <summary>
        /// Adobe Acrobat Reader
        /// </summary>
        AdobeReader,

        /// <summary>
        /// Equatio math tool
        /// </summary>
        Equatio,

        /// <summary>
        /// WPF application
        /// </summary>
        WPF,

        /// <summary>
        /// WinForn application
        /// </summary>
        Winforms,

        /// <summary>
        /// Region inside ExamWritePad's WritingArea
        /// </summary>
        ExamWritePadWritingArea,

        /// <summary>
        /// Region inside an ExamWritePad PDF Viewer
        /// </summary>
        ExamWritePadPDFViewer
    }
}
