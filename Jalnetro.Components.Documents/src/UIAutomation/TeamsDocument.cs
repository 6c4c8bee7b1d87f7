/*
 * Tracks a Teams window through UI Automation and exposes its current text selection as a
 * document. Initialise hooks the window's close event, so the creator's callback gets the window
 * handle before this object disposes itself. Selection queries build a TeamsDocumentTextRange from
 * the focused element, first redirecting scroll-item elements to a nearby text-pattern element.
 * The cached range is disposed whenever it is replaced or the document is disposed.
 */
using System;
using System.Linq;
using System.Windows.Automation;
using System.Windows.Automation.Text;
using Jalnetro.Components.Documents.API;

namespace Jalnetro.Components.Documents.UIAutomation
{
    internal class TeamsDocument : UIAWindow, IDocument<TextPatternRange[]>
    {
        /// <summary>
        /// Callback supplied by the creator. It is raised with this window's handle on close and
        /// set to null during managed disposal.
        /// </summary>
        private EventHandler<IntPtr> WindowClosedHandler; 
        
        protected TeamsDocumentTextRange _documentTextRange;

        public TeamsDocument(IntPtr windowHandle, EventHandler<IntPtr> windowClosed) : base(windowHandle)
        {
            WindowClosedHandler += windowClosed; 
        }

        public override bool Initialise()
        {
            if (!base.Initialise())
            {
                return false;
            }
            // If the window element is not valid, no events are hooked, yet Initialise still
            // reports success.
            if (IsWindowElementValid())
            {
                StartListeningToEvents();
                WindowClosed += (sender, args) =>
                {
                    // The handler runs before Dispose because Dispose clears it.
                    WindowClosedHandler?.Invoke(sender, _windowHandle);
                    Dispose();
                }; 
                
            }
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                WindowClosedHandler = null; 
                _documentTextRange?.Dispose();
                _documentTextRange = null; 
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Passes false, so the handler and cached range are left alone and only the base cleanup
        /// runs.
        /// </summary>
        ~TeamsDocument()
        {
            Dispose(false); 
        }

        public bool IsTextSelected(IntPtr activeChildWindow)
        {
            WaitForTextSelectionReady(activeChildWindow, 500);
            // Passing true forces a fresh range from the current focus instead of reusing the
            // cached one.
            TextRangeFromSelection(true);
            return _documentTextRange.IsTextSelected();
        }
        
        public virtual IDocumentTextRange<TextPatternRange[]> TextRangeFromSelection(bool newDocument)
        {
            // The cached range is returned unchanged unless none exists or the caller asks for a
            // new one.
            if (_documentTextRange == null || newDocument)
            {
                // Dispose of the old _documentTextRange
                _documentTextRange?.Dispose(); 
                
                var focusedElement = AutomationElement.FocusedElement;
                // Only a focused element exposing the scroll item pattern is redirected; any other
                // element is used as it is.
                if (focusedElement.GetSupportedPatterns().Any(p => p == ScrollItemPatternIdentifiers.Pattern))
                {
                    focusedElement = FixForSelectedElement(focusedElement);
                }
                
                _documentTextRange = new TeamsDocumentTextRange(focusedElement);
                _documentTextRange.SelectionProcessed += OnSelectionProcessed;
                return _documentTextRange;
            }
            return _documentTextRange;
        }
        
        /// <summary>
        /// Tries four searches in order and returns the first hit. First, the keyboard-focused
        /// descendant of the active child window, if that window has a text-pattern descendant and
        /// the focused one supports TextPattern. Second, the Group from a Button-plus-Group pair of
        /// children. Third, the first text-pattern descendant whose first selection has text.
        /// Fourth, the nearest control-view ancestor whose selection is non-empty. Returns null if
        /// all fail.
        /// </summary>
        protected virtual AutomationElement FixForSelectedElement(AutomationElement selectedElement)
        {
            var windowElement = AutomationElement.FromHandle(_activeChildWindow);
            if (windowElement.FindFirst(TreeScope.Descendants,
                    new PropertyCondition(AutomationElement.IsTextPatternAvailableProperty, true)) !=
                null)
            {
                var elementWithKeyboardFocus = windowElement
                    .FindFirst(TreeScope.Descendants,
                        new PropertyCondition(AutomationElement.HasKeyboardFocusProperty, true));
                if (elementWithKeyboardFocus != null)
                {
                    if (elementWithKeyboardFocus.GetSupportedPatterns().Contains(System.Windows.Automation.TextPattern.Pattern))
                    {
                        return elementWithKeyboardFocus;
                    }
                }
            }
            var children = selectedElement.FindAll(TreeScope.Children, Condition.TrueCondition);
            // Only exactly two children, one Button and one Group, qualify; any other child count
            // skips this check.
            if (children.Count == 2)
            {
                var button = children.Cast<AutomationElement>()
                    .FirstOrDefault(c => c.Current.ControlType == ControlType.Button);
                
                var documentRoot = children.Cast<AutomationElement>()
                    .FirstOrDefault(c => c.Current.ControlType == ControlType.Group);
                
                if (button != null && documentRoot != null)
                {
                    return documentRoot;
                }
            }
            
            var elements = selectedElement.FindAll(TreeScope.Descendants, new PropertyCondition(AutomationElement.IsTextPatternAvailableProperty, true));
            foreach (AutomationElement element in elements)
            {
                if (element.GetCurrentPattern(TextPattern.Pattern) is System.Windows.Automation.TextPattern txtpattern)
                {
                    var selection = TeamsDocumentTextRange.GetSelections(txtpattern);
                
                    if (selection.Count > 0)
                    {
                        // GetText(-1) reads the whole range with no length limit, so an empty or
                        // null first range is skipped.
                        if (!string.IsNullOrEmpty(selection[0]?.GetText(-1)))
                        {
                            return element;
                        }
                    }
                }
            }
            
            // Just go back up the chain to see if we have a parent with a text pattern
            while (true)
            {
                var parent = TreeWalker.ControlViewWalker.GetParent(selectedElement);
                
                if (parent != null)
                {
                    if (parent.TryGetCurrentPattern(TextPattern.Pattern, out var pattern))
                    {
                        var textPatternRanges = (pattern as TextPattern)?.GetSelection();
                        
                        // An ancestor that has a text pattern but no selection ranges is passed
                        // over, and the walk moves up.
                        if (textPatternRanges == null)
                        {
                            selectedElement = parent;
                            continue;
                        }
                        if (textPatternRanges.Length == 0)
                        {
                            selectedElement = parent;
                            continue;
                        }

                        return parent;
                    }

                    selectedElement = parent; 
                }
                else
                {
                    // Reaching the top of the control view ends the walk with no match.
                    break; 
                }
            }

            return null;
        }
    }
}
